/*
 * An asteroid that starts with a random spin and drift, catches the player's UFO on contact, and
 * is destroyed once it falls more than D units behind that UFO. Each laser hit multiplies its
 * scale factor by 0.8 and splits it into two pieces pushed apart vertically, until the factor
 * drops below MIN_SCALE.
 */
using UnityEngine;

public class Astroid : MonoBehaviour {
	public GameObject recoveryPoint;
	Ufo tigerUfo;
	private const float D = 20f;
	float actualScale = 1f;
	float MIN_SCALE = 0.5f;

	protected void Awake() {
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(1f,2f));
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-2f, 2f), Random.Range(-2f, 2f)));
		GameObject ufoControl = GameObject.Find("TigerUfo");
		tigerUfo = ufoControl.GetComponent<Ufo>();
	}

	void Update () {
		if(transform.position.x < tigerUfo.transform.position.x - D) {
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("PlayerScript") || collider.gameObject.CompareTag("Player")) {
			if(tigerUfo != null) {
				tigerUfo.Catched(recoveryPoint.transform.position);
			}
		} else if (collider.gameObject.CompareTag("LaserTiger") || collider.gameObject.CompareTag("LaserEnemy")) {
			actualScale *= 0.8f;
			Destroy(collider.gameObject);
			// The factor goes 0.8, 0.64, 0.512, then 0.4096, so the fourth hit destroys a piece.
			// localScale is multiplied by the new factor each time, so after two hits the size is
			// 0.8 × 0.64 = 0.512.
			if (actualScale < MIN_SCALE) {
				Destroy(gameObject);
			} else {
				// Instantiate runs Awake on the clone, which gives it its own random spin and
				// drift.
				GameObject newAstroid = Instantiate(gameObject, new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z), Quaternion.identity);
				newAstroid.transform.localScale = new Vector3(transform.localScale.x * actualScale, transform.localScale.y * actualScale, 1);
				transform.localScale = new Vector3(transform.localScale.x * actualScale, transform.localScale.y * actualScale, 1);
				GetComponent<Rigidbody2D>().AddForce(new Vector2(-10f, -50f));
				newAstroid.GetComponent<Rigidbody2D>().AddForce(new Vector2(-10f, 50f));
				// The clone carries the same factor, so hits on it continue the same count toward
				// destruction.
				newAstroid.GetComponent<Astroid>().actualScale = actualScale;
			}
		}
	}
}
