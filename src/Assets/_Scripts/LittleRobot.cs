/*
 * A talking robot whose first dialogue step sets off self-destruction. It plays the destruct
 * animation and sound, drops itself by 0.5, destroys its four fire objects and sets the door's
 * gravity negative; a second later LockDoor makes the door kinematic with normal gravity. Later
 * dialogue steps show the position panel and, on the first of them only, start CountDown.
 * CountDown decreases a counter from 100 and reschedules itself with a growing delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvilRobot : Talker {
	public GameObject[] robotFire = new GameObject[4];
	public GameObject eye1;
	public GameObject eye2;
	public Text positionText;
	public GameObject positionPanel;
    public GameObject door;
	int counter = 100;
	float rotAngle = 0;
	bool sefDestructActive = false;
    AudioSource audioSource;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
		positionPanel.SetActive(false);
		// The door starts non-kinematic so physics moves it until LockDoor runs.
		door.GetComponent<Rigidbody2D>().isKinematic = false;
	}

	void FixedUpdate() {
		base.FixedUpdate();		
		eye1.transform.rotation = Quaternion.AngleAxis(rotAngle, Vector3.forward);
		eye2.transform.rotation = Quaternion.AngleAxis(-rotAngle, Vector3.forward);
		// The eyes spin in opposite directions by 10 degrees each physics step.
		rotAngle += 10f;
	}

	void LockDoor() {
		door.GetComponent<Rigidbody2D>().isKinematic = true;
		door.GetComponent<Rigidbody2D>().gravityScale = 1f;
	}

	protected override string getNextMessage(bool newCollision) {
		if (talkState == 0) {
			Debug.Log("Self Destruction pressed!");
			sefDestructActive = true;
			anim.SetBool("Destruct", true);
            audioSource.Play();
            door.GetComponent<Rigidbody2D>().gravityScale = -1f;
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
			for (int i = 0; i < 4; ++i) {
				Destroy(robotFire[i].gameObject);
			}
			talkState++;
			Invoke("LockDoor", 1f);
			return MultiLanguage.get("Selbstzerstörung aktiviert!", "Self destruction activated!");
		} else {
			positionPanel.SetActive(true);
			if (talkState == 1) {
				talkState++;
				Invoke("CountDown", 0f);
			}
			return null;
		}
	}

	void CountDown() {
		counter--;
		positionText.text = counter.ToString();
		// The delay is 100 divided by the counter, so 99 gives about 1.01 seconds and 10 gives 10
		// seconds; the tiny addend keeps the divisor non-zero when the counter reaches 0.
		float waitTime =(100f/(counter + 0.00001f));
		Invoke("CountDown", waitTime);
	}
}
