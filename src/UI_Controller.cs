/*
 * Routes the in-game HUD buttons: the two camera buttons swap which one is visible and set
 * thirdPersonActive on the CameraControl of the object tagged MainCamera, while UIButtonClick
 * takes a button name and reloads the scene, returns to the menu, pauses or resumes. Pausing and
 * resuming share Time.timeScale, AudioListener.volume and the pause panel, so Resume undoes what
 * Paus set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using ControlFreak2;

public class UI_Controller : MonoBehaviour {

	public GameObject TPS_BTN;
	public GameObject FPS_BTN;

	GameObject GrenadeAmmo;
	public GameObject loading;
	// Use this for initialization
	void Start () {

	}


	public void throwGrenade () {

		CF2Input.GetButton ("Throw Grenade");



	}


	/// <summary>
	/// Shows only the opposite button, so each button switches to the other view; needs an object
	/// tagged MainCamera that carries a CameraControl.
	/// </summary>
	public void CameraTPS(){

		TPS_BTN.SetActive (false);
		FPS_BTN.SetActive (true);


		GameObject.FindWithTag ("MainCamera").GetComponent <CameraControl> ().thirdPersonActive = true ;


	}

	public void CameraFPS(){

		TPS_BTN.SetActive (true);
		FPS_BTN.SetActive (false);

		GameObject.FindWithTag ("MainCamera").GetComponent <CameraControl> ().thirdPersonActive = false ;
	}
	// Update is called once per frame
	void Update () {
	
	}

	[HideInInspector]
	public Image health_bar;

	public GameObject pausPanel;


	public void UIButtonClick(string btnName){

		
		switch (btnName) {
			
			
		case "Next" :
		
			// Advances the stored level before the reload, so a stored 3 becomes 4, and mirrors
			// the new value into MainMenuController.selectedlevel.
			PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
			MainMenuController.selectedlevel= PlayerPrefs.GetInt("level");
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);
			AdController.Instance.ShowSequence (0);
			AudioListener.volume = 1;
			break;
		case "Replay" :
			// Paus and a failed level freeze time; the replayed level starts it again.
			Time.timeScale = 1;
			AdController.Instance.ShowSequence (0);
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);
			AudioListener.volume = 1;
			break;
		case "Home" :
	
			SceneManager.LoadScene ("Main_Menu");
			AudioListener.volume = 1;
			loading.SetActive (true);
			AdController.Instance.ShowSequence (1);
			break;
		case "Paus" :
			
			AudioListener.volume = 0;

			Game_Controller.instance.Instruction_text.gameObject.SetActive(false);

			pausPanel.SetActive (true);
			AdController.Instance.ShowSequence (1);
			Time.timeScale = 0;

			break;
		case "Resume" :
			
			// Volume returns to 1 only when Music or Sound is stored as 0; with both stored as 1
			// the listener stays at the 0 that Paus set.
			if (PlayerPrefs.GetInt ("Music") == 0 || PlayerPrefs.GetInt ("Sound") == 0) {
				
				AudioListener.volume = 1;	
			}
			
			Game_Controller.instance.Instruction_text.gameObject.SetActive(true);

			Time.timeScale = 1;
			pausPanel.SetActive (false);
			break;
		}
		
		
		
		
	}


}
