/*
 * Keeps a MovingEnemy at its starting height: each physics step snaps it back to the height from
 * Awake and clears vertical velocity before the base movement runs. Touching another enemy turns
 * it around.
 */
using UnityEngine;

public class FlyingEnemy : MovingEnemy {
	private float y_position;
	private FlyingElephant elephantControl;

	// Use this for initialization
	private void Awake() {
		base.Awake();
		y_position = transform.position.y;
		RETURN_SPEED = 0.9f;
		moveForce = 350f;
		// Raises maxSpeed to at least RETURN_SPEED, so 0.5 becomes 0.9.
		if (maxSpeed < RETURN_SPEED) {
			maxSpeed = RETURN_SPEED;
		}
	}

	private void FixedUpdate() {
		if (transform.position.y != y_position) {
			transform.position = new Vector3(transform.position.x, y_position, transform.position.z);
			myRigidbody2D.velocity = new Vector2(myRigidbody2D.velocity.x, 0);
		}
		base.FixedUpdate();
	}

	protected void OnTriggerEnter2D(Collider2D collider) {
		base.OnTriggerEnter2D(collider);
		if (collider.gameObject.CompareTag("Enemy")) {
			Flip();
		}
	}
}
