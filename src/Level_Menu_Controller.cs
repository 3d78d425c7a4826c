using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Menu_Controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		manageLevelMenu ();	//Calling manageLevelMenu() method
	}

	public void mainMenu() {
		SceneManager.UnloadSceneAsync ("Levels Menu");		//Unload the outgoing scene
		SceneManager.LoadScene ("Main Menu");
	}

	public void buttonClick(Button btn) {
		SceneManager.UnloadSceneAsync ("Levels Menu");					//Unload the outgoing scene
		// The button's GameObject name is used as the scene name, so each level button must be
		// named after its scene.
		SceneManager.LoadScene (btn.name);
	}

	public void manageLevelMenu() {
		// The default of 1 means only the first level is unlocked on a fresh install.
		int levelReached = PlayerPrefs.GetInt ("levelReached", 1);
		GameObject holder = GameObject.Find ("levelButtons");	//Find level menu game object
		// Child order maps to the level number (i + 1), so buttons must be ordered Level 1, Level
		// 2 and so on in the hierarchy.
		Button [ ] btns = holder.GetComponentsInChildren<Button> (); //Find all child buttons
		for (int i = 0; i < btns.Length; i++) {
			if (i + 1 <= levelReached) {			//If the the level is released in the menu
				// Stars are stored under the key "Level N". A level that was never played reads 0
				// and shows no filled star.
				int starsReached = PlayerPrefs.GetInt ("Level " + (i + 1), 0);	//Get the star
				if (starsReached >= 1) {			//If the stars is greater than or equal to 1
					Sprite star = Resources.Load<Sprite> ("Sprite/menu/win/starfilled");	//Load sprite from resources
					btns [i].transform.Find ("Star1").gameObject.GetComponent<Image> ().sprite = star;		//Set image of star on canvas level menu for the earned star
					if (starsReached >= 2) {			//If the star reached is greater than or equal to 2
						btns [i].transform.Find ("Star2").gameObject.GetComponent<Image> ().sprite = star;		//Set image of star on canvas level menu for the earned star
						if (starsReached == 3)		//If the star reached is 3										
							btns [i].transform.Find ("Star3").gameObject.GetComponent<Image> ().sprite = star;	//Set image of star on canvas level menu for the earned star
					}
				}
			} else {//Else if the level is not released yet
				Sprite sprite = Resources.Load<Sprite> ("Sprite/menu/level menu/Lock");		//Load sprite from resources
				btns [i].image.sprite = sprite;						//Set image of locked level on canvas
				// Only the Button component is disabled, so the lock image stays visible but
				// clicks are ignored.
				btns [i].enabled = false;						//Disable button
			}
		}
			
	}

}
