using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads "Menu", then reads a player's commands from standard input, one a line, until the input
/// ends or the game quits.
/// </summary>
public static class Program {

	static void Main () {
		Scenes.register ();
		Application.LoadLevel ("Menu");
		Engine.endFrame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Commands.run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}
}

public static class Commands {

	public static void run (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int k;
		switch (w.Length == 0 ? "" : w [0]) {
		case "frames":
			for (int i = int.Parse (w [1]); i > 0; i--) {
				Engine.frame ();
			}
			break;
		case "press":
		case "drag":
		case "release":
			Engine.mouse (float.Parse (w [1]), float.Parse (w [2]), w [0] != "release");
			break;
		case "key":
			Engine.key (Enum.Parse<KeyCode> (w [1], true));
			break;
		case "click":
			Engine.mouseOver = find (w, 1, out k);
			Engine.mouse (Input.mousePosition.x, Input.mousePosition.y, true);
			Engine.mouse (Input.mousePosition.x, Input.mousePosition.y, false);
			Engine.mouseOver = null;
			break;
		case "send":
			send (find (w, 1, out k), w [k], w.Length > k + 1 ? w [k + 1] : null);
			Engine.endFrame ();
			break;
		case "push":
			find (w, 1, out k).GetComponent<Rigidbody> ().velocity = new Vector3 (float.Parse (w [k]), float.Parse (w [k + 1]), float.Parse (w [k + 2]));
			break;
		case "touch":
			Engine.collide (find (w, 1, out k), find (w, k, out k));
			Engine.endFrame ();
			break;
		case "show":
			show ();
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
	}

	// The longest run of words from start that names an active object; "NAME#k" picks the k-th of that name.
	static GameObject find (string[] w, int start, out int next) {
		for (next = w.Length; next > start; next--) {
			string[] name = string.Join (" ", w, start, next - start).Split ('#');
			int k = 1;
			if (name.Length == 1 || int.TryParse (name [1], out k)) {
				GameObject[] all = Engine.objects.Where (g => g.name == name [0] && g.activeInHierarchy).ToArray ();
				if (k >= 1 && k <= all.Length) {
					return all [k - 1];
				}
			}
		}
		throw new ArgumentException ("no active object " + w [start]);
	}

	// A public method of one of the object's scripts, as a UI button or toggle calls it.
	static void send (GameObject g, string method, string arg) {
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour> ()) {
			MethodInfo m = b.GetType ().GetMethod (method);
			if (m != null) {
				m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new [] { Convert.ChangeType (arg, m.GetParameters () [0].ParameterType) }, null);
				return;
			}
		}
		throw new ArgumentException ("no method " + method + " on " + g.name);
	}

	// The screen: the level, time scale and sound, then each active object with its position, text, bar and colour.
	static void show () {
		Console.WriteLine ("level " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", sound " + (AudioListener.volume > 0 ? "on" : "off"));
		foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy)) {
			string text = g.GetComponent<Text> ()?.text ?? g.GetComponent<TextMesh> ()?.text;
			Slider bar = g.GetComponent<Slider> ();
			Image image = g.GetComponent<Image> ();
			Console.WriteLine (g.name + " " + g.transform.position + (text == null ? "" : " text \"" + text + "\"")
				+ (bar == null ? "" : " bar " + bar.value + "/" + bar.maxValue) + (image == null ? "" : " colour " + image.color));
		}
	}
}
