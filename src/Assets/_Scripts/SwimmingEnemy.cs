/*
 * A MovingEnemy that moves vertically: its x is pinned to the position from Awake. The right and
 * left marker objects, when present, set the upper and lower turning heights and are then hidden.
 * Each physics step picks up or down from facingRight and reverses past a turning height, or when
 * the vertical speed stops growing in the current direction. It then pushes with moveForce, caps
 * the speed at maxSpeed and flips to match the direction.
 */
using UnityEngine;

public class SwimmingEnemy : MovingEnemy {
	private float x_position;
	private float up_y;
	private float down_y;
	protected float v = 1f;
	protected const float V = 1f;
	protected float lastSpeed_y;

	// Use this for initialization
	private void Awake() {
		base.Awake();
		x_position = transform.position.x;
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		myRigidbody2D = GetComponent<Rigidbody2D>();

		if (rightObj != null) {
			up_y = rightObj.transform.position.y;
			rightObj.SetActive(false);
		} else {
			up_y = transform.position.y;
		}
		if (leftObj != null) {
			down_y = leftObj.transform.position.y;
			leftObj.SetActive(false);
		} else {
			down_y = transform.position.y;
		}

		if (rightObj == null && leftObj == null) {
			// Without markers both turning heights equal the start height, so only the stall
			// checks turn the enemy around.
			returnOnlyAtWalls = true;
		}

	}

	private void FixedUpdate() {
		if (transform.position.x != x_position) {
			transform.position = new Vector3(x_position, transform.position.y, transform.position.z);
			myRigidbody2D.velocity = new Vector2(0, myRigidbody2D.velocity.y);
		}
		// A maxSpeed of zero leaves the enemy still, apart from the x pin above.
		if(maxSpeed == 0f) {
			return;
		}
		if (facingRight) {
			v = V;
			if (transform.position.y > up_y && !returnOnlyAtWalls) {
				v = -V;
			} else if (lastSpeed_y <= 0f && myRigidbody2D.velocity.y <= lastSpeed_y) {
				v = -V;
			}
		} else {
			v = -V;
			if (transform.position.y < down_y && !returnOnlyAtWalls) {
				v = V;
			} else if (lastSpeed_y >= 0 && myRigidbody2D.velocity.y >= lastSpeed_y) {
				v = V;
			}
		}
		// v times velocity is the speed in the chosen direction, so v -1 and velocity -0.5 gives
		// 0.5; force is added only while that is below maxSpeed.
		if (v * myRigidbody2D.velocity.y < maxSpeed) {
			myRigidbody2D.AddForce(Vector2.up * v * moveForce);
		}
		if (Mathf.Abs(myRigidbody2D.velocity.y) > maxSpeed) {
			myRigidbody2D.velocity = new Vector2(myRigidbody2D.velocity.x, Mathf.Sign(myRigidbody2D.velocity.y) * maxSpeed);
		}

		if (v > 0 && !facingRight)
			Flip();
		else if (v < 0 && facingRight)
			Flip();

		lastSpeed_y = myRigidbody2D.velocity.y;

	}

	private void OnTriggerEnter2D(Collider2D collider) {
		base.OnTriggerEnter2D(collider);
	}
}
