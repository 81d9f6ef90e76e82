// Stand-in for Unity's engine: the player loop (frames, messages, coroutines, the physics step,
// Destroy and level loads), Time, Input, Application, Resources and Debug. Engine.Run, Show and Set,
// Input.Set, Resources.Add, Application.levels and Application.quit are not Unity's: they serve the
// start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public static class Engine {
		internal const float frame = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int? pendingLevel;
		static int frames;
		static double clock, scaledClock;
		static List<Routine> routines = new List<Routine> ();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static List<Tuple<BoxCollider, BoxCollider>> touching = new List<Tuple<BoxCollider, BoxCollider>> ();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double due;
		}

		/// <summary>
		/// Runs frames of 0.02 s until that much real time has passed, or the game quits.
		/// </summary>
		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / frame); i > 0 && !Application.quit; i--)
				Frame ();
		}

		/// <summary>
		/// Sets a field, as Unity's scene loader sets a [SerializeField] one.
		/// </summary>
		public static void Set (object target, string field, object value) {
			target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
		}

		/// <summary>
		/// The screen as text: one line per active object, indented under its parent; objects of one
		/// name under one parent are counted on one line.
		/// </summary>
		public static string Show () {
			StringBuilder s = new StringBuilder ();
			s.AppendFormat (CultureInfo.InvariantCulture, "level {0}, time {1:F2}, timeScale {2}, volume {3}\n", Application.loadedLevel, clock, Time.timeScale, AudioListener.volume);
			Show (s, objects.Where (o => o.transform.parent == null), "");
			return s.ToString ();
		}

		static void Show (StringBuilder s, IEnumerable<GameObject> list, string indent) {
			foreach (IGrouping<string, GameObject> named in list.Where (o => o.activeInHierarchy).GroupBy (o => o.name)) {
				GameObject o = named.First ();
				s.Append (indent + o.name + (named.Count () > 1 ? " x" + named.Count () : "") + " " + o.transform.position);
				s.Append (string.Concat (o.components.Select (c => c.shown)) + "\n");
				Show (s, o.transform.children.Select (t => t.gameObject), indent + "  ");
			}
		}

		internal static List<T> Live<T> () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		static void Frame () {
			frames++;
			clock += frame;
			scaledClock += Time.deltaTime;
			List<Behaviour> fresh = Live<Behaviour> ().Where (b => !b.started).ToList ();
			foreach (Behaviour b in fresh.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (Behaviour b in fresh.Where (b => b.gameObject.activeInHierarchy)) {
				b.started = true;
				if (Call (b, "Start") is IEnumerator steps)
					StartCoroutine ((MonoBehaviour)b, steps);
			}
			if (Time.timeScale > 0) {
				Send ("FixedUpdate");
				PhysicsStep ();
			}
			Send ("Update");
			foreach (Routine r in routines.ToList ())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame < frames && scaledClock + 1e-6 >= r.due)
					Step (r);
			Send ("LateUpdate");
			foreach (KeyValuePair<Object, double> d in doomed.ToList ())
				if (scaledClock + 1e-6 >= d.Value) {
					doomed.Remove (d);
					Kill (d.Key);
				}
			if (pendingLevel.HasValue)
				Load (pendingLevel.Value);
		}

		static void Send (string message) {
			foreach (Behaviour b in Live<Behaviour> ())
				if (b.started && b.gameObject.activeInHierarchy)
					Call (b, message);
		}

		/// <summary>
		/// Calls the message on the behaviour where its class has it, private or public. An exception
		/// is written to the console and the frame goes on, as in Unity.
		/// </summary>
		static object Call (Behaviour b, string message, params object[] args) {
			(Type, string) key = (b.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo m))
				messages [key] = m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m == null ? null : m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
				return null;
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add (r);
			Step (r);
		}

		/// <summary>
		/// Runs the coroutine to its next yield; a WaitForSeconds counts scaled time, anything else
		/// waits for the next frame.
		/// </summary>
		static void Step (Routine r) {
			if (!r.steps.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frames;
			r.due = wait == null ? 0 : scaledClock + wait.seconds;
		}

		/// <summary>
		/// Boxes of different objects that start to overlap get Enter, and Exit when they part: the
		/// trigger messages where either is a trigger, else the collision messages.
		/// </summary>
		static void PhysicsStep () {
			List<BoxCollider> boxes = Live<BoxCollider> ();
			List<Tuple<BoxCollider, BoxCollider>> now = new List<Tuple<BoxCollider, BoxCollider>> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes [i].gameObject != boxes [j].gameObject && Overlap (boxes [i].bounds, boxes [j].bounds))
						now.Add (Tuple.Create (boxes [i], boxes [j]));
			foreach (Tuple<BoxCollider, BoxCollider> pair in now.Where (p => !touching.Contains (p)))
				Contact (pair, "Enter");
			foreach (Tuple<BoxCollider, BoxCollider> pair in touching.Where (p => !now.Contains (p)))
				Contact (pair, "Exit");
			touching = now;
		}

		static bool Overlap (Bounds a, Bounds b) {
			for (int i = 0; i < 3; i++)
				if (a.max [i] <= b.min [i] || b.max [i] <= a.min [i])
					return false;
			return true;
		}

		static void Contact (Tuple<BoxCollider, BoxCollider> pair, string phase) {
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			Tell (pair.Item1.gameObject, pair.Item2, trigger, phase);
			Tell (pair.Item2.gameObject, pair.Item1, trigger, phase);
		}

		static void Tell (GameObject to, BoxCollider other, bool trigger, string phase) {
			object about = trigger ? (object)other : new Collision { gameObject = other.gameObject, collider = other };
			foreach (Behaviour b in to.GetComponents<Behaviour> ())
				if (b.started && to.activeInHierarchy)
					Call (b, (trigger ? "OnTrigger" : "OnCollision") + phase, about);
		}

		internal static void Doom (Object obj, float seconds) {
			doomed.Add (new KeyValuePair<Object, double> (obj, scaledClock + seconds));
		}

		static void Kill (Object obj) {
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null) {
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject o = obj as GameObject;
			if (o == null)
				return;
			objects.Remove (o);
			o.transform.SetParent (null);
			foreach (Transform child in o.transform.children.ToList ())
				Kill (child.gameObject);
		}

		/// <summary>
		/// Destroys every object of the level (prefabs are kept out of it) and builds the new one.
		/// </summary>
		static void Load (int level) {
			pendingLevel = null;
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			doomed.Clear ();
			touching.Clear ();
			Application.loadedLevel = level;
			Application.levels [level] ();
		}

		/// <summary>
		/// Takes a built tree out of the level, as a prefab.
		/// </summary>
		internal static void Keep (GameObject prefab) {
			objects.Remove (prefab);
			foreach (Transform child in prefab.transform.children)
				Keep (child.gameObject);
		}

		internal static Transform Clone (Transform original, Transform parent, Dictionary<object, object> copies) {
			GameObject o = new GameObject (original.gameObject.name) { tag = original.gameObject.tag };
			o.SetActive (original.gameObject.activeSelf);
			copies [original.gameObject] = o;
			copies [original] = o.transform;
			o.transform.SetParent (parent);
			o.transform.localPos = original.localPos;
			o.transform.localRot = original.localRot;
			foreach (Component c in original.gameObject.components.Where (c => !(c is Transform)))
				copies [c] = o.Add ((Component)Activator.CreateInstance (c.GetType ()));
			foreach (Transform child in original.children)
				Clone (child, o.transform, copies);
			return o.transform;
		}

		/// <summary>
		/// Copies the serialized fields (public or [SerializeField]), as Unity does for a copy.
		/// </summary>
		internal static void CopyFields (object from, object to, Dictionary<object, object> copies) {
			for (Type t = from.GetType (); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined (typeof (SerializeField)))
						f.SetValue (to, CopyValue (f.GetValue (from), copies));
		}

		static object CopyValue (object value, Dictionary<object, object> copies) {
			Array array = value as Array;
			if (value is Object)
				return copies.TryGetValue (value, out object copy) ? copy : value;
			if (array != null) {
				Array copied = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					copied.SetValue (CopyValue (array.GetValue (i), copies), i);
				return copied;
			}
			if (value == null || !value.GetType ().IsClass || !value.GetType ().IsDefined (typeof (SerializableAttribute), false) || value is string)
				return value;
			object serialized = Activator.CreateInstance (value.GetType ());
			CopyFields (value, serialized, copies);
			return serialized;
		}
	}

	public static class Time {
		public static float timeScale = 1;

		public static float deltaTime { get { return Engine.frame * timeScale; } }
	}

	public static class Input {
		static Dictionary<string, float> held = new Dictionary<string, float> ();

		/// <summary>
		/// Holds the input at the value; 0 lets go.
		/// </summary>
		public static void Set (string name, float value) {
			held [name] = value;
		}

		public static float GetAxis (string axisName) {
			return held.TryGetValue (axisName, out float value) ? value : 0;
		}

		public static bool GetButton (string buttonName) {
			return GetAxis (buttonName) != 0;
		}

		public static bool GetKey (KeyCode key) {
			return GetButton (key.ToString ());
		}
	}

	public static class Application {
		public static Action[] levels;
		public static bool quit;

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		public static AsyncOperation LoadLevelAsync (int index) {
			LoadLevel (index);
			return new AsyncOperation ();
		}

		public static void Quit () {
			quit = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine (url);
		}
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path) {
			return prefabs [path];
		}

		/// <summary>
		/// Keeps a built object out of the level as a prefab.
		/// </summary>
		public static void Add (string path, GameObject prefab) {
			Engine.Keep (prefab);
			prefabs [path] = prefab;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}
}
