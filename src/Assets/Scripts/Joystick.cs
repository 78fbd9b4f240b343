/*
 * Turns a mouse or touch drag into a virtual joystick. On press the widget is placed at the touch
 * point. Each physics step, the drag from that point is snapped to a direction with h and v of -1,
 * 0 or 1, and mode limits which directions are allowed. Awake registers the widget with the
 * player's control scripts, which poll GetH and GetV. The dead zone switches to the smaller
 * OFFSET_L while a direction is active, so starting a direction takes a longer drag than keeping
 * it.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public GameObject cursor;
	public GameObject arrow;
	private SpriteRenderer renderer2;
	private GameObject player;

	public MODE mode = MODE.RUN;
	private float h = 0f;

	private float v = 0f;

	private Vector2 mousePos;
	private Vector2 mouseLast;
	private MOUSE mouse;
	private float magnitude;
	private float OFFSET_H = 80f;
	private float OFFSET_L = 70f;

	private float offset = 70f;
	private float screenLimit = 400f;

	private const float ALPHA = 0.8f;

	private float delay;

	private void Awake()
	{
		cursor.SetActive(false);
		arrow.SetActive(false);
		renderer2 = cursor.GetComponent<SpriteRenderer>();
		// The top 90 pixels are excluded from presses (see mouseDown). OFFSET_H scales with the
		// screen: 1920×1080 gives 75 px, and OFFSET_L is then 60.
		screenLimit = Screen.height - 90f;
		OFFSET_H = (Screen.width + Screen.height) / 40f;
		OFFSET_L = OFFSET_H * ALPHA;
		offset = OFFSET_H;

		// On Windows the widget disables itself, but only after the fields above are set.
		if ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsEditor))
		{
			gameObject.SetActive(false);
			return;
		}
	
		if (JoystickMode.mode == JoystickMode.MODE.JOYSTICK)
		{
			player = GameObject.FindGameObjectWithTag("PlayerScript");
			TigerControl tigerC = player.GetComponent<TigerControl>();
			if (tigerC != null)
			{
				tigerC.RegisterJoystick(this);
			}

			Car c = player.GetComponent<Car>();
			if (c != null)
			{
				c.RegisterJoystick(this);
			}

			Ufo u = player.GetComponent<Ufo>();
			if (u != null)
			{
				u.RegisterJoystick(this);
			}

			FlyingElephant e = player.GetComponent<FlyingElephant>();
			if (e != null)
			{
				e.RegisterJoystick(this);
			}

			// Scales with the orthographic camera size so the widget keeps a constant on-screen
			// size; a size of 5 gives a scale of 1.
			Vector3 sc = new Vector3(Camera.main.orthographicSize / 5f, Camera.main.orthographicSize / 5f, 0);
			transform.localScale = sc;

		} else
		{
			gameObject.SetActive(false);
		}
	}

	public float GetH()
	{
		return h;
	}

	public float GetV()
	{
		return v;
	}

	/// <summary>
	/// Zeroes the output and re-centres on the current pointer, so the next calcMovement measures
	/// from here.
	/// </summary>
	public void Reset()
	{
		h = 0f;
		v = 0f;
		offset = OFFSET_H;
		Vector3 center = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		center.z = -9f;
		gameObject.transform.position = center;
		mousePos = Input.mousePosition;
	}

	public float GetMagnitude()
	{
		return magnitude;
	}

	private enum MOUSE
	{
		IDLE = 0,
		UP,
		DOWN
	}

	public enum MODE
	{
		RUN = 0,
		UP_DOWN,
		LEFT_RIGHT,
		ALL
	}

	/// <summary>
	/// Dims the cursor and schedules idleJoystick. Both check for UP, so a press in between cancels
	/// the idling.
	/// </summary>
	private void preIdleJoystick()
	{
		if (mouse == MOUSE.UP)
		{
			renderer2.color = new Color(1,1,1, 0.4f);
			Invoke("idleJoystick", 2f);
		}
	}

	private void idleJoystick()
	{
		if (mouse == MOUSE.UP)
		{
			mouse = MOUSE.IDLE;
			cursor.SetActive(false);
			arrow.SetActive(false);
			h = 0f;
			v = 0f;
			offset = OFFSET_H;
			delay = 0f;
		}
	}

	/// <summary>
	/// Converts the stored screen press point to world space and places the widget there at a fixed
	/// z of -9.
	/// </summary>
	private void moveJoystickWithCamera()
	{
		Vector3 center = Camera.main.ScreenToWorldPoint(mousePos);
		center.z = -9f;
		gameObject.transform.position = center;


	}

	/// <summary>
	/// A press counts only below screenLimit; taps near the top edge are ignored.
	/// </summary>
	private bool mouseDown()
	{
		if (Input.GetMouseButton(0))
		{
			if (Input.mousePosition.y < screenLimit)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Variant that measures the drag from the player's screen position instead of from the press
	/// point.
	/// </summary>
	private void FixedUpdate_TigerAsCentre()
	{
		if (mouse == MOUSE.DOWN)
		{
			if (!mouseDown())
			{
				mouse = MOUSE.UP;
				offset = OFFSET_H;
				h = 0f;
				v = 0f;
			} else
			{
				mousePos = Camera.main.WorldToScreenPoint(player.transform.position);
				calcMovement();
			}
			return;
		}

		if (mouse == MOUSE.UP)
		{
			if (mouseDown())
			{
				mouse = MOUSE.DOWN;
				offset = OFFSET_L;
				mousePos = Camera.main.WorldToScreenPoint(player.transform.position);
				calcMovement();
			}
			return;
		}
	}

	/// <summary>
	/// Two-state loop. On press it stores the centre and shows the cursor; while held it recomputes
	/// the direction; on release it zeroes the output and hides both sprites. The initial IDLE
	/// state falls through to UP on the first step.
	/// </summary>
	private void FixedUpdate()
	{
		if (mouse == MOUSE.DOWN)
		{
			if (!mouseDown())
			{
				mouse = MOUSE.UP;
				offset = OFFSET_H;
				h = 0f;
				v = 0f;
				arrow.SetActive(false);
				cursor.SetActive(false);
			} else
			{
				moveJoystickWithCamera();
				calcMovement();
			}
			return;
		}

		if (mouse == MOUSE.UP)
		{
			if (mouseDown())
			{
				mouse = MOUSE.DOWN;
				offset = OFFSET_L;
				mousePos = Input.mousePosition;
				moveJoystickWithCamera();
				calcMovement();
				cursor.SetActive(true);
			} else
			{
				h = 0f;
				v = 0f;
				offset = OFFSET_H;
				arrow.SetActive(false);
				cursor.SetActive(false);
			}
			return;
		}

		mouse = MOUSE.UP;
	}

	/// <summary>
	/// Variant that keeps the cursor shown after release. It dims after more than 3 s without a
	/// press and hides after more than 4 s.
	/// </summary>
	private void FixedUpdate_WithIdle()
	{
		if (mouse == MOUSE.IDLE)
		{
			if (mouseDown())
			{
				mouse = MOUSE.DOWN;
				mousePos = Input.mousePosition;
				moveJoystickWithCamera();
				cursor.SetActive(true);
				renderer2.color = new Color(1,1,1, ALPHA);
				delay = 0f;
			}
			return;
		}

		if (mouse == MOUSE.DOWN)
		{
			if (!mouseDown())
			{
				mouse = MOUSE.UP;
				offset = OFFSET_H;
				h = 0f;
				v = 0f;
				arrow.SetActive(false);
			} else
			{
				moveJoystickWithCamera();
				calcMovement();
			}
			return;
		}

		if (mouse == MOUSE.UP)
		{
			if (mouseDown())
			{
				mouse = MOUSE.DOWN;
				offset = OFFSET_L;
				moveJoystickWithCamera();
				calcMovement();
				renderer2.color = new Color(1,1,1, ALPHA);
				delay = 0f;

			} else
			{
				moveJoystickWithCamera();
				h = 0f;
				v = 0f;
				offset = OFFSET_H;
				arrow.SetActive(false);

				// A press above screenLimit is not a joystick press, but it still holds off the
				// idle timer.
				if (Input.GetMouseButton(0))
				{
					delay = 0f;

				} else
				{
					delay += Time.deltaTime;

					if (delay > 4f)
					{
						idleJoystick();
					} else
					if (delay > 3f)
					{
						preIdleJoystick();
					}
				}
			}
		}
	}

	/// <summary>
	/// Measures from the press point mousePos to the current pointer, both in screen pixels.
	/// </summary>
	private void calcMovement()
	{
		// Mouse pos is in screen pos
		Vector2 screenPoint = Input.mousePosition;
		Vector2 mo = (screenPoint - mousePos);
		double magnitude = mo.magnitude;
		Vector2 ml = (screenPoint - mouseLast) / ((float)magnitude + offset);
		mouseLast = screenPoint;


		float difx = Mathf.Abs(mo.x);
		// Maps horizontal drag to 0..1: 0 up to 5·OFFSET_H and 1 from 10·OFFSET_H. For example, a
		// 562 px drag with OFFSET_H 75 gives 562/75/5 − 1 ≈ 0.5.
		this.magnitude = (difx / OFFSET_H) / 5f - 1f;
		if (this.magnitude < 0)
		{
			this.magnitude = 0;
		} else
			if (this.magnitude > 1)
		{
			this.magnitude = 1;
		}
		Debug.Log("difx" + mo.x + "    " + this.magnitude);



		// Inside the dead zone both outputs are zero.
		if (magnitude > offset)
		{
			mo.Normalize();
			float x = mo.x;
			float y = mo.y;

			// UP_DOWN and LEFT_RIGHT accept a cardinal within about 45° (component above 0.7). The
			// other modes use narrower 0.92 cardinals (about 23°) and 0.38 thresholds for
			// diagonals.
			if (mode == MODE.UP_DOWN)
			{
				if (y > 0.7f)
				{
					this.v = 1;
					this.h = 0;
					arrow.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
				}
				else if (y < -0.7f)
				{
					this.v = -1;
					this.h = 0;
					arrow.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);
				}
				else
				{
					this.h = 0;
					this.v = 0;
				}
			}
			else if (mode == MODE.LEFT_RIGHT)
			{
				if (x > 0.7f)
				{
					this.h = 1;
					this.v = 0;
					arrow.transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
				}
				else if (x < -0.7f)
				{
					this.h = -1;
					this.v = 0;
					arrow.transform.rotation = Quaternion.AngleAxis(180f, Vector3.forward);
				}
				else
				{
					this.h = 0;
					this.v = 0;
				}
			}
			else if (y > 0.92f)
			{
				this.v = 1;
				this.h = 0;
				arrow.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
			}
			else if (x > 0.92f)
			{
				this.h = 1;
				this.v = 0;
				arrow.transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
			}
			else if (x < -0.92f)
			{
				this.h = -1;
				this.v = 0;
				arrow.transform.rotation = Quaternion.AngleAxis(180f, Vector3.forward);
			}
			else if (y > 0.38f)
			{
				if (x > 0)
				{
					h = 1;
					v = 1;
					arrow.transform.rotation = Quaternion.AngleAxis(45f, Vector3.forward);
				}
				else
				{
					h = -1;
					v = 1;
					arrow.transform.rotation = Quaternion.AngleAxis(135f, Vector3.forward);
				}
			}
			else if (mode == MODE.ALL)
			{
				if (y < -0.92f)
				{
					this.v = -1;
					this.h = 0;
					arrow.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);
				}
				else if (y < -0.38f)
				{
					if (x > 0)
					{
						h = 1;
						v = -1;
						arrow.transform.rotation = Quaternion.AngleAxis(-45f, Vector3.forward);
					}
					else
					{
						h = -1;
						v = -1;
						arrow.transform.rotation = Quaternion.AngleAxis(-135f, Vector3.forward);
					}
				}
			}
			else if (y < -0.7f)
			{
				this.v = -1;
				this.h = 0;
				arrow.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);
			}
			else
			{
				h = 0;
				v = 0;
			}
		}
		else
		{
			this.h = 0;
			this.v = 0;
		}

		// The result sets arrow visibility and the next dead zone, which is OFFSET_L while a
		// direction is active.
		if (h == 0f && v == 0f)
		{
			offset = OFFSET_H;
			arrow.SetActive(false);
		}
		else
		{
			offset = OFFSET_L;
			arrow.SetActive(true);
		}
	}
}
