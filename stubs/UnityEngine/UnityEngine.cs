// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members the scripts call,
// plus the least a host (example/, tests/) needs to drive them: AddComponent, SendMessage, Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T> () where T : Object {
			return GameObject.active.SelectMany (go => go.components).OfType<T> ().FirstOrDefault ();
		}

		// copies a prefab: its children and components with their field values; references to the
		// prefab's own parts, button events among them, point at the copy's parts
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copies = new Dictionary<Object, Object> ();
			// The copy starts at local position zero with no parent, whatever position and
			// rotation are passed, unlike Unity, which places the copy at them.
			GameObject copy = Copy ((GameObject)original, null, copies);
			foreach (Component component in copies.Values.OfType<Component> ())
				for (Type type = component.GetType (); type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (component);
						if (value is Object part && copies.ContainsKey (part))
							field.SetValue (component, copies [part]);
						else if (value is UnityEventBase events)
							field.SetValue (component, events.Copy (copies));
					}
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.transform.SetParent (parent);
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component component in original.components.Where (c => !(c is Transform))) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				copies [component] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			// The object and its children go at once, and an argument that is not a GameObject
			// fails the cast. Unity destroys after the current update and also accepts components.
			go.transform.SetParent (null);
			Remove (go);
		}

		static void Remove (GameObject go) {
			GameObject.all.Remove (go);
			foreach (Transform child in go.transform.children)
				Remove (child.gameObject);
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		// set by the host on a prefab's root: nothing finds, starts or updates a prefab
		public bool isPrefab;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		bool inScene {
			get { return transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene; }
		}

		internal static List<GameObject> active {
			get { return all.Where (go => go.inScene && go.activeInHierarchy).ToList (); }
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		// calls the method on every script of this object, private ones too, as the engine calls Start
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
				script.Call (methodName, value);
		}

		public static GameObject Find (string name) {
			return active.FirstOrDefault (go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return active.FirstOrDefault (go => go.tag == tag);
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectWithTag (tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		/// <summary>
		/// Starts at zero here, while Unity gives a new object a scale of one on each axis.
		/// </summary>
		public Vector3 localScale;
		public int childCount { get { return children.Count; } }

		public void SetParent (Transform p) {
			if (parent != null)
				parent.children.Remove (this);
			parent = p;
			if (p != null)
				p.children.Add (this);
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public Transform Find (string n) {
			return children.FirstOrDefault (child => child.gameObject.name == n);
		}
	}

	public class RectTransform : Transform {
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// runs to the first yield; a WaitForSeconds resumes it that much game time later
		public void StartCoroutine (IEnumerator routine) {
			// Any yield other than WaitForSeconds ends the routine here. Unity resumes after yield
			// return null on the next frame and waits on its other yield instructions.
			if (routine.MoveNext () && routine.Current is WaitForSeconds wait)
				Engine.Schedule (wait.seconds, () => StartCoroutine (routine));
		}

		public void Invoke (string methodName, float time) {
			Engine.Schedule (time, () => Call (methodName));
		}

		internal void Call (string methodName, params object[] args) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : args);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3 (); } }

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public void Play () {
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only and lost when the process ends, unlike Unity's PlayerPrefs, which
		/// are saved between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static bool HasKey (string key) {
			return ints.ContainsKey (key);
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Application {
		// set by the host: the build's scene list, and what builds a scene's objects as it loads
		public static List<string> scenes = new List<string> ();
		public static Action<string> buildScene;
		internal static int pending = -1;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return scenes [loadedLevel]; } }

		public static void LoadLevel (string name) {
			LoadLevel (scenes.IndexOf (name));
		}

		// the scene loads as the next frame begins
		public static void LoadLevel (int index) {
			if (index < 0 || index >= scenes.Count)
				Debug.Log ("Level " + index + " is not in the build");
			else
				pending = index;
		}

		internal static void Load () {
			loadedLevel = pending;
			pending = -1;
			GameObject.all.Clear ();
			buildScene (loadedLevelName);
		}
	}

	// The host's side of the engine: the frame loop.
	public static class Engine {
		// a power of two, so that game time adds up exactly
		public const double frame = 1.0 / 64;
		internal static double now;
		static List<KeyValuePair<double, Action>> due = new List<KeyValuePair<double, Action>> ();

		internal static void Schedule (float delay, Action action) {
			due.Add (new KeyValuePair<double, Action> (now + delay, action));
		}

		// loads a pending scene, starts new scripts, runs FixedUpdate, then moves game time on and
		// runs what is due
		public static void Step (double seconds) {
			if (Application.pending >= 0) {
				due.Clear ();
				Application.Load ();
			}
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts ().Where (script => !script.started).ToList ()).Count > 0)
				foreach (MonoBehaviour script in fresh) {
					script.started = true;
					script.Call ("Start");
				}
			foreach (MonoBehaviour script in Scripts ())
				script.Call ("FixedUpdate");
			now += seconds * Time.timeScale;
			foreach (var action in due.Where (action => action.Key <= now).ToList ()) {
				due.Remove (action);
				action.Value ();
			}
		}

		public static void Run (double seconds) {
			for (int i = 0; i < Math.Round (seconds / frame); i++)
				Step (frame);
		}

		static List<MonoBehaviour> Scripts () {
			return GameObject.active.SelectMany (go => go.GetComponents<MonoBehaviour> ()).Where (script => script.enabled).ToList ();
		}
	}
}
