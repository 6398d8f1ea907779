/*
 * Fills the engine's table of scene builders and builds each scene in code: every builder creates
 * objects with make, adds the game's components and sets their fields directly. Ball templates are
 * prefabs, kept out of the scene so they neither run nor show, and paint fills their spawners'
 * colour fields by reflection. Engine.endFrame sets Application.loadedLevelName before calling a
 * builder, and level reads that name to add the finger only on level "1".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes, "Menu" and the levels "1" to "20", from the game's components, as the editor's scene
/// files would.
/// </summary>
public static class Scenes {

	public static void register () {
		// A builder is stored, not run; the scene is built when endFrame handles a LoadLevel for
		// that name.
		Engine.scenes ["Menu"] = menu;
		for (int i = 1; i <= 20; i++) {
			// All twenty names share the one level builder, which differs between them only by the
			// finger check on the level name.
			Engine.scenes [i.ToString ()] = level;
		}
	}

	/// <summary>
	/// Positions are world coordinates: the position is set before SetParent, which keeps it, so
	/// life2 made at (-5, 4) under lives at (-6, 4) gets localPosition (1, 0, 0).
	/// </summary>
	static GameObject make (string name, float x = 0, float y = 0, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		if (parent != null) {
			g.transform.SetParent (parent.transform);
		}
		g.SetActive (active);
		return g;
	}

	// The eight materials of a spawner.
	static void paint (object spawner) {
		// Each name must be a public field of the spawner's type, or GetField gives null and
		// SetValue throws; taking object lets one helper serve both spawner types.
		foreach (string colour in new [] { "red", "green", "blue", "black", "yellow", "violet", "orange", "brown" }) {
			spawner.GetType ().GetField (colour).SetValue (spawner, new Material { name = colour });
		}
	}

	static void menu () {
		GameObject camera = make ("Main Camera");
		MainMenu mMenu = camera.AddComponent<MainMenu> ();
		mMenu.goIntro = make ("intro");
		// Starts inactive, so its eighteen child slots are inactive in the hierarchy until it is
		// activated.
		mMenu.goLevelSelector = make ("level selector", active: false);
		mMenu.goDemo = make ("demo");
		mMenu.goBalls = make ("balls");
		mMenu.totalStars = make ("total stars", 0, 4).AddComponent<Text> ();
		mMenu.lLevelSlots = new List<LevelSlot> ();
		for (int i = 1; i <= 18; i++) {
			// Three rows of six, two units apart: slot 8 lands at x = 7 % 6 * 2 = 2, y = -7 / 6 *
			// 2 = -2, and slot 18 at (10, -4).
			GameObject goSlot = make ("slot" + i, (i - 1) % 6 * 2, -(i - 1) / 6 * 2, mMenu.goLevelSelector);
			goSlot.AddComponent<Image> ();
			LevelSlot slot = goSlot.AddComponent<LevelSlot> ();
			slot.level = i;
			slot.levelSelector = mMenu.goLevelSelector;
			slot.mText = make ("slot" + i + " text", parent: goSlot).AddComponent<Text> ();
			slot.mTextShadow = make ("slot" + i + " shadow", parent: goSlot).AddComponent<Text> ();
			slot.star1 = make ("slot" + i + " star1", parent: goSlot).AddComponent<Image> ();
			slot.star2 = make ("slot" + i + " star2", parent: goSlot).AddComponent<Image> ();
			slot.star3 = make ("slot" + i + " star3", parent: goSlot).AddComponent<Image> ();
			mMenu.lLevelSlots.Add (slot);
		}
		DemoBallSpawner spawner = make ("demo spawner", 0, 3, mMenu.goDemo).AddComponent<DemoBallSpawner> ();
		spawner.howMany = 6;
		spawner.rows = 2;
		// A prefab is outside the scene, so components added to it get no Awake and it takes part
		// in no frame.
		spawner.ball = Engine.prefab ("demo ball");
		spawner.ball.AddComponent<DemoBall> ();
		spawner.ball.AddComponent<Renderer> ();
		paint (spawner);
		GameObject goIntroBall = make ("intro ball", -8, 0, mMenu.goDemo);
		Rigidbody introBody = goIntroBall.AddComponent<Rigidbody> ();
		introBody.useGravity = false;
		introBody.mass = 20;
		goIntroBall.AddComponent<IntroBowling> ();
		for (int step = 1; step <= 3; step++) {
			GameObject goCheat = make ("cheat" + step, step * 2, -3, mMenu.goBalls);
			// Engine.frame calls OnMouseOver only on objects with a Collider, so this makes each
			// cheat ball reachable by a click.
			goCheat.AddComponent<Collider> ();
			goCheat.AddComponent<CheatingBall> ().step = step;
		}
	}

	static void level () {
		GameObject camera = make ("Main Camera");
		// Five units back from the z = 0 plane the objects sit on; Bowling gets this Camera, whose
		// ScreenToWorldPoint measures from its position.
		camera.transform.position = new Vector3 (0, 0, -5);
		Camera mCamera = camera.AddComponent<Camera> ();
		camera.AddComponent<CameraFollow> ();
		camera.AddComponent<AudioSource> ();
		GameManager mGameManager = camera.AddComponent<GameManager> ();
		mGameManager.scoreSound = new AudioClip { name = "score" };

		GameObject goBowling = make ("Bowling");
		goBowling.tag = "Player";
		goBowling.AddComponent<Rigidbody> ().mass = 20;
		goBowling.AddComponent<Collider> ();
		Bowling bowling = goBowling.AddComponent<Bowling> ();
		bowling.mCamera = mCamera;
		// One inactive object serves as both fields, and the intensity object is its child, so
		// both stay hidden together.
		bowling.goDirection = bowling.shotDirection = make ("direction", parent: goBowling, active: false);
		bowling.goDirection.AddComponent<Animator> ();
		bowling.shotIntensity = make ("intensity", parent: bowling.goDirection);

		mGameManager.lifeContainer = make ("lives", -6, 4);
		mGameManager.life1 = make ("life1", -6, 4, mGameManager.lifeContainer);
		mGameManager.life2 = make ("life2", -5, 4, mGameManager.lifeContainer);
		mGameManager.life3 = make ("life3", -4, 4, mGameManager.lifeContainer);

		GameObject goBar = make ("win bar", 0, 4);
		Slider slWinBar = mGameManager.slWinBar = goBar.AddComponent<Slider> ();
		// Thresholds on the win bar; each star marker below is placed at the x of its threshold.
		mGameManager.star1 = 4;
		mGameManager.star2 = 7;
		mGameManager.star3 = 10;
		mGameManager.goStar1 = make ("star1", 4, 4, goBar);
		mGameManager.goStar2 = make ("star2", 7, 4, goBar);
		mGameManager.goStar3 = make ("star3", 10, 4, goBar);
		mGameManager.goSuccessDialogue = make ("success dialog", active: false);
		mGameManager.goFailedDialogue = make ("failed dialog", active: false);
		mGameManager.goScore = make ("score", parent: mGameManager.goSuccessDialogue).AddComponent<TextMesh> ();
		mGameManager.goEarnedStar1 = make ("earned star1", -1, 1, mGameManager.goSuccessDialogue, false);
		mGameManager.goEarnedStar2 = make ("earned star2", 0, 1, mGameManager.goSuccessDialogue, false);
		mGameManager.goEarnedStar3 = make ("earned star3", 1, 1, mGameManager.goSuccessDialogue, false);

		BallSpawner spawner = make ("spawner", 8, 2).AddComponent<BallSpawner> ();
		spawner.howMany = 6;
		spawner.rows = 2;
		// 6 × 2 = 12, the number of balls laid; this must come before any value is set, as the
		// Slider clamps value to maxValue, 1 by default.
		slWinBar.maxValue = spawner.howMany * spawner.rows;
		spawner.slWinBar = slWinBar;
		spawner.ball = Engine.prefab ("ball");
		spawner.ball.AddComponent<Rigidbody> ().useGravity = false;
		spawner.ball.AddComponent<Collider> ();
		spawner.ball.AddComponent<Renderer> ();
		spawner.ball.AddComponent<AudioSource> ();
		spawner.ball.AddComponent<Ball> ().collisionSound = new AudioClip { name = "collision" };
		paint (spawner);

		// endFrame sets loadedLevelName before calling the builder, so this sees the level being
		// built.
		if (Application.loadedLevelName == "1") {
			make ("finger", 0, -1).AddComponent<Animator> ();
		}

		Obstacle obstacle = make ("obstacle", 3, -2).AddComponent<Obstacle> ();
		obstacle.xMove = 3;
		make ("rotator", 6, -2).AddComponent<ObstacleRotator> ();
		make ("steady", 7, -3).AddComponent<SteadyRotation> ();
		GameObject goMoving = make ("moving", -4, 2);
		goMoving.AddComponent<Rigidbody> ().useGravity = false;
		goMoving.AddComponent<StartMoving> ().startMove = new Vector3 (50, 0, 0);
		make ("mirrored", -20, -3).AddComponent<Mirrored> ();
		GameObject goMovable = make ("movable", 3, 3);
		goMovable.AddComponent<Collider> ();
		// FreezeAll makes Engine.frame skip this body when moving rigidbodies.
		goMovable.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		goMovable.AddComponent<Movable> ();
		GameObject goTurbo = make ("turbo arrow", 2, 1);
		// A trigger collider makes Engine.collide send OnTriggerEnter to both sides rather than
		// OnCollisionEnter.
		goTurbo.AddComponent<Collider> ().isTrigger = true;
		TurboArrow turbo = goTurbo.AddComponent<TurboArrow> ();
		turbo.xForce = 1000;
		turbo.yForce = 500;
		GameObject goImportant = make ("important", 12, 2);
		goImportant.AddComponent<Rigidbody> ().useGravity = false;
		goImportant.AddComponent<Collider> ();
		goImportant.AddComponent<Important> ();
		GameObject goTracker = make ("tracker", 0, 5);
		goTracker.AddComponent<BallTracker> ().text = goTracker.AddComponent<TextMesh> ();
		make ("particles", -2, -4).AddComponent<ParticleSystem> ().gameObject.AddComponent<ScaleParticles> ();
		make ("autorotate").AddComponent<Autorotate> ();
		make ("records").AddComponent<RecordManagement> ();
	}
}
