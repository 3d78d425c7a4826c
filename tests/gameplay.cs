// What the game does, through the scenes that example/ builds; taps, keys and contacts go as the commands do.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, as the assembly attribute sets, because the scene list, Time, Input and
/// the prefs file are shared statics.
/// </summary>
public class gameplay {
	StringWriter output = new StringWriter ();

	public gameplay () {	//Statics outlive a test
		// Deletes the prefs file in the working folder, so each test starts at levelReached 1 with
		// no stars.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		score_controller.tries = 0;
		googleAdMob.instance.requests = 0;
		Social.localUser.authenticated = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Console output is captured so that tests can look for what Social prints.
		Console.SetOut (output);
		Game.Open ();
	}

	static void play (params string[] commands) {
		foreach (string command in commands)
			Game.Command (command);
	}

	static string scene { get { return SceneManager.GetActiveScene ().name; } }
	static GameObject rabbit { get { return GameObject.Find ("rabbit"); } }
	static float vy { get { return rabbit.GetComponent<Rigidbody2D> ().velocity.y; } }
	static Button levelButton (int n) { return GameObject.Find ("Level " + n).GetComponent<Button> (); }
	/// <summary>
	/// Only spawned fruit: every Instantiate copy ends in (Clone), and the game-over board is left
	/// out.
	/// </summary>
	static GameObject[] fruit { get { return Engine.objects.Where (o => o.name.EndsWith ("(Clone)") && o.name != "gameOver(Clone)").ToArray (); } }
	/// <summary>
	/// Both checks are made because Find sees only active objects, and the two images switch
	/// together.
	/// </summary>
	static bool showsPlay { get { return GameObject.Find ("PlayImage") != null && GameObject.Find ("PauseImage") == null; } }

	[Fact]
	public void PlaySignsInOnlyWhenTheNetworkIsReachable () {
		// With the network off, Play still opens the levels menu but no sign-in takes place.
		play ("network off", "click Play");
		Assert.Equal ("Levels Menu", scene);
		Assert.False (Social.localUser.authenticated);
		// After going back to the main menu with the network on, the same tap signs in.
		play ("click Back", "network on", "click Play");
		Assert.True (Social.localUser.authenticated);
	}

	[Theory]
	[InlineData ("Scoreboard", "leaderboard opened")]
	[InlineData ("Achievements", "achievements opened")]
	public void MenuScreensSignInAndOpen (string button, string screen) {
		play ("click " + button);
		Assert.True (Social.localUser.authenticated);
		Assert.Contains (screen, output.ToString ());
	}

	[Fact]
	public void LevelsMenuOpensReachedLevelsWithStarsAndLocksTheRest () {
		// levelReached 4 opens Levels 1 to 4. The saved stars 3, 2 and 1 go to Levels 1, 2 and 3,
		// and Level 4 has none.
		PlayerPrefs.SetInt ("levelReached", 4);
		for (int n = 1; n <= 3; n++)
			PlayerPrefs.SetInt ("Level " + n, 4 - n);
		play ("click Play");
		int[] stars = Enumerable.Range (1, 4).Select (n => new[] { "Star1", "Star2", "Star3" }
			.Count (s => levelButton (n).transform.Find (s).GetComponent<Image> ().sprite?.name == "starfilled")).ToArray ();
		Assert.Equal (new[] { 3, 2, 1, 0 }, stars);
		Assert.True (levelButton (4).enabled);
		Assert.False (levelButton (5).enabled);
		// Level 5 lies past levelReached, so it is disabled and shows the sprite loaded as Lock.
		Assert.Equal ("Lock", levelButton (5).image.sprite.name);
	}

	[Fact]
	public void LevelButtonLoadsItsSceneAndLockedOneIgnoresTheTap () {
		play ("click Play", "click Level 2");
		Assert.Equal ("Levels Menu", scene);	//A fresh run opens Level 1 only
		play ("click Level 1");
		Assert.Equal ("Level 1", scene);
	}

	[Fact]
	public void BackReturnsToMainMenu () {
		play ("click Play", "click Back");
		Assert.Equal ("Main Menu", scene);
	}

