using UnityEngine;

public class playPause : MonoBehaviour {

	private int interval = 4;	//Making Update() to execute once in four frame renders

	// Use this for initialization
	void Start () {
	}

	public void btnplayPause() {
		if (rabbit_controller.isDead || rabbit_controller.win) {	//If dead or winning then restart the game
			rabbit_controller.restart ();
		} else if (Time.timeScale == 0 && !rabbit_controller.isDead && !rabbit_controller.win && !LevelSettings.gameStarted) {	//Resuming
			LevelSettings.gameStarted = true;	//Setting gameStarted to true
			Time.timeScale = 1;					//Time.timeScale = 1 to resume the game
		} else if(LevelSettings.gameStarted ){
			LevelSettings.gameStarted = false;	//Setting gameStarted to false for Play/Pause button
		}
	}
	// Update is called once per frame
	void Update () {
		// Time.frameCount still advances at timeScale 0, so the pause state keeps being applied
		// while frozen. A change can lag by up to three frames.
		if (Time.frameCount % interval == 0) {
			// A win also shows the Play image and freezes time.
			if (!LevelSettings.gameStarted || rabbit_controller.win) {	//If game not started or the game has won
				transform.Find ("PlayImage").gameObject.SetActive (true);	//Showing Play button
				transform.Find ("PauseImage").gameObject.SetActive (false);	//Hiding Pause button
				Time.timeScale = 0;				//Freezing the game at 0 timeScale
			} else {							//If the game has started or resumed then
				transform.Find ("PauseImage").gameObject.SetActive (true);	//Showing Pause button
				transform.Find ("PlayImage").gameObject.SetActive (false);	//Hiding Play button
				Time.timeScale = 1;				//Resume the game
			}
		}
	}
}
