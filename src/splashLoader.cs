/*
 * Shows ad sequence 0, keeps the screen awake, and after 1.2 seconds of unscaled time starts
 * loading the Main_Menu scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class splashLoader : MonoBehaviour {



	// Use this for initialization
	void Start () {

		AdController.Instance.ShowSequence (0);

		StartCoroutine (play ());
		Screen.sleepTimeout = SleepTimeout.NeverSleep;



	}
	
	IEnumerator play(){

		yield return new WaitForSecondsRealtime (1.2f);
		SceneManager.LoadSceneAsync ("Main_Menu");

	}
}
