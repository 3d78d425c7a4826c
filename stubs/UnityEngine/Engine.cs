// Stand-in for the Unity engine: a plain object model and frame loop, with only what the game's
// scripts and its host (example/) use. No rendering, physics or audio; the host reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();	//The loaded scene's objects
		static List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>> ();

		internal static void Call (object target, string method, params object[] args) {	//Private methods too, as the engine does
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters ().Length == args.Length)
				m.Invoke (target, args);
		}

		internal static void Resume (IEnumerator routine) {	//Runs a coroutine to its next yield
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add (new KeyValuePair<IEnumerator, float> (routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		public static void Frame () {
			if (SceneManager.pending >= 0) {		//A load takes effect at the next frame
				objects.Clear ();
				routines.Clear ();
				SceneManager.active = SceneManager.pending;
				SceneManager.pending = -1;
				SceneManager.scenes [SceneManager.active].Value ();
			}
			List<MonoBehaviour> scripts = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToList ();
			foreach (MonoBehaviour s in scripts.Where (s => !s.started)) {
				s.started = true;
				Call (s, "Start");
			}
			if (Time.timeScale > 0)
				scripts.ForEach (s => Call (s, "FixedUpdate"));
			scripts.ForEach (s => Call (s, "Update"));
			foreach (KeyValuePair<IEnumerator, float> r in routines.Where (r => Time.time >= r.Value).ToList ()) {
				routines.Remove (r);
				Resume (r.Key);
			}
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.pressed.Clear ();
		}
	}

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original) {	//A copy in the loaded scene, at the same position
			GameObject source = (GameObject)original;
			// Unity's Instantiate clones every component and child. This stub makes an empty
			// object that carries only the name plus (Clone), the tag and the position.
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = source.transform.position;
			return copy;
		}

		public static T Instantiate<T> (T original) where T : Object {
			return (T)Instantiate ((Object)original);
		}

		public static void Destroy (Object obj) {	//Takes a GameObject and its children out of the scene
			// Unity delays the removal to the end of the frame. This stub removes at once, so
			// GameObject.Find in the same frame no longer returns the object.
			foreach (GameObject o in ((GameObject)obj).tree ().ToList ())
				Engine.objects.Remove (o);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		internal IEnumerable<GameObject> tree () {	//Itself and its children, in hierarchy order
			yield return this;
			foreach (GameObject child in Engine.objects.Where (o => o.transform.parent == transform).ToList ())
				foreach (GameObject o in child.tree ())
					yield return o;
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Call (component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () where T : class {
			return tree ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		public void SendMessage (string method, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (script, method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		public Transform Find (string name) {	//A direct child, inactive ones too
			GameObject child = Engine.objects.FirstOrDefault (o => o.transform.parent == this && o.name == name);
			return child == null ? null : child.transform;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (routine);
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}
}
