/*
 * Holds a door body still until the player passes a trigger object's coordinate in the chosen
 * direction, then plays the door's sound at the saved noise volume and lets physics take over the
 * body.
 */
using UnityEngine;

public class ClosingDoor : MonoBehaviour {
	protected GameObject player;
	public enum Type {Right, Left, Up, Down};
	public Type type;
	private Rigidbody2D myRigidbody2D;
	public GameObject fallingStoneTrigger;
	void Awake () {
		player = GameObject.FindGameObjectWithTag("PlayerScript");
		myRigidbody2D = GetComponent<Rigidbody2D>();
		myRigidbody2D.isKinematic = true;
	}

	void FixedUpdate () {
		// Release makes isKinematic false, so this test fails on every later step and the sound
		// plays only once. For example, with type Right, a player at x 5 past a trigger at x 4
		// releases the door.
		if (myRigidbody2D.isKinematic  && player != null  &&  ((type == Type.Right  &&  player.transform.position.x > fallingStoneTrigger.transform.position.x) 
		                                                       || (type == Type.Left  &&  player.transform.position.x < fallingStoneTrigger.transform.position.x) 
		                                                       || (type == Type.Up  &&  player.transform.position.y > fallingStoneTrigger.transform.position.y) 
		                                                       || (type == Type.Down  &&  player.transform.position.y < fallingStoneTrigger.transform.position.y))) {
			AudioSource audio = GetComponent<AudioSource>();
			audio.volume = PlayerPrefs.GetFloat("NoiseSlider");
			audio.Play();
			myRigidbody2D.isKinematic = false;
		}
	}
}
