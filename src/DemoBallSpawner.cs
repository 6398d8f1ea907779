/*
 * Builds a grid of ball copies under this object, gives each one of eight materials at random, and
 * rebuilds it every 16 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoBallSpawner : MonoBehaviour {

	void Start ()
	{
		spawnBalls ();
	}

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

	private void spawnBalls ()
	{
		for (int i = 0; i < rows; i++) {
			// Integer halving: howMany 10 gives j from -5 to 4, so ten balls at x offsets -2.5 to
			// 2.0; howMany 5 gives only four.
			for (int j = -howMany/2; j < howMany/2; j++) {
				Vector3 tgtLoc = new Vector3 (transform.position.x + j * 0.5f, transform.position.y + i * 0.5f, transform.position.z);
				GameObject mBall = (GameObject)Instantiate (ball, tgtLoc, transform.rotation);
				// Parented balls move with this object.
				mBall.transform.SetParent (this.transform);
				// The int overload of Random.Range excludes 8, so each of the eight cases can be
				// picked.
				switch (Random.Range (0, 8)) {
				case 0:
					mBall.GetComponent<Renderer>().material = red;
					break;
				case 1:
					mBall.GetComponent<Renderer>().material = green;
					break;
				case 2:
					mBall.GetComponent<Renderer>().material = blue;
					break;
				case 3:
					mBall.GetComponent<Renderer>().material = black;
					break;
				case 4:
					mBall.GetComponent<Renderer>().material = yellow;
					break;
				case 5:
					mBall.GetComponent<Renderer>().material = violet;
					break;
				case 6:
					mBall.GetComponent<Renderer>().material = orange;
					break;
				case 7:
					mBall.GetComponent<Renderer>().material = brown;
					break;
				}
			}
		}
		Invoke ("spawnBalls", 16);
	}

	// Update is called once per frame
	void Update () {
	}
}