	[Fact]
	public void RabbitRunsRightAndTheCameraFollows () {
		play ("click Play", "click Level 1", "run 60");
		Assert.Equal (3f, LevelSettings.rabitSpeed);
		Assert.Equal (320f, LevelSettings.rabitJumpPower);
		Assert.True (rabbit.transform.position.x > 1);
		Assert.Equal (rabbit.transform.position.x, Camera.main.transform.position.x);
	}

	[Fact]
	public void JumpsOnlyFromTheGroundWhilePlaying () {
		play ("click Play", "click Level 1", "jump");
		Assert.Equal (0f, vy);					//Not yet on the ground
		// The hit is a collision with ground that lands the rabbit, and jump then runs its two
		// frames.
		play ("hit rabbit ground", "jump");
		Assert.Equal (6.4f, vy, 3);				//320 over one fixed step
		play ("jump");
		Assert.Equal (6.4f, vy, 3);				//Not again in the air
		play ("hit rabbit ground");
		// The tap goes straight into Input, and run 2 then gives it the same two frames that jump
		// uses.
		Input.Press (KeyCode.Mouse0);			//A tap
		play ("run 2");
		Assert.Equal (6.4f, vy, 3);
		// The rabbit lands, the game pauses and four paused frames pass, then Space is pressed and
		// play resumes. The press is cleared after its paused frame, in which FixedUpdate does not
		// run.
		play ("hit rabbit ground", "click playPause", "run 4", "jump", "click playPause", "run 2");
		Assert.Equal (0f, vy);					//A press while paused is dropped
	}

	[Fact]
	public void FruitSpawnsAheadOfTheCameraAndCountsItsValue () {
		PlayerPrefs.SetInt ("levelReached", 4);
		play ("click Play", "click Level 4", "run 100");
		float[] xs = fruit.Select (o => o.transform.position.x).OrderBy (x => x).ToArray ();
		// Sorted spawn positions lie 2 to 6 apart, and all but the last lie no more than 5 past
		// the camera.
		Assert.All (xs.Zip (xs.Skip (1), (a, b) => b - a), gap => Assert.InRange (gap, 2f, 6f));
		Assert.All (xs.SkipLast (1), x => Assert.True (x <= Camera.main.transform.position.x + 5));
		Assert.Equal (5 * xs.Length, food_spawner.totalScore);	//Pear and apple count 5 on Level 4
		// Dropping the rabbit to y -2 kills it, as in the falling test; afterwards even a camera
		// far ahead spawns no more fruit.
		play ("move rabbit 0 -2");
		int count = fruit.Length;
		Camera.main.transform.position = new Vector3 (100, 0, -10);
		play ("run 5");
		Assert.Equal (count, fruit.Length);
	}

	[Fact]
	public void FruitOnLevel1CountsOneOrFive () {
		play ("click Play", "click Level 1", "run 100");
		// On Level 1 carrots count 1 and every other fruit counts 5.
		Assert.Equal (fruit.Sum (o => o.name == "carrot(Clone)" ? 1 : 5), food_spawner.totalScore);
	}

	[Fact]
	public void PotTakesAPointOffTheLabel () {
		play ("click Play", "click Level 1", "hit rabbit pot");
		Assert.Equal ("-1", GameObject.Find ("score").GetComponent<Text> ().text);
	}

	[Fact]
	public void WinningSavesStarsAndOpensTheNextLevel () {
		PlayerPrefs.SetInt ("Level 1", 2);
		// The saved best is 2. Two pots take the score to -2, and entering the home trigger opens
		// its door.
		play ("click Play", "click Level 1", "hit rabbit pot", "hit rabbit pot", "enter rabbit home");
		Animator home = GameObject.Find ("home").GetComponent<Animator> ();
		Assert.True (home.GetBool ("open"));
		// The collision with home wins. Four frames later the game is paused, Play shows and the
		// win is saved.
		play ("hit rabbit home", "run 4");
		Assert.True (rabbit_controller.win);
		Assert.True (home.GetBool ("close"));
		Assert.True (GameObject.Find ("win_sound").GetComponent<AudioSource> ().isPlaying);
		Assert.True (showsPlay);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level 1", 0));	//One star at -2 keeps the best two
		Assert.Equal (2, PlayerPrefs.GetInt ("levelReached", 1));
		// playPause after the win reloads Level 1 at score 0, so the next win earns three stars
		// and beats the saved two.
		play ("click playPause", "hit rabbit home", "run 4");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level 1", 0));	//Three at 0
	}

