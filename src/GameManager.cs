/*
 * Runs a level's round: it counts lives, decides when the thrown balls have settled, and scores
 * the result against star thresholds on the shared win slider. Bowling calls respawnBall for each
 * lost ball. Once lives reach 0, Update sums the speeds of the balls in lBalls, raises the time
 * scale as they slow and shows the finish dialogue when they stop. On success, ringScore counts up
 * to the slider value and lights earned stars, and the best star count per level is kept in
 * PlayerPrefs. An interstitial ad loads at start and shows on every fourth showAd call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static, so the count survives the scene reloads done by restart and the level loaders.
	/// </summary>
	private static int ads;

	public static bool wentToIntro = false;

	bool soundEnabled = true;

	public AudioClip scoreSound;
	AudioSource source;

	public TextMesh goScore;
	
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	public GameObject lifeContainer;

	public GameObject goStar1;
	public GameObject goStar2;
	public GameObject goStar3;
	public GameObject goEarnedStar1;
	public GameObject goEarnedStar2;
	public GameObject goEarnedStar3;

	public GameObject goSuccessDialogue;
	public GameObject goFailedDialogue;

	public Slider slWinBar;

	public bool gameDone;

	public int lifes = 3;

	public int star1 = 319;
	public int star2 = 319;
	public int star3 = 319;

	int score;

	public List<GameObject> lBalls = new List<GameObject>();

	bool allBallsThrown;

	GameObject finger;
	bool fingerAppeared;

	public void changeSound(bool sound){
		soundEnabled = sound;
		SoundManager.getInstance().setSound (sound);
	}
	// Use this for initialization
	void Start () {

		interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd (request);

		life1.SetActive (lifes > 1);
		life2.SetActive (lifes > 2);
		life3.SetActive (lifes > 3);

		lifeContainer.SetActive (lifes > 1);

		source = GetComponent<AudioSource>();

		if (Application.loadedLevelName.Equals ("1")) {
		
			finger = GameObject.Find ("finger");

		
		}




	
	}
	void setTimeScale(int scale){
	
		Time.timeScale = scale;

	}

	public void fastForward(){
	
		if(fingerAppeared){
		
			finger.SetActive (false);

		}
		if (!gameDone) {
		
			if (Time.timeScale == 1) {
				setTimeScale (10);
			} else {

				setTimeScale (1);
			}
		
		}
	}

	public void respawnBall(){
	
		lifes -= 1;

		life1.SetActive (lifes > 1);
		life2.SetActive (lifes > 2);
		life3.SetActive (lifes > 3);
		lifeContainer.SetActive (lifes > 1);

		if (lifes == 0) {
		
			allBallsThrown = true;
		
		}

	}

	public void restart(){
		showAd ();
		Application.LoadLevel (Application.loadedLevelName);
	}
	public void goToMenu(){
		Application.LoadLevel ("Menu");
	}

	public void goToNextLevel(){
	
		// Scene names are level numbers as text, so from scene "3" this loads "4".
		Application.LoadLevel ("" + (int.Parse (Application.loadedLevelName) + 1));
		
	}

	public void showFinishDialogue(){
			

			goStar1.SetActive (false);
			goStar2.SetActive (false);
			goStar3.SetActive (false);

		// Reaching star1 is the pass mark, so the star count below is at least 1, and the saved
		// value only ever goes up.
		if (slWinBar.value >= star1) {
			goSuccessDialogue.SetActive (true);
			
			ringScore ();
			
			int stars = 0;

			if (slWinBar.value >= star1) {
				stars++;
			}
			if (slWinBar.value >= star2) {
				stars++;
			}
			if (slWinBar.value >= star3) {
				stars++;
			}

			if(PlayerPrefs.GetInt(Application.loadedLevelName, 0) < stars){
				PlayerPrefs.SetInt(Application.loadedLevelName, stars);
			}

		} else {
		
			goFailedDialogue.SetActive (true);
			
			if (!Application.loadedLevelName.Equals ("1") ) {
				showAd();
			}
		}
	}
	public void showAd(){
		
		ads++;

		// Every fourth call shows the ad and then requests a fresh one.
		if ((ads % 4) == 0) {
		
			interstitial.Show ();
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd (request);
		}
	}
	
	void ringScore(){

		score += 1;

		goScore.text = score + "/" + slWinBar.maxValue;

		source.clip = scoreSound;

		// The final tick, when the score reaches the slider value, plays at a higher pitch.
		if (score == slWinBar.value) {
		
			source.pitch = 1.5f;

		} else {

			source.pitch = 1f;
		}

		source.Play ();

		if (!goEarnedStar1.activeSelf) {

			goEarnedStar1.SetActive (score >= star1);

		}
		
		if (!goEarnedStar2.activeSelf) {
			goEarnedStar2.SetActive (score >= star2);
		}
		
		if (!goEarnedStar3.activeSelf) {
			goEarnedStar3.SetActive (score >= star3);
		}

		// Calls itself through Invoke every 0.005 s, adding one point per tick, until the score
		// matches the slider value.
		if (score < slWinBar.value) {
			
			Invoke ("ringScore", 0.005f);
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
		
			goToMenu ();
		}
	
		if (slWinBar.value > star1 && goStar1.activeSelf) {
			goStar1.SetActive (false);
		}
		if (slWinBar.value > star2 && goStar2.activeSelf) {
			goStar2.SetActive (false);
		}
		if (slWinBar.value > star3 && goStar3.activeSelf) {
			goStar3.SetActive (false);
		}

		if (allBallsThrown && !gameDone) {
		
			float maxVelocity = 0;
			float sumVelocity = 0;

			for (int i = 0; i < lBalls.Count; i++) {

				sumVelocity += Mathf.Abs(lBalls [i].GetComponent<Rigidbody> ().velocity.magnitude);

				if(Mathf.Abs(lBalls [i].GetComponent<Rigidbody> ().velocity.magnitude) > maxVelocity){
					maxVelocity = lBalls [i].GetComponent<Rigidbody> ().velocity.magnitude;
				}
			}
			Debug.Log ("Biggest " + maxVelocity);
			Debug.Log ("Sum " + sumVelocity);
			// Balls still creeping below these limits count as stopped: 40 balls each moving at
			// 0.25 sum to 10 with a maximum of 0.25, which ends the round.
			if (sumVelocity < 30 && maxVelocity < 0.3) {
				sumVelocity = 0;
			}
			if (sumVelocity == 0) {

				setTimeScale (1);
				gameDone = true;
				showFinishDialogue();

			} else if (sumVelocity > 0 && sumVelocity < 1) {

				// A nearly stopped pile runs at 20x and a slowing one at 10x; at a sum of 10 or
				// more the current scale is kept.
				setTimeScale (20);

			} else if (sumVelocity > 1 && sumVelocity < 10) {

				setTimeScale (10);

			}

			if (!fingerAppeared && sumVelocity > 10 && Application.loadedLevelName.Equals("1")) {
				finger.SetActive (true);

				finger.GetComponent<Animator> ().SetInteger ("Step", 1);
				fingerAppeared = true;
			}
		}
	}

	private InterstitialAd interstitial;
}
