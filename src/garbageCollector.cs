using UnityEngine;

/// <summary>
/// Destroys walls and anything else entering this trigger. The cat and the Player are left
/// untouched.
/// </summary>
public class garbageCollector : MonoBehaviour {

	//This method removes the spawned objects when the object goes out of camera range.
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "wall") {
			//Destroy the wall game object.
			Destroy(collider.gameObject);
		} else if (collider.name == "cat" || collider.tag == "Player") {
		} else {
			//Collect the collider.
			System.GC.Collect();
			//Destroy the collider game object.
			Destroy(collider.gameObject);
		}
	}

}
