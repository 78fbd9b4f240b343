/*
 * Destroys any object tagged Enemy that enters this object's trigger.
 */
using UnityEngine;

public class RollingSawDestroyer : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Enemy")) {
			Destroy(collider.gameObject);
		}
	}
}
