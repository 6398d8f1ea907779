using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one after another.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test starts a new game: no stored stars, the intro not yet seen, the clock at 0 at normal speed.
/// </summary>
public abstract class Play {

	protected Play () {
		Scenes.register ();
		PlayerPrefs.DeleteAll ();
		GameManager.wentToIntro = false;
		Time.timeScale = 1;
		Time.time = 0;
		Engine.quit = false;
	}

	// Loads a scene and runs its first frame.
	protected static void load (string scene) {
		Application.LoadLevel (scene);
		Engine.endFrame ();
		Engine.frame ();
	}

	// Types the commands as a player would, returning what they print.
	protected static string run (params string[] commands) {
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		try {
			foreach (string command in commands) {
				Commands.run (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static GameObject find (string name) {
		return GameObject.Find (name);
	}

	protected static T get<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	// Pushes the first n balls of the spawner off the level.
	protected static void knock (int n) {
		run (Enumerable.Range (1, n).Select (i => "push ball(Clone)#" + i + " 0 -100 0").Append ("frames 20").ToArray ());
	}

	// Takes the three lives, as three spent balls do.
	protected static void spendLives () {
		run ("send Main Camera respawnBall", "send Main Camera respawnBall", "send Main Camera respawnBall");
	}
}
