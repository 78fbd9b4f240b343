/*
 * Runs a bouncy mushroom that is either ready from the start or starts shrunk and grows when
 * doGrow is called. A ready mushroom plays its jump animation and sound on trigger contact, then
 * returns to its stable animation after 0.3 seconds.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour {
    private Animator anim;
    public AudioClip mushroomJump;
    private AudioSource audioSource;

	private enum STATE {SMALL, GROWING, ACTIVE };
	public bool activeAtStart = true;
	private STATE state = STATE.ACTIVE;
	private float scaling;
	private float targetScalingX;
	private float targetScalingY;
	private float targetPosY;
	private BoxCollider2D JumpRect;
	

	void Start () {
		anim = GetComponent<Animator>();
        anim.SetTrigger("Stable");
        audioSource = GetComponent<AudioSource>();	
		// An inactive mushroom remembers its full size and height, drops 0.7 units, shrinks, loses
		// its tag and makes its second box collider a trigger. This needs at least two
		// BoxCollider2D components.
		if (activeAtStart == false) {
			targetScalingX = transform.localScale.x;
			targetScalingY = transform.localScale.y;
			targetPosY = transform.position.y;
			state = STATE.SMALL;
			tag = "Untagged";
			transform.position = new Vector2(transform.position.x, transform.position.y - 0.7f);
			scaling = targetScalingX / 3.0f;
			transform.localScale = new Vector3(transform.localScale.x / 2.5f, transform.localScale.y / 3.5f);
			JumpRect = transform.GetComponents<BoxCollider2D>()[1];
			JumpRect.isTrigger = true;
		}
	}

	void FixedUpdate () {
		if (state == STATE.GROWING) {
			transform.localScale = new Vector3(scaling, scaling);
			float timePassed = Time.deltaTime;
			// Scale grows by 0.33 per second from a third of the full x scale, with both axes
			// using the same value. When it reaches full size, the saved size, height and Mushroom
			// tag are restored.
			scaling += timePassed * 0.33f;
			transform.position = new Vector2(transform.position.x, transform.position.y + timePassed * 0.07f);
			if (scaling >= targetScalingX) {
				transform.localScale = new Vector3(targetScalingX, targetScalingY);
				transform.position = new Vector2(transform.position.x, targetPosY);
				state = STATE.ACTIVE;
				tag = "Mushroom";
			}
		}
	}

	public void doGrow() {
		// Only a small mushroom starts growing, so repeated calls do nothing.
		if (state == STATE.SMALL) {
			state = STATE.GROWING;
			JumpRect.isTrigger = false;
			audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
            audioSource.Play();
		}
	}

    private void ReturnToStable() {
        anim.SetTrigger("Stable");
    }

    void OnTriggerEnter2D(Collider2D collider) {
		// This checks only activeAtStart, so a mushroom that started small and later grew never
		// plays this bounce.
		if (activeAtStart) {
			anim.SetTrigger("Jump");
            audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
            audioSource.Play();
			Invoke("ReturnToStable", 0.3f);
		}
	}
}
