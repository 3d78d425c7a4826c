using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The state is static so kill() and restart() can run without an instance. Start must run before
/// kill() is used.
/// </summary>
public class rabbit_controller : MonoBehaviour {

	bool isGrounded;			//isGrounded is used to allow only one jump on each click or tap on the canvas
	public float gravity;		//Gravity for the rabbit.
	static Rigidbody2D rb;		//Rigidbody2D component for rabbit, since jump is performed using physics
	static Animator animator;	//Animator objetct of the rabbit for sprite animations
	static Animator homeAnimator;	//Home Animator for animating the opening and closing of the home door.
	public static bool isDead;	//isDead is to check if the rabbit is dead
	public static bool win;		//win is to check if the rabbit is closest to home yet.
	static AudioSource scrmAud, winAud, failAud;	//Audio objetcs for screaming of the rabbit, winning and game over respectively.
	/// <summary>
	/// Input is latched in Update because GetKeyDown and GetMouseButtonDown are true for a single
	/// frame only, and FixedUpdate may not run in that frame.
	/// </summary>
	bool buttonPressed;			//This is the variable to make sure the rabbit jumps even in the smallest tap 
	Camera main;				//Reference variable for the main camera object of the canvas

	float jumpPower;			//variable to assign the jump power on each level.
	bool isCollided;

	void Start () {
		homeAnimator = GameObject.Find ("home").GetComponent<Animator> ();

		jumpPower = LevelSettings.rabitJumpPower;
		//setting main as the main camera.
		main = Camera.main;

		//Initially would be false.
		isDead = false; 
		// Statics survive scene reloads, so they are reset on every Start.
		win = false; 

		isGrounded = false;		//isGrounded is initially set to false.
		buttonPressed = false;	//buttonPressed is initially set to false.

		//Setting up rigidbody and animator objetcs
		rb = GetComponent<Rigidbody2D> ();
		animator = GetComponent<Animator> ();

		//Setting up sound variables.
		scrmAud = GameObject.Find ("rabbitScreaming").GetComponent<AudioSource> ();	//Audio object of the rabbit screaming when killed.
		winAud = GameObject.Find ("win_sound").GetComponent<AudioSource> ();		//Audio object of the win sound.
		failAud = GameObject.Find ("gameover_sound").GetComponent<AudioSource> ();	//Audio object of the game over sound.
	}

	//Update the button press for TouchScreen or Spacebar.
	void Update () {
		if ((Input.GetKeyDown (KeyCode.Space) || Input.GetMouseButtonDown(0)) && LevelSettings.gameStarted) {
			buttonPressed = true;	//Button Pressed.
		}
	}

	/// <summary>
	/// Rabbit Movement and Jump is implemented in this class using FixedUpdate().
	/// </summary>
	void FixedUpdate () {
		if (win || isDead) {		//Checking if the rabbit is dead or rabbit has won.
			return;
		}
		// A tap made while in the air is dropped, not queued, because buttonPressed is cleared
		// below in every case. Update latches none while paused.
		if (buttonPressed && isGrounded && LevelSettings.gameStarted) {		//If a button is pressed
																			//and the rabbit is on ground
																			//and the game has started.
			rb.AddForce(new Vector2(0, jumpPower));		//adding force to rigidody to jump the object.
			isGrounded = false;							//Setting isGrounded to false so the rabbit does not fly.
		}
		buttonPressed = false;							//Setting buttonPressed to false.

		Vector3 tempPos = transform.position;
		float tempX = tempPos.x;
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. Example: speed 3 with a 0.02
		// step moves the rabbit 0.06 units.
		tempX += LevelSettings.rabitSpeed * Time.deltaTime;				//Setting the rabbit speed using the LevelSettings.rabbitSpeed and Time.deltaTime.
		// Lerp clamps t to 0..1. Once Time.time reaches 1 the full step is applied; before that
		// the step is scaled down by Time.time.
		transform.position = new Vector3 (Mathf.Lerp (tempPos.x, tempX, Time.time), tempPos.y, tempPos.z);		//Assigning tempPos using Mathf.Lerp.

		// The camera only follows forward and never moves back.
		if (main.transform.position.x < transform.position.x) {	//Keeping the rabbit within camera range and make sure the rabbit keeps moving.
			Vector3 temp = main.transform.position;
			temp.x = transform.position.x;
			main.transform.position = temp;
		}

		checkForGameOver ();	//Check for game over.
	}

