// Stand-in for Unity's UI and scene manager (see Engine.cs). The host registers the scenes in
// build order, each with the code that builds its objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Image : Behaviour { public Sprite sprite; }
	public class Text : Behaviour { public string text; }

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public Image image { get { return GetComponent<Image> (); } }

		public void OnPointerClick () {	//A tap: ignored while the button is disabled
			// This stub checks enabled only. Unity's button also ignores a tap while not
			// interactable.
			if (enabled)
				onClick.Invoke ();
		}

		public class ButtonClickedEvent {
			Action calls;
			public void AddListener (Action call) { calls += call; }
			public void Invoke () { calls?.Invoke (); }
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static int active = -1, pending = -1;

		public static void AddScene (string name, Action build) {	//The host's build settings
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		public static Scene GetActiveScene () {
			return new Scene { name = scenes [active].Key, buildIndex = active };
		}

		public static void LoadScene (string name) { LoadScene (scenes.FindIndex (s => s.Key == name)); }
		public static void LoadScene (int buildIndex) { pending = buildIndex; }	//At the next frame
		public static void UnloadSceneAsync (string name) { }	//A load clears the old scene anyway
	}
}
