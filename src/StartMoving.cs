using UnityEngine;

public class StartMoving : MonoBehaviour {

	public Vector3 startMove = Vector3.zero;
	// Use this for initialization
	void Start () {

		// A single push at spawn; the default zero vector leaves the body still.
		GetComponent<Rigidbody> ().AddForce (startMove);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
