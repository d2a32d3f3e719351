// Stand-in for the Unity engine (UnityEngine), which can't be had here: the members that the game's
// scripts call, and a plain frame loop (class Engine) that plays Unity's part for the start and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Round (float f) { return (float)Math.Round(f); }
		public static int Abs (int value) { return Math.Abs(value); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	/// <summary>
	/// Every frame is 0.02 s here, in Update as well as FixedUpdate, whereas Unity gives Update the
	/// real frame time.
	/// </summary>
	public static class Time { public static float deltaTime { get { return Engine.step; } } }

	/// <summary>
	/// Fixed at 800 by 480 here, whereas Unity reports the device's screen size.
	/// </summary>
	public static class Screen { public static int width = 800, height = 480, sleepTimeout; }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application {
		public static int targetFrameRate;
		public static void LoadLevel (string name) { Engine.pending = name; }
	}

	/// <summary>Kept in a plain file in the working folder, so scores, attempts and the unlock survive a restart.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs {
			get {
				if(prefs == null){
					prefs = new Dictionary<string, string>();
					foreach(string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]){
						prefs[line.Split('\t')[0]] = line.Split('\t')[1];
					}
				}
				return prefs;
			}
		}
		static string Get (string key) { string value; return Prefs.TryGetValue(key, out value) ? value : "0"; }
		static void Set (string key, object value) {
			Prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			File.WriteAllLines(file, prefs.Select(pref => pref.Key + "\t" + pref.Value));
		}
		public static int GetInt (string key) { return int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetInt (string key, int value) { Set(key, value); }
		public static float GetFloat (string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetFloat (string key, float value) { Set(key, value); }
		public static void DeleteAll () { Prefs.Clear(); File.Delete(file); }
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool buttonUp;
		public static bool GetMouseButtonUp (int button) { return button == 0 && buttonUp; }
	}

	public static class Debug { public static void Log (object message) { Console.WriteLine(message); } }

	public class Object {
		public string name;
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.localScale = source.transform.localScale;
			foreach(Component component in source.components){
				clone.components.Add(component.CopyTo(clone));
			}
			Engine.Awaken(clone);
			return clone;
		}
		/// <summary>
		/// Removes the object at once and sends no OnDisable or OnDestroy, whereas Unity destroys
		/// it only after the current Update loop and sends both.
		/// </summary>
		public static void Destroy (Object obj) { Engine.live.Remove(obj as GameObject); }
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.live.Add(this);
		}
		public static GameObject Find (string name) { return Engine.live.Find(o => o.name == name); }
		public T GetComponent<T> () where T : Component { return (T)components.Find(c => c is T); }
		/// <summary>
		/// Sends no Awake, unlike Unity, which awakens a component added to an active object at
		/// once. Engine.Load awakens a scene's objects after its builder runs.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		internal Component CopyTo (GameObject clone) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = clone;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// A plain field here: setting it neither links nor moves the object, as Unity's parent
		/// would.
		/// </summary>
		public Transform parent;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { internal bool started; }

	public class GUIElement : Behaviour {
		public Rect pixelInset;
		/// <summary>The element's rect is its position times the screen size, plus pixelInset.</summary>
		public bool HitTest (Vector3 screenPosition) {
			float left = transform.position.x * Screen.width + pixelInset.x, bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x < left + pixelInset.width
				&& screenPosition.y >= bottom && screenPosition.y < bottom + pixelInset.height;
		}
	}

	public class GUIText : GUIElement { public string text; }

	public class GUITexture : GUIElement { }

	public class TextAsset : Object {
		public string text;
		public TextAsset (string text) { this.text = text; }
	}

	public class Material : Object { }

	public class SpriteRenderer : Component {
		public int sortingOrder;
		public string sortingLayerName;
	}

	/// <summary>A unit box round its object's position.</summary>
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public static class Social { public static SocialPlatforms.ISocialPlatform Active; }

	/// <summary>
	/// Unity's part: scenes registered by name, loading them, the frame loop, taps and a text dump of the screen.
	/// Prefabs are made but not live: Find does not see them and they get no messages.
	/// </summary>
	public static class Engine {
		public const float step = 0.02f;
		public static string scene;
		internal static string pending;
		internal static List<GameObject> live = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Register (string name, Action build) { scenes[name] = build; }

		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject(name);
			live.Remove(prefab);
			return prefab;
		}

		static IEnumerable<MonoBehaviour> Behaviours (GameObject o) { return o.components.OfType<MonoBehaviour>().ToList(); }

		static void Send (MonoBehaviour behaviour, string message, params object[] args) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null){
				method.Invoke(behaviour, args);
			}
		}

		/// <summary>Sends to the objects live when it begins, while they stay live; updates only after Start.</summary>
		static void SendAll (string message, params object[] args) {
			foreach(GameObject o in live.ToList()){
				foreach(MonoBehaviour behaviour in Behaviours(o)){
					if(live.Contains(o) && (behaviour.started || !message.EndsWith("Update"))){
						Send(behaviour, message, args);
					}
				}
			}
		}

		internal static void Awaken (GameObject o) {
			foreach(MonoBehaviour behaviour in Behaviours(o)){
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
		}

		public static void Load (string name) {
			Unload();
			scene = name;
			scenes[name]();
			live.ToList().ForEach(Awaken);
		}

		public static void Unload () {
			// Sends OnDisable only, whereas Unity also sends OnDestroy to the objects of a scene
			// it unloads.
			SendAll("OnDisable");
			live.Clear();
			touching.Clear();
		}

		public static void Pause (bool paused) { SendAll("OnApplicationPause", paused); }

		/// <summary>One frame of 0.02 s.</summary>
		public static void Frame () {
			List<MonoBehaviour> fresh;
			while((fresh = live.SelectMany(Behaviours).Where(b => !b.started).ToList()).Count > 0){
				foreach(MonoBehaviour behaviour in fresh){
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			// Runs exactly one FixedUpdate per frame, before Update, whereas Unity may run none or
			// several in a frame.
			SendAll("FixedUpdate");
			List<GameObject> boxes = live.Where(o => o.GetComponent<Collider2D>() != null).ToList();
			HashSet<(GameObject, GameObject)> overlaps = new HashSet<(GameObject, GameObject)>();
			foreach(GameObject a in boxes){
				foreach(GameObject b in boxes){
					// Any two live objects with a Collider2D trigger when their positions are less
					// than one unit apart on both axes, with no Rigidbody2D or isTrigger needed as
					// Unity requires. In this pass only a's behaviours get the message; b's
					// behaviours get it when the loop reaches the pair the other way round.
					if(a != b && Math.Abs(a.transform.position.x - b.transform.position.x) < 1 && Math.Abs(a.transform.position.y - b.transform.position.y) < 1){
						overlaps.Add((a, b));
						if(!touching.Contains((a, b))){
							foreach(MonoBehaviour behaviour in Behaviours(a)){
								Send(behaviour, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
							}
						}
					}
				}
			}
			touching = overlaps;
			SendAll("Update");
			// A tap is a touch: the pointer has just moved onto the elements under it.
			foreach(GameObject o in live.Where(o => Input.buttonUp && o.GetComponent<GUIElement>() != null && o.GetComponent<GUIElement>().HitTest(Input.mousePosition)).ToList()){
				foreach(MonoBehaviour behaviour in Behaviours(o)){
					Send(behaviour, "OnMouseEnter");
				}
			}
			if(pending != null){
				string next = pending;
				pending = null;
				Load(next);
			}
		}

		public static void Run (float seconds) {
			for(int frame = 0; frame < Math.Round(seconds / step); frame++){
				Frame();
			}
		}

		/// <summary>The pointer moves to pixel x, y (from the bottom left), the button is released there, then 0.1 s runs.</summary>
		public static void Tap (float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.buttonUp = true;
			Frame();
			Input.buttonUp = false;
			Run(0.1f - step);
		}

		/// <summary>The scene's name, a line for each object with a GUIElement or a MonoBehaviour, and a count for each other name.</summary>
		public static string Dump () {
			StringBuilder text = new StringBuilder("== " + scene + " ==\n");
			Func<GameObject, bool> shown = o => o.GetComponent<GUIElement>() != null || Behaviours(o).Any();
			foreach(GameObject o in live.Where(shown)){
				GUIText label = o.GetComponent<GUIText>();
				text.Append(o.name + " " + o.transform.position + (label != null ? " \"" + label.text + "\"" : "") + "\n");
			}
			foreach(IGrouping<string, GameObject> group in live.Where(o => !shown(o)).GroupBy(o => o.name)){
				text.Append(group.Key + " x" + group.Count() + "\n");
			}
			return text.ToString();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { }
}