	[Fact]
	public void FallingKillsOnceThenFreezesAfterThreeTenths () {
		// Starting at 8, this death brings tries to 9, and the test expects that to request
		// exactly one ad.
		score_controller.tries = 8;
		play ("click Play", "click Level 1", "move rabbit 0 -2");
		Assert.True (rabbit_controller.isDead);
		Assert.Equal (1, googleAdMob.instance.requests);		//tries reached 9
		Assert.Equal (9, score_controller.tries);				//One death counts once
		GameObject board = GameObject.Find ("gameOver(Clone)");
		Assert.Equal (Camera.main.transform.position.x, board.transform.position.x);
		Assert.Equal (-0.3f, board.transform.position.z);
		int tries = score_controller.tries;
		// Starting kill again and stepping it once leaves tries unchanged.
		rabbit_controller.kill ().MoveNext ();
		Assert.Equal (tries, score_controller.tries);
		// At 0.02 s a frame, the freeze after 0.3 s takes about 15 frames: 13 more are not enough,
		// and 3 beyond them are.
		play ("run 13");
		Assert.Equal (1f, Time.timeScale);
		play ("run 3");
		Assert.Equal (0f, Time.timeScale);
		Assert.False (LevelSettings.gameStarted);
	}

	[Fact]
	public void PlayPausePausesAndResumes () {
		// Four frames after the tap the pause holds. With timeScale 0, deltaTime is 0 and
		// FixedUpdate is skipped, so the next 10 frames leave x unchanged.
		play ("click Play", "click Level 1", "click playPause", "run 4");
		Assert.True (showsPlay);
		float x = rabbit.transform.position.x;
		play ("run 10");
		Assert.Equal (x, rabbit.transform.position.x);
		play ("click playPause", "run 4");
		Assert.False (showsPlay);
		Assert.True (rabbit.transform.position.x > x);
	}

	[Theory]
	[InlineData ("move rabbit 0 -2")]
	[InlineData ("hit rabbit home")]
	public void PlayPauseAfterTheEndReloadsTheLevel (string end) {
		// Either ending is followed by 20 frames to get past any wait. The pot first makes the
		// score -1, so the reset to 0 is visible.
		play ("click Play", "click Level 1", "hit rabbit pot", end, "run 20");
		GameObject old = rabbit;
		// The click's own frame applies the pending load, so the rabbit is already a new object.
		play ("click playPause");
		Assert.NotSame (old, rabbit);
		Assert.Equal ("0", GameObject.Find ("score").GetComponent<Text> ().text);
		Assert.False (rabbit_controller.isDead || rabbit_controller.win);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void GarbageCollectorSparesTheRabbitAndTheCat () {
		// Two frames let at least one fruit spawn.
		play ("click Play", "click Level 1", "run 2");
		GameObject carrot = fruit [0];
		play ("enter " + carrot.name + " garbageCollector", "enter wall garbageCollector", "enter pot garbageCollector",
			"enter rabbit garbageCollector", "enter cat garbageCollector");
		// Destroy removes the fruit, the wall and the pot at once, while the rabbit and the cat
		// stay.
		Assert.DoesNotContain (carrot, Engine.objects);
		Assert.Null (GameObject.Find ("wall"));
		Assert.Null (GameObject.Find ("pot"));
		Assert.NotNull (rabbit);
		Assert.NotNull (GameObject.Find ("cat"));
	}

	[Fact]
	public void PotBelowMinusTwoIsRemovedWithinThreeFrames () {
		// move runs one frame, so a pot at -1 has survived four frames.
		play ("click Play", "click Level 1", "move pot 10 -1", "run 3");
		Assert.NotNull (GameObject.Find ("pot"));
		// Three frames in all, one for move and two for run.
		play ("move pot 10 -3", "run 2");
		Assert.Null (GameObject.Find ("pot"));
	}
}
