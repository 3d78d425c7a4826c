using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the level's score label and shows score at Start and after each change. On a win it
/// saves the stars and opens the next level in the levels menu, once.
/// </summary>
public class score_controller : MonoBehaviour {

	public static int score;			//The current score on the level
	public static bool scoreChanged;	//Set when score changes so the label is shown again
	public static int tries;			//Counted by rabbit_controller.kill()
	Text label;
	bool saved;							//The win is saved once

	void Start () {
		score = 0;						//Statics survive scene loads, so each level starts at 0
		label = GetComponent<Text> ();
		label.text = score.ToString ();
	}

	void Update () {
		if (scoreChanged) {
			label.text = score.ToString ();
			scoreChanged = false;
		}
		if (rabbit_controller.win && !saved) {
			saved = true;
			saveWin ();
		}
	}

	//Saves the stars under the key "Level N", the best so far, and raises levelReached to N + 1.
	void saveWin () {
		LevelSettings settings = GameObject.Find ("LevelSettings").GetComponent<LevelSettings> ();
		int stars = 0;
		if (score >= settings.firstStarScore)
			stars++;
		if (score >= settings.secondStarScore)
			stars++;
		if (score >= settings.thirdStarScore)
			stars++;
		if (stars > PlayerPrefs.GetInt (settings.levelName, 0))
			PlayerPrefs.SetInt (settings.levelName, stars);
		int next = int.Parse (settings.levelName.Substring ("Level ".Length)) + 1;
		if (PlayerPrefs.GetInt ("levelReached", 1) < next)
			PlayerPrefs.SetInt ("levelReached", next);
	}
}
