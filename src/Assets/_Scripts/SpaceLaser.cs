/*
 * A laser shot that catches the player's UFO on contact, sends it to the recovery point and
 * destroys itself shortly afterwards. It also removes itself once it drifts more than D units to
 * either side of the object named TigerUfo.
 */
using UnityEngine;

public class SpaceLaser : MonoBehaviour {
	public GameObject recoveryPoint;
	Ufo tigerUfo;
	private const float D = 30f;

	protected void Awake () {
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		GameObject ufoControl = GameObject.Find("TigerUfo");
		tigerUfo = ufoControl.GetComponent<Ufo>();
	}

	private void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("PlayerScript") || collider.gameObject.CompareTag("Player")) {
			// The UFO is looked up again here instead of using the reference cached in Awake.
			GameObject ufoControl = GameObject.Find("TigerUfo");
			Ufo tigerUfo = ufoControl.GetComponent<Ufo>();
			tigerUfo.Catched(recoveryPoint.transform.position);
			Destroy(gameObject, 0.1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x < tigerUfo.transform.position.x - D || transform.position.x > tigerUfo.transform.position.x + D) {
			Destroy(gameObject);
		}
	}
}
