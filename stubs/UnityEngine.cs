// A plain stand-in of the Unity engine, which cannot run here and is not rebuilt: only the members
// that src/ calls, each doing the plain thing its name says, plus Engine.Frame, which runs one frame
// of the live scene, the host's input setters and the scene-building callback. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var part = original as Component;
			var from = part != null ? part.gameObject : (GameObject)original;
			// The clone always starts active, whatever the original's state; Unity gives the clone
			// the original's active state, so an inactive prefab yields an inactive copy there.
			var go = new GameObject(from.name);
			go.components.Clear();
			Object copy = go;
			foreach (var c in from.components) {
				var k = c.Copy(go);
				if (c == part)
					copy = k;
			}
			go.transform.position = position;
			go.transform.rotation = rotation;
			return copy;
		}

		// The game object goes at the end of the frame.
		public static void Destroy (Object obj) {
			((GameObject)obj).destroyed = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public bool active = true;
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.live.Add(this);
		}

		public Transform transform { get { return (Transform)GetComponent(typeof(Transform)); } }

		public static GameObject Find (string name) {
			return Engine.live.Find(go => go.active && go.name == name);
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// A method no script has is skipped silently here; Unity by default logs an error when no
		/// script receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent(type);
		}

		internal virtual Component Copy (GameObject go) {
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			go.components.Add(c);
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal int stage;
		internal IEnumerator routine;
		internal float wait;

		internal override Component Copy (GameObject go) {
			var c = (MonoBehaviour)base.Copy(go);
			c.stage = 0;
			c.routine = null;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Renderer : Component {
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
		public Bounds bounds;

		internal bool Holds (Vector3 p) {
			var c = transform.position;
			return Math.Abs(p.x - c.x) <= bounds.size.x / 2 && Math.Abs(p.y - c.y) <= bounds.size.y / 2;
		}

		internal override Component Copy (GameObject go) {
			var c = (Renderer)base.Copy(go);
			c.mat = mat == null ? null : new Material { mainTexture = mat.mainTexture, color = mat.color };
			return c;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioSource : Component {
		public bool mute, loop, isPlaying;
		public AudioClip clip;
		/// <summary>
		/// Play only raises the flag, which stays set until Stop; in Unity isPlaying turns false by
		/// itself when a non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class GUITexture : Component {
		public Texture texture;
		public Color color = new Color(1, 1, 1, 1);
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition) {
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class GUIText : Component {
		public string text;
		public int fontSize;
	}

	// World units are screen pixels; viewport units are pixels over the screen size.
	public class Camera : Component {
		public Vector3 ScreenToWorldPoint (Vector3 p) { return p; }
		public Vector3 WorldToViewportPoint (Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ScreenToViewportPoint (Vector3 p) { return WorldToViewportPoint(p); }
	}

	public class Collider : Component {}
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}
	public class AsyncOperation {}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Bounds {
		public Vector3 size;
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
		public float deltaTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int Range (int min, int max) { return rng.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	// The host sets a frame's input before Engine.Frame, which clears all but the pointer afterwards.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode keyUp;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
		public static bool GetMouseButton (int button) { return mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
		public static bool GetKeyUp (KeyCode key) { return keyUp == key; }
	}

	public static class Application {
		public static bool isEditor = true;
		public static int loadedLevel, levelCount;

		public static void LoadLevel (int index) {
			Engine.loadLevel = index;
			Engine.loadIn = 0;
		}

		/// <summary>
		/// The returned operation carries no progress or done flag, and the scene is swapped on the
		/// second following frame instead of loading in the background as in Unity.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (int index) {
			Engine.loadLevel = index;
			Engine.loadIn = 1;
			return new AsyncOperation();
		}

		public static void Quit () { Engine.quit = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the life of the process, whereas Unity writes
		/// them to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Handheld {
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode mode) {
			Console.WriteLine("movie " + path + " (no device here)");
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class GUILayoutOption {
		internal float width, height;
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
		public GUIStyle[] customStyles;
	}

	// A button is pressed when the mouse is released inside it; GUI rectangles have y from the top.
	public static class GUI {
		public static GUISkin skin;
		public static bool enabled = true;

		internal static bool Released (Rect r) {
			return enabled && Input.mouseUp && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Box (Rect position, string text) {}
		public static void Label (Rect position, Texture image) {}
		public static bool Button (Rect position, string text, GUIStyle style) { return Released(position); }
	}

	// Lays buttons out left to right from the area's corner, less the scroll position.
	public static class GUILayout {
		static Rect area;
		static float x, y;

		public static void BeginArea (Rect screenRect) { area = screenRect; x = area.x; y = area.y; }
		public static void EndArea () {}
		public static Vector2 BeginScrollView (Vector2 scrollPosition) { x -= scrollPosition.x; y -= scrollPosition.y; return scrollPosition; }
		public static void EndScrollView () {}
		public static void BeginHorizontal () {}
		public static void EndHorizontal () {}
		public static GUILayoutOption Width (float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height (float height) { return new GUILayoutOption { height = height }; }

		public static bool Button (Texture image, GUIStyle style, params GUILayoutOption[] options) {
			var r = new Rect(x, y, 0, 0);
			foreach (var o in options) {
				r.width += o.width;
				r.height += o.height;
			}
			x += r.width;
			return GUI.Released(r) && GUI.Released(area);
		}
	}

	// The engine's frame: what the Unity player does for the live scene each frame.
	public static class Engine {
		public static Action<int> buildScene;
		public static bool quit;
		public static List<GameObject> live = new List<GameObject>();
		internal static int loadLevel = -1, loadIn;

		internal static object Call (Component c, string method, object arg) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		// A load asked for in an earlier frame replaces the scene before this one runs.
		public static void Frame () {
			if (loadLevel >= 0 && loadIn-- == 0) {
				live.Clear();
				Application.loadedLevel = loadLevel;
				loadLevel = -1;
				buildScene(Application.loadedLevel);
			}
			var scene = live.ToArray();
			var scripts = new List<MonoBehaviour>();
			foreach (var go in scene)
				foreach (var c in go.components)
					if (c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);
			// Awake runs at the start of the next frame here; Unity calls it as soon as an active
			// object is created or loaded.
			Each(scripts, 0, b => Call(b, "Awake", null));
			Each(scripts, 1, b => {
				b.routine = Call(b, "Start", null) as IEnumerator;
				Resume(b);
			});
			// Clicks reach any active object whose renderer bounds hold the pointer; Unity sends
			// OnMouseDown only to objects with a collider or GUI element.
			if (Input.mouseDown)
				foreach (var go in scene) {
					var r = (Renderer)go.GetComponent(typeof(Renderer));
					if (go.active && r != null && r.Holds(Input.mousePosition))
						go.SendMessage("OnMouseDown", null);
				}
			// Coroutines resume before Update here; Unity resumes a yield of WaitForSeconds after
			// all Update calls of the frame.
			Each(scripts, 2, b => {
				if (b.routine != null && (b.wait -= Time.deltaTime) <= 0)
					Resume(b);
				Call(b, "Update", null);
			});
			GUI.skin = null;
			Each(scripts, 2, b => {
				GUI.enabled = true;
				Call(b, "OnGUI", null);
			});
			live.RemoveAll(go => go.destroyed);
			Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
			Input.keyUp = KeyCode.None;
			Input.touches = new Touch[0];
		}

		// Runs the step for each script of an active object at that stage: Awake (0) and Start (1) once each, then every frame (2).
		static void Each (List<MonoBehaviour> scripts, int stage, Action<MonoBehaviour> step) {
			foreach (var b in scripts)
				if (b.gameObject.active && b.stage == stage) {
					if (stage < 2)
						b.stage++;
					step(b);
				}
		}

		static void Resume (MonoBehaviour b) {
			if (b.routine == null || !b.routine.MoveNext())
				b.routine = null;
			else
				b.wait = b.routine.Current is WaitForSeconds ? ((WaitForSeconds)b.routine.Current).seconds : 0;
		}
	}
}
