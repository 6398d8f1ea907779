/*
 * Builds a grid of balls at scene start and parents them to this object. Each ball gets a random
 * one of eight materials, a link to the shared slider and a link to the GameManager found on "Main
 * Camera". Each is then added to that manager's lBalls list, which its Update scans for velocities
 * to decide when the round has settled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallSpawner : MonoBehaviour {

	public GameObject ball;

	public int howMany;
	public int rows;

	public Slider slWinBar;

	public Material red;
	public Material green;
	public Material blue;
	public Material black;
	public Material yellow;
	public Material violet;
	public Material orange;
	public Material brown;

	private GameManager mGameManager;
	// Use this for initialization
	void Start () {
		mGameManager = GameObject.Find("Main Camera").GetComponent<GameManager>();
		for (int i = 0; i < rows; i++) {
		
			// Integer division centres the row: howMany 10 gives j from -5 to 4, which is ten
			// balls at x offsets -2.5 to 2.0; howMany 7 gives j from -3 to 2, which is six balls.
			for (int j = -howMany / 2; j < howMany / 2; j++) {
			
				Vector3 tempPos = new Vector3 (transform.position.x + j * 0.5f, transform.position.y + i * 0.5f, transform.position.z);
				GameObject tempBall = (GameObject)Instantiate (ball, tempPos, transform.rotation);
				tempBall.GetComponent<Ball> ().slWinBar = slWinBar;
				tempBall.GetComponent<Ball> ().mGameManager = mGameManager;
				tempBall.transform.SetParent (transform);

				// Random.Range with int arguments excludes the upper bound, so it yields 0 to 7
				// and one of the eight cases always applies.
				switch (Random.Range(0,8)) {
				case 0:
					tempBall.GetComponent<Renderer> ().material = red;
					break;
				case 1:
					tempBall.GetComponent<Renderer> ().material = green;
					break;
				case 2:
					tempBall.GetComponent<Renderer> ().material = blue;
					break;
				case 3:
					tempBall.GetComponent<Renderer> ().material = black;
					break;
				case 4:
					tempBall.GetComponent<Renderer> ().material = yellow;
					break;
				case 5:
					tempBall.GetComponent<Renderer> ().material = violet;
					break;
				case 6:
					tempBall.GetComponent<Renderer> ().material = orange;
					break;
				case 7:
					tempBall.GetComponent<Renderer> ().material = brown;
					break;
				}	
				mGameManager.lBalls.Add (tempBall);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
