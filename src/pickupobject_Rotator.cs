using UnityEngine;

public class pickupobject_Rotator : MonoBehaviour {

	public float x;
	public float y;
	public float z;
// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins around the world up axis at 300 degrees per second; the x, y and z fields have no
		// effect on the spin.
		transform.Rotate(Vector3.up * Time.deltaTime * 300, Space.World);
	}
}
