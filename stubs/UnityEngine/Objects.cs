// Stand-in for Unity's engine: objects, components, the transform hierarchy and the plain components
// that only keep state, with only the members that the game, its stand-ins and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Copies the whole tree of the original into the level; references inside the tree point to
		/// the copies. Returns the copy of what it was given.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object> ();
			Transform copy = Engine.Clone (source.transform, null, copies);
			copy.gameObject.name = source.name + "(Clone)";
			copy.position = position;
			copy.rotation = rotation;
			foreach (KeyValuePair<object, object> pair in copies.ToList ())
				if (pair.Key is Component && !(pair.Key is Transform))
					Engine.CopyFields (pair.Key, pair.Value, copies);
			return (Object)copies [original];
		}

		public static void Destroy (Object obj) {
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t) {
			Engine.Doom (obj, t);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.Live<T> ().FirstOrDefault ();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; private set; }

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find (string name) {
			// A name with a slash is matched here as one whole name, unlike Unity, which walks it
			// as a path through the hierarchy.
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive (bool value) {
			// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
			// object's behaviours.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			// In this stub Awake waits for the next frame, whereas Unity calls it inside
			// AddComponent on an active object. RequireComponent is not honoured here either,
			// though Unity adds the required components.
			return (T)Add (new T ());
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return GetComponents<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// What Engine.Show prints of this component.
		/// </summary>
		internal virtual string shown { get { return ""; } }
	}

	public class Behaviour : Component {
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}
	}

	public class Transform : Component {
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 position {
			get { return parent == null ? localPos : parent.position + parent.rotation * localPos; }
			set { localPos = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRot : parent.rotation * localRot; }
			set { localRot = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles { get { return rotation.euler; } }

		public Vector3 localEulerAngles {
			get { return localRot.euler; }
			set { localRot = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.Look (value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.Look (Vector3.Cross (value, Vector3.up)); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// Keeps the world position and rotation.
		/// </summary>
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent != null)
				parent.children.Remove (this);
			parent = p;
			if (p != null)
				p.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRot = localRot * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) {
			forward = target.position - position;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
	}

	public class Sprite : Object {
	}

	public class Material : Object {
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;

		/// <summary>
		/// Empty in this stub; Unity computes the normals from the triangles.
		/// </summary>
		public void RecalculateNormals () {
		}
	}

	public class Camera : Behaviour {
	}

	public class ParticleSystem : Component {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		internal override string shown {
			get { return mute ? " muted" : isPlaying ? " playing" : ""; }
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			parameters [name] = value;
		}

		public void SetTrigger (string name) {
			// The trigger stays set in this stub, whereas Unity resets it once a transition uses
			// it.
			parameters [name] = true;
		}

		public bool GetBool (string name) {
			return parameters.TryGetValue (name, out bool value) && value;
		}

		internal override string shown {
			get { return string.Concat (parameters.Where (p => p.Value).Select (p => " " + p.Key)); }
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;

		internal override string shown { get { return " \"" + text + "\""; } }
	}

	public class Image : Component {
		public Sprite sprite;

		internal override string shown { get { return sprite ? " " + sprite.name : ""; } }
	}
}
