/*
 * Pushes objects that enter this trigger: any collider whose name does not contain "ball" has its
 * velocity zeroed and receives the fixed force. The arrow removes itself once GameManager marks
 * the round done.
 */
using UnityEngine;

public class TurboArrow : MonoBehaviour {

	public float xForce;
	public float yForce;
	public float zForce;

	GameManager mGameManager;

	void OnTriggerEnter(Collider col){

		if (!col.name.Contains("ball")) {
			col.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			col.gameObject.GetComponent<Rigidbody> ().AddForce (xForce, yForce, zForce);
		}
	}
	// Use this for initialization
	void Start () {

		mGameManager = GameObject.Find ("Main Camera").GetComponent<GameManager> ();

	
	}
	
	// Update is called once per frame
	void Update () {
		if (mGameManager.gameDone) {
		
			Destroy(this.gameObject);

		}
	}
}
