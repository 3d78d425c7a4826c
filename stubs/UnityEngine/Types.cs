// Stand-in for the Unity engine's plain types and services (see Engine.cs). Social stands in for
// the sign-in and leaderboard service: it signs in at once and prints the screens it would open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public static class Time {
		public const float fixedDeltaTime = 0.02f;	//One frame is one fixed step
		public static float timeScale = 1, time;	//time is scaled
		public static int frameCount;
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }	//max excluded
		public static float Range (float min, float max) { return min + (max - min) * (float)random.NextDouble (); }
	}

	public enum KeyCode { Space = 32, Mouse0 = 323 }

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static void Press (KeyCode key) { pressed.Add (key); }	//The host's key or tap, down for the next frame
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return pressed.Contains (KeyCode.Mouse0 + button); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// This stub takes the first object with a Camera, whatever its tag. Unity takes the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); } }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public void AddForce (Vector2 force) {	//Mass 1, over one fixed step
			velocity = new Vector2 (velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub isPlaying stays true once set. In Unity it turns false when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Collider2D : Behaviour { }
	public class Collision2D { public Collider2D collider; }
	public class Collision { }
	public class Sprite : Object { }

	public class WaitForSeconds {
		internal float seconds;	//Counted in scaled time
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Resources {	//The art is not in this repository: a blank placeholder named after the path's last part
		public static Object Load (string path) { return Load<GameObject> (path); }
		public static T Load<T> (string path) where T : Object {
			string name = path.Substring (path.LastIndexOf ('/') + 1);
			if (typeof (T) == typeof (Sprite))
				return new Sprite { name = name } as T;
			GameObject placeholder = new GameObject (name);
			Engine.objects.Remove (placeholder);	//An asset, not a scene object
			return placeholder as T;
		}
	}

	public static class PlayerPrefs {	//Kept in a text file in the working folder, so the next run sees them
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> read () {
			if (!File.Exists (file))
				return new Dictionary<string, int> ();
			return File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => int.Parse (p [1]));
		}

		public static int GetInt (string key, int defaultValue) {
			return read ().GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll () { File.Delete (file); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;	//The host may set it
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser ();
		public static void ShowLeaderboardUI () { Console.WriteLine ("Social: leaderboard opened"); }
		public static void ShowAchievementsUI () { Console.WriteLine ("Social: achievements opened"); }
	}

	public class LocalUser {
		public bool authenticated;
		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Console.WriteLine ("Social: signed in");
			callback (true);
		}
	}
}
