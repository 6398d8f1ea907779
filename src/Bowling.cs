/*
 * Lets the player drag from the ball to aim and release to launch it like a slingshot, and returns
 * it to its start when it falls away or comes to rest. A press counts only if a collider named
 * "Bowling" lies within one unit of the touch point, and the press position is then saved. While
 * the button is held, calculateBallIntensity turns the drag into clamped intensities and an angle,
 * which steer the arrow and the power indicator each frame. Release applies the force and turns on
 * gravity, and Update's timers later call respawn, which spends a life through GameManager.
 */
using UnityEngine;

public class Bowling : MonoBehaviour {

	public GameObject goDirection;

	public int lifes = 3; 

	public Camera mCamera;

	public GameObject shotIntensity;
	public GameObject shotDirection;
	float scrollXAcceleration;
	float scrollYAcceleration;
	float initialX;
	float initialY;
	float initialZ;
	bool ballClicked;
	float intensityX;
	float intensityY;
	float angle;

	GameObject finger;

	bool launched;

	bool stayedStill;
	float timeStill;

	bool ballCalledRespawn;

	Vector3 startingPosition;
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName.Equals ("1")) {
		
			finger = GameObject.Find ("finger");
		
		}
		GetComponent<Rigidbody> ().useGravity = false;
		startingPosition = transform.position;
	}
	/// <summary>
	/// Update keeps calling this every frame once a respawn condition holds; the flag makes sure
	/// only one life is taken per ball. While lives remain, the ball is back at its start, at rest.
	/// </summary>
	void respawn(){
		if (!ballCalledRespawn) {
		
			GameManager mGameManager = GameObject.Find ("Main Camera").GetComponent<GameManager> ();
			mGameManager.respawnBall ();
			ballCalledRespawn = true;

			if (mGameManager.lifes > 0) {
				transform.position = startingPosition;
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				GetComponent<Rigidbody> ().useGravity = false;
				launched = false;
				timeStill = 0;
				ballCalledRespawn = false;
			}
		
		}
	}
	// Update is called once per frame
	void Update () {
	
		// timeStill holds the last moment the ball moved faster than 0.1, so the five-second check
		// below measures the time since motion stopped.
		if (Mathf.Abs(GetComponent<Rigidbody> ().velocity.magnitude) > 0.1f) {
		
			timeStill = Time.time;

		}

		if (launched && timeStill == 0 && !stayedStill) {
		
			if (Mathf.Abs(GetComponent<Rigidbody> ().velocity.magnitude) < 0.1f ) {
				
				
				timeStill = Time.time;
			}

		}

		if (launched) {
		
			// The ball is reset below y -20, or five seconds after it last moved; timeStill > 0
			// keeps a ball that has not yet recorded any timestamp from qualifying.
			if (transform.position.y < -20 || ((Time.time - timeStill > 5) && timeStill > 0)) {


				respawn ();
			
			}
		
		}

			if (Input.GetMouseButton (0)) {
	
				if (Input.GetMouseButtonDown (0) && !launched) {
	
					// Projects the cursor to a world point and flattens it onto z = 0 before the
					// overlap test.
					Vector3 tempBallVector = mCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -mCamera.transform.position.z));
	
					Vector3 touchPos = new Vector3 (tempBallVector.x, tempBallVector.y, 0f);
					Collider[] hitColliders = Physics.OverlapSphere (touchPos, 1f);
					for (int i = 0; i < hitColliders.Length; i++) {
		
						ballClicked = ballClicked || hitColliders [i].transform.gameObject.name.Equals ("Bowling");
		
					}
	
				}

				if (Input.GetMouseButtonDown (0) && ballClicked && !launched) {
	
					initialX = Input.mousePosition.x;
					initialY = Input.mousePosition.y;
					initialZ = Input.mousePosition.z;
	
					goDirection.SetActive (true);
					goDirection.GetComponent<Animator> ().SetBool ("Visible", true);
					ballClicked = true;

					// Pressing resets any fast-forward set through GameManager back to normal
					// speed.
					Time.timeScale = 1;

					stayedStill = false;
				}

				if (ballClicked) {

					calculateBallIntensity (Input.mousePosition);

					float power = Mathf.Abs (intensityX) + Mathf.Abs (intensityY);
					Debug.Log (power);

					goDirection.transform.localEulerAngles = new Vector3 (goDirection.transform.localEulerAngles.x, goDirection.transform.localEulerAngles.y, angle);

					if (Mathf.Abs (intensityX) > Mathf.Abs (intensityY)) {
					
						// The indicator scale follows the larger of the two intensities, so a drag
						// of 1.2 on either axis gives the largest scale, 1.8.
						shotIntensity.transform.localScale = new Vector3 (Mathf.Abs (intensityX) * 1.5f, Mathf.Abs (intensityX) * 1.5f, 1);
					} else {

						shotIntensity.transform.localScale = new Vector3 (Mathf.Abs (intensityY) * 1.5f, Mathf.Abs (intensityY) * 1.5f, 1);
					
					}
				}
		
			}

			if (Input.GetMouseButtonUp (0) && ballClicked) {
	
				if (Application.loadedLevelName.Equals ("1")) {

					finger.GetComponent<Animator> ().SetInteger ("Step", 1);
					finger.SetActive (false);

				}

			
				ballClicked = false;
				launched = true;
				
				calculateBallIntensity (Input.mousePosition);

				int modifier = 10000;
				float power = Mathf.Abs (intensityX) + Mathf.Abs (intensityY);

				Debug.Log (power);

				// Each axis is clamped to ±1.2, so power is at most 2.4 and the in-plane force at most
				// 24000.
				GetComponent<Rigidbody> ().AddForce (new Vector3 (modifier * power * Mathf.Cos (angle * Mathf.Deg2Rad), modifier*power * Mathf.Sin (angle * Mathf.Deg2Rad), 100*(initialZ - Input.mousePosition.z)));

				GetComponent<Rigidbody> ().useGravity = true;

				goDirection.GetComponent<Animator> ().SetBool ("Visible", false);
	
			}
		
		}
	/// <summary>
	/// Measures the drag from the press point to Input.mousePosition, divides it by a fifth of the
	/// screen size, and clamps each axis to ±1.2. On a 1000-pixel-wide screen, a 300-pixel drag to
	/// the left gives 1.5, which is clamped to 1.2.
	/// </summary>
	void calculateBallIntensity(Vector3 cursorInput){
	
		float margin = 0.2f;

		intensityX = (initialX - Input.mousePosition.x) / (Screen.width/5);
		intensityY = (initialY - Input.mousePosition.y) / (Screen.height/5);

		if (intensityX > 1 + margin) {
		
			intensityX = 1 + margin;

		}
		if (intensityX < -(1 + margin)) {

			intensityX = -(1 + margin);

		}

		if (intensityY > 1 + margin) {

			intensityY = 1 + margin;

		}
		if (intensityY < -(1 + margin)) {

			intensityY = -(1 + margin);

		}

		Vector3 tempVector = Input.mousePosition - new Vector3 (initialX, initialY, initialZ);

		// Subtracting 180 points the shot opposite the drag: dragging straight down gives atan2
		// -90, then -270, then 90 after wrapping, which is an upward shot.
		angle = Mathf.Atan2 (tempVector.y, tempVector.x) * (180/Mathf.PI);

		angle -= 180;

		if (angle < 0) {
		
			angle = angle + 360;

		}

		if (angle > 360) {

			angle = angle - 360;

		}
	}

}
