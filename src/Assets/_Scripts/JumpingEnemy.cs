/*
 * Hops along a patrol using a three-state machine in FixedUpdate. SIT holds the body still for
 * SIT_TIME seconds, then applies a diagonal force and swaps the sitting sprite for the jumping
 * one. JUMP waits for downward velocity before switching to FALL. FALL waits for a ground linecast
 * hit, then sits again and turns around once it is past right_x or left_x. The jumping sprite is
 * tilted every step to follow the flight direction.
 */
using UnityEngine;

public class JumpingEnemy : MovingEnemy {
	public GameObject sit;
	public GameObject jump;
	public GameObject monsterGroundCheck;
	public LayerMask groundCheckLayerMask;
	public float JUMP_FORCE_UP = 2000.0f;
	public float JUMP_FORCE_FORWARD = 2000.0f;
	enum STATE {SIT, JUMP, FALL}
	STATE state;
	private const float MAX_FALLING_ANGLE = -35.0f;
	private const float MAX_JUMPING_ANGLE = 35.0f;
	private float vx;
	private float rotAngle;
	private const float SIT_TIME = 0.5f;
	private float waitTime;

	// Use this for initialization
	void Awake() {
		base.Awake();
		jump.SetActive(false);
	}

	protected void FixedUpdate() {
		if(facingRight) {
			vx = myRigidbody2D.velocity.x;
		} else {
			vx = -myRigidbody2D.velocity.x;
		}
		// vx is the speed in the facing direction, so the angle is measured as if facing right;
		// velocity (-3, 3) facing left gives vx 3 and 45 degrees, which is clamped to 35 and then
		// negated to -35.
		rotAngle = Mathf.Atan2(myRigidbody2D.velocity.y, vx) * Mathf.Rad2Deg;
		if (rotAngle > MAX_JUMPING_ANGLE) {
			rotAngle = MAX_JUMPING_ANGLE;
		} else if (rotAngle < MAX_FALLING_ANGLE) {
			rotAngle = MAX_FALLING_ANGLE;
		}
		if(!facingRight) {
			rotAngle = -rotAngle;
		}
		jump.transform.rotation = Quaternion.AngleAxis(rotAngle, Vector3.forward);

		if (state == STATE.SIT) {
				myRigidbody2D.velocity = new Vector2(0, 0);
				// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this counts
				// physics time.
				waitTime += Time.deltaTime;
				if (waitTime > SIT_TIME) {
					if(facingRight) {
					    myRigidbody2D.AddForce(new Vector2(JUMP_FORCE_FORWARD, JUMP_FORCE_UP));
                    } else {
                        myRigidbody2D.AddForce(new Vector2(-JUMP_FORCE_FORWARD, JUMP_FORCE_UP));
                    }
					state = STATE.JUMP;
					jump.SetActive(true);
					sit.SetActive(false);
				}
		} else if (state == STATE.JUMP) {
			// The small negative threshold keeps the apex, where vertical speed is near zero, from
			// counting as a fall.
			if (myRigidbody2D.velocity.y < -0.1f) {
				waitTime = 0f;
				state = STATE.FALL;
			}
		} else if (state == STATE.FALL) {
			bool landed = Physics2D.Linecast(transform.position, monsterGroundCheck.transform.position, groundCheckLayerMask);
			// Also requiring non-negative vertical speed means the body has stopped on the ground
			// rather than just passing the check line.
			if (landed && myRigidbody2D.velocity.y >= 0) {
				state = STATE.SIT;
				waitTime = 0f;
				jump.SetActive(false);
				sit.SetActive(true);
				if (facingRight) {
					if (transform.position.x > right_x) {
						Flip();
					}
				} else {
					if (transform.position.x < left_x) {
						Flip();
					}
				}
			}
		}
		lastSpeed_x = myRigidbody2D.velocity.x;
	}
}
