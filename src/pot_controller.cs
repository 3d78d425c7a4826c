using UnityEngine;

public class pot_controller : MonoBehaviour {

	private int interval = 3;

	/// <summary>
	/// Removes pots that fell below y = -2. The check runs only on every third rendered frame.
	/// </summary>
	void FixedUpdate () {
		if (Time.frameCount % interval == 0) {
			if (transform.position.y < -2) {	//If the object has fallen below -2
				destroyObject ();				//We are destroying the object
			}
		}
	}

	//Destroying the pot.
	void destroyObject() {
		Destroy (gameObject);
	}
}
