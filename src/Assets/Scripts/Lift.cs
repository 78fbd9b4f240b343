/*
 * Drives a physics lift up and down between the heights of two marker objects once it is started.
 * It can also draw a black rope line from above the top marker down to the lift. Until SwitchOn or
 * StartLift is called, each physics step snaps the lift back to where it began. After that,
 * FixedUpdate picks a direction, pushes with force and clamps the vertical speed, and it keeps the
 * last speed for detecting a stall.
 */
using UnityEngine;

public class Lift : MonoBehaviour, ISwitch2 {
	public GameObject top;
	public GameObject bottom;

	private float top_y;
	private float bottom_y;
	private float x_position;

	private Rigidbody2D myRigidbody2D;
	protected float lastSpeed_y;
	
	private Vector2 originalPosition;

	private GameObject myLine;
	private LineRenderer lr;
	
	//in fixed part, only just send out the new speed for the lift
	private bool liftRunning;

	public float moveForce = 10000f;
	public float maxSpeedUp = 1f;
	public float maxSpeedDown = 2f;

	private bool movingUp = true;
	
	public bool EnableDrawLine = true;

	void Awake () {
		top_y = top.transform.position.y;
		bottom_y = bottom.transform.position.y;
		x_position = transform.position.x;
		myRigidbody2D = GetComponent<Rigidbody2D>();
        originalPosition = transform.position;
		
		if (EnableDrawLine) {
			myLine = new GameObject();
			myLine.transform.position = top.transform.position;
			myLine.AddComponent<LineRenderer>();
			lr = myLine.GetComponent<LineRenderer>();
			lr.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply")); 
			lr.SetColors(Color.black, Color.black);
			lr.SetWidth(0.05f, 0.05f);
			lr.SetPosition(0,new Vector3(top.transform.position.x,top.transform.position.y+3, top.transform.position.z));
			lr.SetPosition(1,transform.position);
		}
	}

	public void SwitchOn() {
		this.liftRunning = true;
		myRigidbody2D.gravityScale = 1;
		myRigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
	}

    public void StartLift() {
        liftRunning = true;
		myRigidbody2D.gravityScale = 1;
		myRigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

	void FixedUpdate () {        
		if (EnableDrawLine) {
			lr.SetPosition(1,new Vector3(transform.position.x+0.1f, transform.position.y+1.7f, transform.position.z));
		}
		// Before starting, the lift is pinned to its starting position every step, so gravity or
		// pushes cannot move it.
		if (!liftRunning) {
            transform.position = originalPosition;
			return;
		}	
		// Locks the lift to its starting x, so collisions cannot push it sideways.
		if (x_position != transform.position.x) {
			transform.position = new Vector2(x_position, transform.position.y);
		}
        if (movingUp) {
            if (transform.position.y > top_y) {
                movingUp = false;
            } else if (lastSpeed_y < 0.01 && myRigidbody2D.velocity.y <= lastSpeed_y) {
                movingUp = false;
            }
        } else { 
            if (transform.position.y < bottom_y) {
                movingUp = true;
            } else if (lastSpeed_y > -0.01 && myRigidbody2D.velocity.y >= lastSpeed_y) {
				movingUp = true;
			}
		}
         
        // Force is added only below the speed limit, and any overshoot is clamped. The clamp also
        // sets horizontal velocity to zero.
        if (movingUp) {
            if (myRigidbody2D.velocity.y < maxSpeedUp) {
                myRigidbody2D.AddForce(Vector2.up*moveForce);
            }
            if (myRigidbody2D.velocity.y > maxSpeedUp) {
				myRigidbody2D.velocity = new Vector2(0, maxSpeedUp);
			}
        } else {
			if (-myRigidbody2D.velocity.y < maxSpeedDown) {
				myRigidbody2D.AddForce(-Vector2.up*moveForce);
			}
			if (-myRigidbody2D.velocity.y > maxSpeedDown) {
				myRigidbody2D.velocity = new Vector2(0, -maxSpeedDown);
			}

		}	
		// Kept for the stall check on the next step.
		lastSpeed_y = myRigidbody2D.velocity.y;
	} 
}
