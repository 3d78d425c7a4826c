/*
 * Handles main menu buttons: play opens the Levels Menu scene, and the leaderboard and achievement
 * buttons try sign-in first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class main_menu : MonoBehaviour {

	public void play() {
		// Sign-in is tried only with a reachable network; the level menu loads either way.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (!Social.localUser.authenticated) {
				playgame.instance.SignIn ();
			}
		}
		SceneManager.LoadScene ("Levels Menu");		//load the Levels Menu
	}

	public void scoredboard() {
		if (!Social.localUser.authenticated) {
			playgame.instance.SignIn ();
		}
		// Rechecked so the leaderboard opens only if sign-in succeeded.
		if (Social.localUser.authenticated) {
			playgame.instance.showLeaderBoardUI ();		//show leaderboard UI
		}
	}

	public void achievements() {
		if (!Social.localUser.authenticated) {
			playgame.instance.SignIn ();
		}
		if (Social.localUser.authenticated) {
			playgame.instance.showAchiementsUI ();		//show achievement UI
		}
	}

	public void about() {
	}


}
