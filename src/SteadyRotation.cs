using UnityEngine;

public class SteadyRotation : MonoBehaviour {

	public float angle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// This overwrites any other rotation of the object every frame.
		transform.localEulerAngles = new Vector3(0, 0, angle);

	}
}
