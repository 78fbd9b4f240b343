// Base of the walking enemies: walks to and fro between its turning points, turns at a wall, kicks or catches as FixedEnemy.
using UnityEngine;

public class MovingEnemy : FixedEnemy {
	protected Rigidbody2D myRigidbody2D;
	public GameObject rightObj;
	public GameObject leftObj;
	protected float right_x;
	protected float left_x;
	protected bool returnOnlyAtWalls = false;
	public bool facingRight = true;
	public float moveForce = 365f;
	public float maxSpeed = 1f;
	protected float RETURN_SPEED = 0.1f;
	protected float lastSpeed_x;

	/// <summary>
	/// The turning x values come from the marker objects, which are then hidden. A missing marker
	/// means turning at the enemy's own start x. With neither marker, the enemy turns only at
	/// walls.
	/// </summary>
	protected void Awake() {
		myRigidbody2D = GetComponent<Rigidbody2D>();
		if (rightObj != null) {
			right_x = rightObj.transform.position.x;
			rightObj.SetActive(false);
		} else {
			right_x = transform.position.x;
		}
		if (leftObj != null) {
			left_x = leftObj.transform.position.x;
			leftObj.SetActive(false);
		} else {
			left_x = transform.position.x;
		}
		if (rightObj == null && leftObj == null) {
			returnOnlyAtWalls = true;
		}
	}

	protected void FixedUpdate() {
		// A maxSpeed of 0 keeps the enemy still.
		if (maxSpeed == 0f) {
			return;
		}
		float h = facingRight ? 1f : -1f;
		if (facingRight && transform.position.x > right_x && !returnOnlyAtWalls) {
			h = -1f;
		} else if (!facingRight && transform.position.x < left_x && !returnOnlyAtWalls) {
			h = 1f;
		} else if (h * lastSpeed_x >= RETURN_SPEED && h * myRigidbody2D.velocity.x < RETURN_SPEED) {
			h = -h; // stopped by a wall while pushing
		}
		if (h * myRigidbody2D.velocity.x < maxSpeed) {
			myRigidbody2D.AddForce(Vector2.right * h * moveForce);
		}
		if (Mathf.Abs(myRigidbody2D.velocity.x) > maxSpeed) {
			myRigidbody2D.velocity = new Vector2(Mathf.Sign(myRigidbody2D.velocity.x) * maxSpeed, myRigidbody2D.velocity.y);
		}

		if (h > 0 && !facingRight)
			Flip();
		else if (h < 0 && facingRight)
			Flip();

		// The wall check reads this value on the next step.
		lastSpeed_x = myRigidbody2D.velocity.x;
	}

	protected void Flip() {
		facingRight = !facingRight;
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
}
