using UnityEngine;

/// <summary>
/// Starts the parent's Animator when the player walks in; the parent must have an Animator that
/// begins disabled.
/// </summary>
public class liftup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            transform.parent.gameObject.GetComponent<Animator>().enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
