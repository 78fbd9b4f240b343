/*
 * Flies a player character with 2D physics. Each physics step merges joystick or keyboard axes
 * with on-screen button flags into forces, then clamps velocity: vertical speed stays within
 * ±maxSpeedY, and horizontal speed stays between minSpeedX and maxSpeedX. Being caught or kicked
 * turns input off through buttonsEnabled, spins the body and plays a sound. A chain of timed
 * Invoke calls then restores control; being caught runs Catched2, then Kicked3, then StartRecovery
 * at the stored point. Throwing a cheese bomb briefly swaps the tiger sprites.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlyingElephant : PlayerControlBase
{
	private Rigidbody2D myRigidbody2D;
	public float moveForceY = 35f;
	public float maxSpeedY = 20f;
	public float moveForceX = 35f;
	public float maxSpeedX = 20f;
	public float minSpeedX = 5f;
	public float kickForce = 200f;
	protected const float H = 1f;
	protected const float V = 1f;
	protected float h = 1f;
	protected float v = 1f;
	/// <summary>
	/// These flags are set by the button handlers below. They are cleared when the pointer is
	/// released, the joystick is centred or input is disabled.
	/// </summary>
	private bool buttonRight;

	private bool buttonLeft;

	private bool buttonUp;

	private bool buttonDown;

	/// <summary>
	/// Stored by Catched and used by StartRecovery as the respawn position.
	/// </summary>
	private Vector3 recoveryPoint;

	private Animator anim;

	private GameObject boomObj;
	public AudioClip bong;
	public GameObject cheeseBombExp;

	private GameObject tigerObj;
	private GameObject tigerThrowCheeseObj;

	/// <summary>
	/// GameObject.Find only finds active objects, so boom and TigerThrowCheese must be active when
	/// the scene loads; they are hidden here.
	/// </summary>
	private void Awake()
	{
		myRigidbody2D = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		boomObj = GameObject.Find("boom");
		boomObj.SetActive(false);
		tigerObj = GameObject.Find("Tiger");
		tigerThrowCheeseObj = GameObject.Find("TigerThrowCheese");
		tigerThrowCheeseObj.SetActive(false);

		audioSource = GetComponent<AudioSource>();
		audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
	}

	protected void FixedUpdate()
	{
		if (buttonsEnabled)
		{
			float moveY = 0f;
			float moveX = 0f;
			if (joystick != null)
			{
				moveX = joystick.GetH();
				moveY = joystick.GetV();
				if (moveY == 0f && moveX == 0f)
				{
					buttonRight = false;
					buttonLeft = false;
					buttonUp = false;
					buttonDown = false;
				}
			}
			else if (JoystickMode.isOnPC)
			{
				moveX = Input.GetAxis("Horizontal");
				moveY = Input.GetAxis("Vertical");
			}

			// Button flags hold only while the pointer is pressed; releasing it clears all four.
			if (!Input.GetMouseButton(0))
			{
				buttonRight = false;
				buttonLeft = false;
				buttonUp = false;
				buttonDown = false;
			}

			// A held button overrides the analog value with full strength in its direction.
			if (buttonRight)
			{
				moveX = 1f;
			} else if (buttonLeft)
			{
				moveX = -1f;
			}

			if (buttonUp)
			{
				moveY = 1f;
			} else if (buttonDown)
			{
				moveY = -1f;
			}

			// The product is positive when pushing along the current motion, so force stops once
			// it reaches maxSpeedY. For example, moveY 1 at vy 25 gives 25, so no force is added;
			// moveY -1 at vy 25 gives -25, so the opposing push is applied.
			if (moveY * myRigidbody2D.velocity.y < maxSpeedY)
			{
				myRigidbody2D.AddForce(Vector2.up * moveY * moveForceY);
			}

			if (moveX > 0f && myRigidbody2D.velocity.x < maxSpeedX)
			{
				myRigidbody2D.AddForce(Vector2.right * moveX * moveForceX);
			}

			// Leftward force only slows the body. The clamp below keeps vx at or above minSpeedX,
			// so while input is enabled the body never reverses.
			if (moveX < 0f && myRigidbody2D.velocity.x > minSpeedX)
			{
				myRigidbody2D.AddForce(Vector2.right * moveX * moveForceX);
			}

			if (Mathf.Abs(myRigidbody2D.velocity.y) > maxSpeedY)
			{
				myRigidbody2D.velocity = new Vector2(myRigidbody2D.velocity.x, Mathf.Sign(myRigidbody2D.velocity.y) * maxSpeedY);
			}

			if (myRigidbody2D.velocity.x > maxSpeedX)
			{
				myRigidbody2D.velocity = new Vector2(maxSpeedX, myRigidbody2D.velocity.y);
			}

			if (myRigidbody2D.velocity.x < minSpeedX)
			{
				myRigidbody2D.velocity = new Vector2(minSpeedX, myRigidbody2D.velocity.y);
			}
		} else
		{
			buttonRight = false;
			buttonLeft = false;
			buttonUp = false;
			buttonDown = false;
		}
	}

	/// <summary>
	/// Last step of the caught sequence. It resets scale, rotation and gravity, moves the body to
	/// recoveryPoint and re-enables input.
	/// </summary>
	protected void StartRecovery()
	{
		buttonsEnabled = true;
		boomObj.SetActive(false);

		transform.localScale = new Vector3(1.4f, 1.4f, 1f);
		transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
		transform.position = recoveryPoint;
		myRigidbody2D.velocity = new Vector2(0f, 0f);
		myRigidbody2D.freezeRotation = true;
		myRigidbody2D.rotation = 0f;
		myRigidbody2D.gravityScale = 0f;
		anim.SetBool("Failed", false);
	}

	/// <summary>
	/// Invoked 0.7 s after Catched: shrinks the body and shows the explosion, then schedules
	/// Kicked3.
	/// </summary>
	protected void Catched2()
	{
		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		boomObj.SetActive(true);

		Invoke("Kicked3", 0.5f);
	}

	/// <summary>
	/// Returns true only for the call that actually turned input off.
	/// </summary>
	public bool DisableButtons()
	{
		if (buttonsEnabled)
		{
			buttonsEnabled = false;
			return true;
		}

		return false;
	}

	public override void Catched(Vector3 recoveryPoint)
	{
		// While input is already off, a second hit neither restarts the sequence nor calls
		// DecrementLife again.
		if (!buttonsEnabled)
		{
			return;
		}

		buttonsEnabled = false;
		this.recoveryPoint = recoveryPoint;
		myRigidbody2D.velocity = new Vector2(0f, 0f);
		myRigidbody2D.freezeRotation = false;
		// Released rotation, torque and half gravity make the body tumble and sink until Kicked3
		// removes gravity.
		myRigidbody2D.AddTorque(700f);
		myRigidbody2D.gravityScale = 0.5f;
		anim.SetBool("Failed", true);
		if (statusPanelScript != null)
		{
			// The result of DecrementLife picks the clip: true plays failed, false plays gameOver.
			if (statusPanelScript.DecrementLife())
			{
				audioSource.clip = failed;
				audioSource.Play();
			} else
			{
				audioSource.clip = gameOver;
				audioSource.Play();
			}
		}
		// Resets the joystick so input held during the hit does not carry over.
		if (joystick != null)
		{
			joystick.Reset();
		}
		Invoke("Catched2", 0.7f);
		Debug.Log("Catched");
	}

	/// <summary>
	/// Stops the fall, then waits 1.5 s before StartRecovery.
	/// </summary>
	void Kicked3()
	{
		myRigidbody2D.gravityScale = 0f;
		Invoke("StartRecovery", 1.5f);
	}

	/// <summary>
	/// Invoked 1 s after Kicked. It rights the body where it is and restores control, without
	/// moving to a recovery point.
	/// </summary>
	protected void Kicked2()
	{
		buttonsEnabled = true;
		boomObj.SetActive(false);

		myRigidbody2D.velocity = new Vector2(0f, 0f);
		myRigidbody2D.freezeRotation = true;
		myRigidbody2D.rotation = 0f;
		myRigidbody2D.gravityScale = 0f;
		anim.SetBool("Failed", false);
	}

	public override void Kicked(Vector3 clowdPosition)
	{
		if (!buttonsEnabled)
		{
			return;
		}
		buttonsEnabled = false;
		myRigidbody2D.velocity = new Vector2(0f, 0f);

		// Pushes back and vertically away from the cloud. With the default kickForce, a cloud
		// above gives (-200, -400).
		if (clowdPosition.y > transform.position.y)
		{
			myRigidbody2D.AddForce(new Vector2(-kickForce, -2f * kickForce));
		} else
		{
			myRigidbody2D.AddForce(new Vector2(-kickForce, 2f * kickForce));
		}
		myRigidbody2D.freezeRotation = false;
		myRigidbody2D.AddTorque(500f);
		anim.SetBool("Failed", true);
		audioSource.clip = bong;
		audioSource.Play();
		Invoke("Kicked2", 1f);
		Debug.Log("Kicked");
	}

	public override void GetEaten(Vector3 recoveryPoint)
	{
	}

	public void ThrowCheeseBombDone()
	{
		tigerObj.SetActive(true);
		tigerThrowCheeseObj.SetActive(false);
	}

	public void ThrowCheeseBomb()
	{
		tigerObj.SetActive(false);
		tigerThrowCheeseObj.SetActive(true);

		Invoke("ThrowCheeseBombDone", 0.25f);

		// The bomb spawns 1.2 right of and 1.5 above the player at z -3.1, while the throwing
		// sprite shows for 0.25 s.
		Vector3 v = new Vector3(transform.position.x + 1.2f, transform.position.y + 1.5f, -3.1f);

		GameObject go = Instantiate(cheeseBombExp, v, Quaternion.identity);
		Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
		rb.AddForce(new Vector2(45f, 30f));
	}

	/// <summary>
	/// Each of these handlers sets one exclusive direction set. The x-prefixed handlers below
	/// toggle single flags, so combined presses are possible.
	/// </summary>
	public void ButtonLeft()
	{
		buttonLeft = true;
		buttonRight = false;
		buttonUp = false;
		buttonDown = false;
	}

	public void ButtonLeftUp()
	{
		buttonLeft = true;
		buttonRight = false;
		buttonUp = true;
		buttonDown = false;
	}

	public void ButtonRight()
	{
		buttonRight = true;
		buttonLeft = false;
		buttonUp = false;
		buttonDown = false;
	}

	public void ButtonRightUp()
	{
		buttonRight = true;
		buttonLeft = false;
		buttonUp = true;
		buttonDown = false;
	}

	public void ButtonRightDown()
	{
		buttonRight = true;
		buttonLeft = false;
		buttonUp = false;
		buttonDown = true;
	}

	public void ButtonLeftDown()
	{
		buttonRight = false;
		buttonLeft = true;
		buttonUp = false;
		buttonDown = true;
	}

	public void ButtonUp()
	{
		buttonUp = true;
		buttonDown = false;
		buttonLeft = false;
		buttonRight = false;
	}

	public void ButtonDown()
	{
		buttonDown = true;
		buttonUp = false;
		buttonLeft = false;
		buttonRight = false;
	}

	public void xButtonLeftEnter()
	{
		buttonLeft = true;
	}

	public void xButtonLeftReleased()
	{
		buttonLeft = false;
	}

	public void xButtonUpEntered()
	{
		buttonUp = true;
	}

	public void xButtonUpReleased()
	{
		buttonUp = false;
	}

	public void xButtonRightEnter()
	{
		buttonRight = true;
	}

	public void xButtonRightReleased()
	{
		buttonRight = false;
	}

	public void xButtonDownEntered()
	{
		buttonDown = true;
	}

	public void xButtonDownReleased()
	{
		buttonDown = false;
	}
}
