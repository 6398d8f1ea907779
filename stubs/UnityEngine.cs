// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: the members the game's scripts
// call, keeping the engine facts listed in ../shared/GUIDE.md, and in class Engine the host's side that Unity
// plays: the scene and its builders, the frames, the input. The hierarchy composes positions and scales but
// not rotations, and no collisions are solved: the host delivers them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// A destroyed object here stays a non-null reference; Unity overloads == so that a destroyed
	/// object compares equal to null.
	/// </summary>
	public class Object {
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			// The cast throws InvalidCastException for a component, which Unity's Destroy accepts
			// and removes alone.
			Engine.pendingDestroy.Add ((GameObject)obj);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only the source's own components are copied, shallowly, and no children; Unity
			// copies the whole hierarchy and remaps references inside it to the copy.
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				copy.add ((Component)c.MemberwiseClone ());
			}
			return copy;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.active ().SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal bool inScene = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new () {
			return (T)add (new T ());
		}

		// Awake runs when a component is added to an object in the scene.
		internal Component add (Component c) {
			c.gameObject = this;
			components.Add (c);
			// Awake runs here even when the object is inactive; Unity defers Awake until an
			// inactive object is first activated.
			if (inScene) {
				Engine.call (c, "Awake");
			}
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.active ().FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 d = value - parent.position, s = parent.lossyScale;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		// Keeps the world position.
		public void SetParent (Transform p) {
			Vector3 world = position;
			parent = p;
			position = world;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		// Equal when the two differ by less than 1e-5 in magnitude.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		/// <summary>
		/// A fixed hash for every vector, unlike Unity, which hashes the components.
		/// </summary>
		public override int GetHashCode () { return 0; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler (Vector3 e) {
			return turn (0, 1, 0, e.y) * turn (1, 0, 0, e.x) * turn (0, 0, 1, e.z);
		}

		static Quaternion turn (float x, float y, float z, float degrees) {
			float s = MathF.Sin (degrees * MathF.PI / 360);
			return new Quaternion (x * s, y * s, z * s, MathF.Cos (degrees * MathF.PI / 360));
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3 (degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
					degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float degrees (float radians) {
			float d = radians * 180 / MathF.PI;
			return d < 0 ? d + 360 : d;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public override string ToString () { return "(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public static float Abs (float f) { return MathF.Abs (f); }
		public static float Round (float f) { return MathF.Round (f); }
		public static float Atan2 (float y, float x) { return MathF.Atan2 (y, x); }
		public static float Cos (float f) { return MathF.Cos (f); }
		public static float Sin (float f) { return MathF.Sin (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// Never returns max.
		public static int Range (int min, int max) { return random.Next (min, max); }
		// Includes both ends.
		public static float Range (float min, float max) { return min + (max - min) * random.Next (16777217) / 16777216f; }
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool button, down, up;
		internal static KeyCode? key;

		/// <summary>
		/// The button number is ignored, so every button reports the one state; Unity tracks each
		/// button apart.
		/// </summary>
		public static bool GetMouseButton (int b) { return button; }
		public static bool GetMouseButtonDown (int b) { return down; }
		public static bool GetMouseButtonUp (int b) { return up; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }
	}

	public static class Screen {
		public static int width = 1000, height = 600;
	}

	public static class Application {
		public static string loadedLevelName = "";
		internal static string next;

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { next = name; }
		public static bool CanStreamedLevelBeLoaded (string name) { return Engine.scenes.ContainsKey (name); }
		public static void Quit () { Engine.quit = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this process; Unity writes them to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Physics {
		/// <summary>
		/// Distance is measured to each collider object's position only, ignoring shape and size;
		/// Unity tests the collider's volume against the sphere.
		/// </summary>
		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Object.FindObjectsOfType<Collider> ().Where (c => (c.transform.position - position).magnitude <= radius).ToArray ();
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force) { velocity += force * (Engine.fixedStep / mass); }
		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z)); }
	}

	public class Camera : Behaviour {
		// Perspective with 60 degrees of vertical field of view, looking along +z.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			// The camera's rotation is ignored and the field of view is fixed; Unity's camera has
			// a settable fieldOfView and turns the result by its rotation.
			float pixel = 2 * p.z * MathF.Tan (MathF.PI / 6) / Screen.height;
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) * pixel, (p.y - Screen.height / 2f) * pixel, p.z);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, int> parameters = new Dictionary<string, int> ();

		/// <summary>
		/// Parameters are only stored; no state machine runs on them, unlike Unity's Animator.
		/// </summary>
		public void SetBool (string name, bool value) { parameters [name] = value ? 1 : 0; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
		public bool GetBool (string name) { return parameters.GetValueOrDefault (name) != 0; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;

		/// <summary>
		/// isPlaying is never cleared, while Unity clears it when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class ParticleSystem : Component {
		public float startSize;
	}

	public class ExecuteInEditModeAttribute : Attribute {
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	// The host's side: the scene's objects, a builder for each scene, the frames and the input of a frame.
	public static class Engine {
		public const float fixedStep = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static GameObject mouseOver;
		public static bool quit;
		internal static List<GameObject> pendingDestroy = new List<GameObject> ();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static float fixedTime;

		// An object outside the scene, to be copied with Instantiate: it doesn't run and Find doesn't see it.
		public static GameObject prefab (string name) {
			GameObject g = new GameObject (name);
			g.inScene = false;
			objects.Remove (g);
			return g;
		}

		internal static IEnumerable<GameObject> active () {
			return objects.Where (g => g.activeInHierarchy);
		}

		// Calls a callback found by name, public or private, if the component has one.
		internal static void call (Component c, string method, object arg = null) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
			}
		}

		static MonoBehaviour[] behaviours () {
			return active ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
		}

		static void each (string method) {
			foreach (MonoBehaviour b in behaviours ()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					call (b, method);
				}
			}
		}

		public static void frame (float deltaTime = 1 / 60f) {
			Time.time += deltaTime * Time.timeScale;
			for (MonoBehaviour[] todo = behaviours (); todo.Any (b => !b.started); todo = behaviours ()) {
				foreach (MonoBehaviour b in todo.Where (b => !b.started)) {
					b.started = true;
					call (b, "Start");
				}
			}
			// OnMouseOver reaches only an object with a collider.
			if (mouseOver != null && mouseOver.activeInHierarchy && mouseOver.GetComponent<Collider> () != null) {
				foreach (MonoBehaviour b in mouseOver.GetComponents<MonoBehaviour> ()) {
					call (b, "OnMouseOver");
				}
			}
			// Here FixedUpdate and the physics steps come after OnMouseOver; Unity runs them
			// before its OnMouse callbacks.
			for (fixedTime += deltaTime * Time.timeScale; fixedTime >= fixedStep; fixedTime -= fixedStep) {
				each ("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
					if (body.constraints != RigidbodyConstraints.FreezeAll) {
						if (body.useGravity) {
							body.velocity.y -= 9.81f * fixedStep;
						}
						body.transform.position += body.velocity * fixedStep;
					}
				}
			}
			each ("Update");
			var due = invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToList ();
			invokes.RemoveAll (due.Contains);
			foreach (var i in due.Where (i => !i.behaviour.gameObject.destroyed)) {
				call (i.behaviour, i.method);
			}
			Input.down = Input.up = false;
			Input.key = null;
			endFrame ();
		}

		static bool gone (GameObject g) {
			return g.destroyed || (g.transform.parent != null && gone (g.transform.parent.gameObject));
		}

		// Destroys what was destroyed during the frame, with its children, then loads a scene asked for.
		public static void endFrame () {
			pendingDestroy.ForEach (g => g.destroyed = true);
			pendingDestroy.Clear ();
			objects.RemoveAll (g => g.destroyed = gone (g));
			if (Application.next != null) {
				objects.ForEach (g => g.destroyed = true);
				objects.Clear ();
				invokes.Clear ();
				Application.loadedLevelName = Application.next;
				Application.next = null;
				scenes [Application.loadedLevelName] ();
			}
		}

		// One frame with the mouse at a screen pixel and its left button down or up.
		public static void mouse (float x, float y, bool button) {
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.down = button && !Input.button;
			Input.up = !button && Input.button;
			Input.button = button;
			frame ();
		}

		// One frame with the key going down.
		public static void key (KeyCode k) {
			Input.key = k;
			frame ();
		}

		// A contact the physics engine would find: OnTriggerEnter where either collider is a trigger, else OnCollisionEnter.
		public static void collide (GameObject a, GameObject b) {
			bool trigger = a.GetComponent<Collider> ()?.isTrigger == true || b.GetComponent<Collider> ()?.isTrigger == true;
			foreach (var (to, from) in new [] { (a, b), (b, a) }) {
				foreach (MonoBehaviour m in to.GetComponents<MonoBehaviour> ()) {
					if (trigger) {
						call (m, "OnTriggerEnter", from.GetComponent<Collider> ());
					} else {
						call (m, "OnCollisionEnter", new Collision { gameObject = from });
					}
				}
			}
		}
	}
}