	//Checking if the rabbit is on ground. This function us beneficial to avoid rabbit to fly in air and prevent the rabbit
	//to jump again while moving onto ground.
	void OnCollisionEnter2D(Collision2D collision) {
		
		// Any contact with an upward velocity of 1 or less counts as ground, whatever the collider
		// is.
		if (rb.velocity.y <= 1f) {	
			isGrounded = true;		//isGrounded is set to true when velocity of the rigidbody is less than or equal to 1
		}
		animator.SetBool ("jump", false);	//Animator jump stop.

		if (collision.collider.tag == "win") {	//If rabbit has collided win gameObject, then win the game.
			win = true;					//Setting win to true condition.
			homeAnimator.SetBool ("close", true);
			homeAnimator.SetBool ("open", false);
			if (!winAud.isPlaying) {				//Checking if the sound is playing
				winAud.Play ();						//Playing the win sound.
			}
		}else if (collision.collider.tag == "pot") {	//If the rabbit has collided Pot then reduce a point from score.
			// Each pot contact costs one point. scoreChanged flags the change for
			// score_controller.
			score_controller.score--;
			score_controller.scoreChanged = true;
		}
	}

	void OnCollisionExit(Collision collisionInfo){
		isCollided = true;
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "win") {
			homeAnimator.SetBool ("open", true);
		}
	}
	/// <summary>
	/// The isDead guard keeps repeat calls from re-counting tries or replaying sounds, but every
	/// call still freezes time after the wait.
	/// </summary>
	public static IEnumerator kill() {
		if (!isDead) {
			animator.SetBool ("dead", true);		//Animating the rabbit to dead state.
			if (!scrmAud.isPlaying) {				//Checking if the rabbit is not screaming.
				scrmAud.Play ();					//If the rabit is not screaming then Play screaming audio.
			}
			score_controller.tries ++;
			GameObject gameOver = Instantiate (Resources.Load<GameObject> ("Sprite/menu/gameOver"));

			//Setting screaming rabbit in camera view and front to all objects.
			gameOver.transform.position = new Vector3 (Camera.main.transform.position.x, 
				gameOver.transform.position.y, -0.3f);

			//Calling Ads periodically.
			if (score_controller.tries % 9 == 0) {
				print ("Showing Ads");
				googleAdMob.instance.RequestInterstitial ();	//Calling AdMob interstitial closable Ad.
			}
			if (!failAud.isPlaying) {				//Checking if the gameOver audio is not playing.
				failAud.Play ();					//If the audio is not playing then play the audio.
			}
			// isDead is set last. checkForGameOver only starts kill() while isDead is false.
			isDead = true;							// Setting isDead to true so that the score is frozen.
		}
		// The death animation and sounds get 0.3 s of scaled time before the freeze.
		yield return new WaitForSeconds (0.3f);		//Wait for 0.3 seconds.
		Time.timeScale = 0;							//Freeze the game.
		LevelSettings.gameStarted = false;			//SetLevelSettings.gameStarted to false
	}

	//Checking if the game is over.
	void checkForGameOver() {
		
		// Falling below y = -1 is the only death condition checked here.
		if (transform.position.y < -1 && !isDead) {	//If the rabbit is below -1 positions then 
			StartCoroutine (kill ());				//call kill function as a coroutine
		}
	}

	//if rabbit is dead then restart the level i.e reload the same scene.
	public static void restart() {
		// The statics are reset before loading because they survive LoadScene. The reloaded
		// scene's Start methods then run again.
		score_controller.scoreChanged = false;		//Setting scoreChanged to false to make sure the score_controller executes.
		food_spawner.totalScore = 0;				//Setting totalScore to 0
		score_controller.score = 0;				//Setting current score to 0
		isDead = false;								//Setting isDead to false so that the game is in play mode.
		win = false;								//Setting win to false so that we can win the game again.

		LevelSettings.gameStarted = false;			//Setting  gameStarted to false
		int sceneToLoad = SceneManager.GetActiveScene().buildIndex;		//This statement is to reload the same scene

		LevelSettings.gameStarted = true;			//Setting gameStarted to true
		// timeScale persists across scene loads, and kill and pause leave it at 0, so it must be
		// restored here.
		Time.timeScale = 1;							//Setting Time.timeScale to 1 to play the game
		SceneManager.LoadScene (sceneToLoad);		//This statement is to reload the same scene.
	}
}
