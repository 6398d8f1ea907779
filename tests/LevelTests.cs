/*
 * Each test loads a level and drives it with the text commands Program reads, then checks lives,
 * the win bar, the ball list, time scale, saved stars and which objects can be found. All levels
 * are built by Scenes.level, so figures such as the twelve balls and the star thresholds 4, 7 and
 * 10 come from there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play {

	[Fact]
	public void levelStartLaysTheBallsAndShowsTheSpareLives () {
		load ("1");
		GameManager mGameManager = get<GameManager> ("Main Camera");
		// Twelve balls come from the spawner's 6 × 2 and have a material from paint; the list
		// holds one more object besides.
		Assert.Equal (13, mGameManager.lBalls.Count);
		Assert.Equal (12, mGameManager.lBalls.Count (b => b.name == "ball(Clone)" && b.GetComponent<Renderer> ().material != null));
		Ball ball = get<Ball> ("ball(Clone)");
		Assert.Same (mGameManager.slWinBar, ball.slWinBar);
		Assert.Same (mGameManager, ball.mGameManager);
		Assert.NotNull (find ("life1"));
		Assert.NotNull (find ("life2"));
		// life3 is built by Scenes but is not found here.
		Assert.Null (find ("life3"));
		Assert.NotNull (find ("finger"));
	}

	[Fact]
	public void aPressOnTheBallAndADragLeftThrowItRight () {
		load ("1");
		Rigidbody body = get<Rigidbody> ("Bowling");
		// The camera sits at (0, 0, -5), so the screen centre (500, 300) lies over the Bowling
		// ball at the origin, while a press at (100, 100) throws nothing.
		run ("press 100 100", "drag 0 100", "release 0 100");
		Assert.Equal (Vector3.zero, body.velocity);
		Assert.Null (find ("direction"));
		run ("press 500 300", "drag 400 300");
		Assert.True (get<Animator> ("direction").GetBool ("Visible"));
		run ("release 400 300");
		Assert.Equal (new Vector3 (5, 0, 0), body.velocity);
		Assert.True (body.useGravity);
		Assert.False (get<Animator> ("direction").GetBool ("Visible"));
		Assert.Null (find ("finger"));
	}

	[Fact]
	public void eachSpentBallTakesALifeUntilTheLastOne () {
		load ("2");
		GameManager mGameManager = get<GameManager> ("Main Camera");
		Rigidbody body = get<Rigidbody> ("Bowling");
		run ("press 500 300", "drag 400 300", "release 400 300", "frames 150");
		Assert.Equal (2, mGameManager.lifes);
		Assert.NotNull (find ("life1"));
		Assert.Null (find ("life2"));
		Assert.Equal (Vector3.zero, body.transform.position);
		Assert.Equal (Vector3.zero, body.velocity);
		Assert.False (body.useGravity);

		// A ball left still for over 5 s is spent too.
		run ("press 500 300", "drag 400 300", "release 400 300");
		body.useGravity = false;
		// At 1/60 s a frame, 290 frames are about 4.83 s, under the 5 s limit, and 30 more bring
		// it to about 5.33 s.
		run ("push Bowling 0 0 0", "frames 290");
		Assert.Equal (2, mGameManager.lifes);
		run ("frames 30");
		Assert.Equal (1, mGameManager.lifes);
		Assert.Null (find ("lives"));
		Assert.Equal (Vector3.zero, body.transform.position);

		run ("press 500 300", "drag 400 300", "release 400 300", "frames 150");
		Assert.Equal (0, mGameManager.lifes);
		// The last ball is not put back at the origin but keeps falling.
		Assert.True (body.transform.position.y < -20);
		Assert.NotNull (find ("failed dialog"));
	}

	[Fact]
	public void aKnockedBallRaisesTheBarAndLeavesTheList () {
		load ("2");
		GameManager mGameManager = get<GameManager> ("Main Camera");
		knock (4);
		Assert.Equal (4, mGameManager.slWinBar.value);
		Assert.Equal (9, mGameManager.lBalls.Count);
		Assert.NotNull (find ("star1"));
		knock (1);
		Assert.Null (find ("star1"));
		Assert.NotNull (find ("star2"));

		// The important ball leaves the list below y -10 without raising the bar.
		run ("push important 0 -100 0", "frames 20");
		Assert.Equal (7, mGameManager.lBalls.Count);
		Assert.Equal (5, mGameManager.slWinBar.value);
	}

	[Fact]
	public void aRoundAtStar1EndsInSuccessAndKeepsTheBestStars () {
		load ("3");
		// Seven reaches the thresholds 4 and 7 but not 10, hence two earned stars and the score
		// 7/12.
		knock (7);
		spendLives ();
		run ("frames 20");
		Assert.NotNull (find ("success dialog"));
		Assert.Equal ("7/12", get<TextMesh> ("score").text);
		AudioSource source = get<AudioSource> ("Main Camera");
		Assert.Equal ("score", source.clip.name);
		Assert.Equal (1.5f, source.pitch);
		Assert.NotNull (find ("earned star1"));
		Assert.NotNull (find ("earned star2"));
		Assert.Null (find ("earned star3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("3", 0));

		run ("send Main Camera restart", "frames 1");
		knock (4);
		spendLives ();
		run ("frames 20");
		Assert.Equal ("4/12", get<TextMesh> ("score").text);
		// Four knocks reach only the first threshold, yet the record saved under the key "3" stays
		// 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("3", 0));
	}

	[Fact]
	public void aRoundBelowStar1Fails () {
		load ("4");
		knock (3);
		spendLives ();
		run ("frames 5");
		Assert.NotNull (find ("failed dialog"));
		Assert.Null (find ("success dialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("4", 0));
	}

	[Fact]
	public void fastForwardTogglesUntilTheRoundIsDone () {
		load ("1");
		run ("push ball(Clone) 20 0 0");
		spendLives ();
		run ("frames 1");
		Assert.NotNull (find ("finger"));
		run ("send Main Camera fastForward");
		Assert.Equal (10, Time.timeScale);
		Assert.Null (find ("finger"));
		run ("send Main Camera fastForward");
		Assert.Equal (1, Time.timeScale);
		run ("push ball(Clone) 0 0 0", "frames 2", "send Main Camera fastForward");
		Assert.True (get<GameManager> ("Main Camera").gameDone);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void leavingALevel () {
		load ("3");
		run ("send Main Camera goToNextLevel", "frames 1");
		Assert.Equal ("4", Application.loadedLevelName);
		knock (1);
		string shown = "";
		for (int i = 0; i < 8; i++) {
			// The pattern asks for exactly two interstitials among the eight restarts, four
			// restarts apart.
			shown += run ("send Main Camera restart", "frames 1").Contains ("interstitial shown") ? "x" : "-";
		}
		Assert.Matches ("^-*x---x-*$", shown);
		Assert.Equal ("4", Application.loadedLevelName);
		Assert.Equal (0, get<GameManager> ("Main Camera").slWinBar.value);
		run ("key escape");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void changeSoundMutesAndUnmutesTheGame () {
		load ("1");
		Assert.Contains ("sound off", run ("send Main Camera changeSound false", "show"));
		Assert.Equal (0, AudioListener.volume);
		run ("send Main Camera changeSound true");
		Assert.Equal (1, AudioListener.volume);
	}

	// Rules the throw and the round end rest on.
	[Fact]
	public void theDragIsClampedAndTheShotPointsOppositeIt () {
		load ("2");
		// The drag from (500, 300) to (100, 0) is (-400, -300), 500 px long; the intensity scale
		// is capped at 1.8, and atan(300 / 400) gives the 36.87 degree arrow.
		run ("press 500 300", "drag 100 0");
		Assert.Equal (new Vector3 (1.8f, 1.8f, 1), get<Transform> ("intensity").localScale);
		Assert.Equal (36.87f, get<Transform> ("direction").localEulerAngles.z, 1);
		run ("release 100 0");
		// The shot has length 24 along (0.8, 0.6), the unit vector opposite the drag.
		Assert.Equal (new Vector3 (19.2f, 14.4f, 0), get<Rigidbody> ("Bowling").velocity);

		load ("2");
		run ("press 500 300", "drag 900 300", "release 900 300");
		// A 400 px drag to the right throws the ball left.
		Assert.Equal (new Vector3 (-12, 0, 0), get<Rigidbody> ("Bowling").velocity);
	}

	[Fact]
	public void theTimeRunsFasterWhileTheBallsSlowDown () {
		load ("2");
		run ("push ball(Clone) 0.5 0 0");
		spendLives ();
		run ("frames 1");
		// The time scale rises as the balls slow: 20 while the pushed ball moves at 0.5, 10 at 5,
		// and back to 1, with the round done, at 0.2.
		Assert.Equal (20, Time.timeScale);
		run ("push ball(Clone) 5 0 0", "frames 1");
		Assert.Equal (10, Time.timeScale);
		run ("push ball(Clone) 0.2 0 0", "frames 1");
		Assert.Equal (1, Time.timeScale);
		Assert.True (get<GameManager> ("Main Camera").gameDone);
	}
}
