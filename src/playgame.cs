using UnityEngine;

/// <summary>
/// Signs in and opens the leaderboard and achievements screens through Unity's Social API. Its
/// object sits in the Main Menu scene.
/// </summary>
public class playgame : MonoBehaviour {

	public static playgame instance;

	void Awake () {
		instance = this;
	}

	public void SignIn () {
		Social.localUser.Authenticate ((bool success) => {
			if (!success)
				print ("Sign-in failed");
		});
	}

	public void showLeaderBoardUI () {
		Social.ShowLeaderboardUI ();
	}

	public void showAchiementsUI () {
		Social.ShowAchievementsUI ();
	}
}
