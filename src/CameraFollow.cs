using UnityEngine;

public class CameraFollow : MonoBehaviour {

	GameObject bowling;

	// Use this for initialization
	void Start () {
		// An object named "Bowling" must exist at Start, or Update throws.
		bowling = GameObject.Find ("Bowling");
	}
	
	// Update is called once per frame
	void Update () {
		// The camera stays 5 units behind the ball on z.
		transform.position = new Vector3 (bowling.transform.position.x, bowling.transform.position.y, bowling.transform.position.z - 5);
	}
}
