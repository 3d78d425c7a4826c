using UnityEngine;

/// <summary>
/// Start writes the shared statics, so every scene load resets speeds, jump powers and gameStarted
/// to these values.
/// </summary>
public class LevelSettings : MonoBehaviour {

	public string levelName;	//The name to be displayed on canvas during pause and gameover.
	public int firstStarScore;	//The amount of score to achieve one star.
	public int secondStarScore;	//The amount of score to achieve 2 stars.
	public int thirdStarScore;	//The amount of score to achieve 3 stars.

	/// <summary>
	/// These statics are shared by all scripts and scenes. They hold whatever the last loaded
	/// level's Start set.
	/// </summary>
	public static float rabitSpeed, rabitJumpPower, catSpeed, catJumpPower, catSmallJumpPower;

	public static bool gameStarted;

	public string nextLevelName;

	// Use this for initialization
	void Start () {
		gameStarted = true;
		rabitSpeed = 3.0f;			//Setting rabbit speed to 3f
		rabitJumpPower = 320;		//Setting jump power to 320 to make the rabbit fly
		catSpeed = rabitSpeed;		//Setting cat speed equal to the rabbit speed to make equal speed for the entire game.
		catJumpPower = 300;			//Setting big Jump power of the cat to make it jump over obstacles.
		catSmallJumpPower = 50;		//Setting Small Jump power of the cat to slightly fly.
	}
}
