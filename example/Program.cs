// The engine's part for the game's scripts: builds each scene's objects in code (the scene files
// are not written), runs frames and takes typed taps, keys and contacts, one command a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game {

	static Game () {	//The scenes in build order
		// Registration order sets the build indices: Main Menu 0, Levels Menu 1 and Level n at n +
		// 1.
		SceneManager.AddScene ("Main Menu", mainMenu);
		SceneManager.AddScene ("Levels Menu", levelsMenu);
		for (int n = 1; n <= 6; n++) {
			// The copy gives each lambda its own number. Capturing n instead, all six would see 7,
			// the value n holds after the loop.
			int level = n;
			SceneManager.AddScene ("Level " + n, () => buildLevel (level));
		}
	}

	/// <summary>
	/// Reads commands until input ends. A failing command prints its message and the loop goes on,
	/// and the state is shown after every line, failed or not.
	/// </summary>
	static void Main () {
		Open ();
		Show ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {	//A name that is not in the scene, say
				Console.WriteLine (e.Message);
			}
			Show ();
		}
	}

	public static void Open () {
		SceneManager.LoadScene ("Main Menu");
		// LoadScene only marks the scene pending. This frame builds it and runs its Start methods,
		// and without it GetActiveScene in Show would index scene -1.
		Engine.Frame ();
	}

	public static void Command (string line) {
		// The line is split on single spaces, so two spaces in a row give an empty word and shift
		// the names and numbers that follow.
		string[] words = line.Split (' ');
		int frames = 1;
		switch (words [0]) {
		case "click":	//Button names may hold spaces
			// Substring(6) drops "click " whole, so "click Level 2" looks up "Level 2". A name
			// with no active object or no Button throws NullReferenceException, which Main prints.
			GameObject.Find (line.Substring (6)).GetComponent<Button> ().OnPointerClick ();
			break;
		case "jump":	//Update latches the key, the next FixedUpdate jumps
			Input.Press (KeyCode.Space);
			// Input forgets the press at the end of the first frame, so the second frame only
			// carries out the latched jump.
			frames = 2;
			break;
		case "run":
			// run 0 or a negative count runs no frame. A missing or non-numeric count throws
			// before any frame runs.
			frames = int.Parse (words [1]);
			break;
		case "hit":
		case "enter":
			// Both names must be active objects. hit reports a collision and enter a trigger.
			contact (words [0] == "hit", GameObject.Find (words [1]), GameObject.Find (words [2]));
			break;
		case "move":
			// z is reset to 0. The move still runs one frame, so scripts react to the new position
			// before the state is shown.
			GameObject.Find (words [1]).transform.position = new Vector3 (float.Parse (words [2]), float.Parse (words [3]), 0);
			break;
		case "network":
			// Any word but "on" turns the network off.
			Application.internetReachability = words [1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		default:
			Console.WriteLine ("commands: click NAME, jump, run N, hit A B, enter A B, move A X Y, network on|off");
			// Returns before the frame loop, so an unknown or empty command runs no frame.
			return;
		}
		for (; frames > 0; frames--)
			Engine.Frame ();
	}

	//What the engine's physics would report: a collision stops both, a trigger does not.
	static void contact (bool collision, GameObject a, GameObject b) {
		if (collision) {
			// Only the bodies that exist are stopped; the ground, for one, has none.
			foreach (Rigidbody2D body in new[] { a, b }.Select (o => o.GetComponent<Rigidbody2D> ()).Where (r => r != null))
				body.velocity = new Vector2 (0, 0);
			// Each side gets the other's collider, so a receiver can read what it touched through
			// that collider's tag or name.
			a.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = collider (b) });
			b.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = collider (a) });
		} else {
			a.SendMessage ("OnTriggerEnter2D", collider (b));
			b.SendMessage ("OnTriggerEnter2D", collider (a));
		}
	}

	static Collider2D collider (GameObject o) {
		// An object built without a collider gets one on its first contact, so a receiver never
		// sees null, and later contacts reuse it.
		return o.GetComponent<Collider2D> () ?? o.AddComponent<Collider2D> ();
	}

	public static void Show () {
		Scene scene = SceneManager.GetActiveScene ();
		Console.WriteLine ("[" + scene.name + "] timeScale " + Time.timeScale);
		if (scene.name == "Levels Menu") {
			foreach (Button b in GameObject.Find ("levelButtons").GetComponentsInChildren<Button> ()) {
				// A star counts when its Image holds a sprite named starfilled. A null sprite
				// counts as empty through ?.name.
				int stars = new[] { "Star1", "Star2", "Star3" }.Count (s => b.transform.Find (s).GetComponent<Image> ().sprite?.name == "starfilled");
				// An enabled Button is an open level and a disabled one is locked.
				Console.WriteLine ("  " + b.name + (b.enabled ? ": open, stars " + stars : ": locked"));
			}
		} else if (scene.name.StartsWith ("Level ")) {
			GameObject rabbit = GameObject.Find ("rabbit");
			Console.WriteLine ("  rabbit x " + rabbit.transform.position.x.ToString ("0.00") + " y " + rabbit.transform.position.y.ToString ("0.00")
				+ " vy " + rabbit.GetComponent<Rigidbody2D> ().velocity.y + ", score " + GameObject.Find ("score").GetComponent<Text> ().text
				+ ", win " + rabbit_controller.win + ", dead " + rabbit_controller.isDead);
			// Find sees only active objects, so this prints Play while PlayImage is active and
			// Pause otherwise.
			Console.WriteLine ("  shows " + (GameObject.Find ("PlayImage") != null ? "Play" : "Pause") + ", totalScore " + food_spawner.totalScore
				+ ", tries " + score_controller.tries + ", ads " + googleAdMob.instance.requests);
			// The defaults 1 and 0 match the ones score_controller uses.
			Console.WriteLine ("  saved levelReached " + PlayerPrefs.GetInt ("levelReached", 1) + ", stars " + PlayerPrefs.GetInt (scene.name, 0));
			// Inactive objects are left out, and so is the rabbit, which is printed above.
			Console.WriteLine ("  objects: " + string.Join (", ", Engine.objects.Where (o => o.activeInHierarchy && o != rabbit).Select (o => o.name)));
		}
	}

	static GameObject make (string name, string tag, float x, float y) {
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, 0);
		return o;
	}

	static Image image (string name, Transform parent) {
		GameObject o = new GameObject (name);
		// The parent is set after construction. The object is already in the scene list, which
		// keeps creation order.
		o.transform.parent = parent;
		return o.AddComponent<Image> ();
	}

	static Button button (string name, Transform parent) {
		// Button and Image share one object, so Button.image finds this image.
		return image (name, parent).gameObject.AddComponent<Button> ();
	}

	static void mainMenu () {
		main_menu menu = new GameObject ("mainMenu").AddComponent<main_menu> ();
		// Its Awake sets playgame.instance as soon as the component is added.
		new GameObject ("playgame").AddComponent<playgame> ();
		button ("Play", null).onClick.AddListener (menu.play);
		button ("Scoreboard", null).onClick.AddListener (menu.scoredboard);
		button ("Achievements", null).onClick.AddListener (menu.achievements);
		button ("About", null).onClick.AddListener (menu.about);
	}

	static void levelsMenu () {
		Level_Menu_Controller controller = new GameObject ("levelsMenu").AddComponent<Level_Menu_Controller> ();
		Transform holder = new GameObject ("levelButtons").transform;
		for (int n = 1; n <= 6; n++) {
			Button level = button ("Level " + n, holder);
			// level is declared inside the loop body, so each listener passes its own button.
			level.onClick.AddListener (() => controller.buttonClick (level));
			foreach (string star in new[] { "Star1", "Star2", "Star3" })
				image (star, level.transform);
		}
		button ("Back", null).onClick.AddListener (controller.mainMenu);
	}

	static void buildLevel (int n) {
		LevelSettings settings = new GameObject ("LevelSettings").AddComponent<LevelSettings> ();	//Made first so its Start runs first
		settings.levelName = "Level " + n;
		settings.firstStarScore = -2;	//A pot takes a point, so a run that touches none earns three stars
		settings.secondStarScore = -1;
		// Traced through saveWin: score 0 gives three stars, -1 gives two, -2 gives one and
		// anything below -2 gives none.
		settings.thirdStarScore = 0;
		settings.nextLevelName = "Level " + (n + 1);
		make ("Main Camera", "MainCamera", 0, 0).AddComponent<Camera> ();
		GameObject rabbit = make ("rabbit", "Player", 0, 0);
		rabbit.AddComponent<Rigidbody2D> ();
		rabbit.AddComponent<Animator> ();
		rabbit.AddComponent<rabbit_controller> ();
		make ("home", "win", 400, 0).AddComponent<Animator> ();
		foreach (string sound in new[] { "rabbitScreaming", "win_sound", "gameover_sound" })
			new GameObject (sound).AddComponent<AudioSource> ();
		new GameObject ("food_spawner").AddComponent<food_spawner> ();
		Button playPause = button ("playPause", null);
		playPause.onClick.AddListener (playPause.gameObject.AddComponent<playPause> ().btnplayPause);
		// PlayImage starts inactive, so a level opens showing Pause.
		image ("PlayImage", playPause.transform).gameObject.SetActive (false);
		image ("PauseImage", playPause.transform);
		GameObject label = new GameObject ("score");
		label.AddComponent<Text> ();
		// score_controller reads the Text on its own object in Start, so both components sit on
		// label.
		label.AddComponent<score_controller> ();
		make ("garbageCollector", "Untagged", -10, 0).AddComponent<garbageCollector> ();
		// ground has no collider or body of its own; its first hit adds a collider.
		make ("ground", "Untagged", 0, -0.5f);
		make ("pot", "pot", 10, 0).AddComponent<pot_controller> ();
		make ("wall", "wall", 20, 0);
		make ("cat", "Untagged", -2, 0);
	}
}
