/*
 * Trades the swimming sprite for the biting one when the player enters its trigger, sends the
 * player to the recovery point through GetEaten, stops the body, and restores the swimming sprite
 * half a second later through BiteEnd; touching another enemy turns it around.
 */
using UnityEngine;

public class Croco : MovingEnemy {
	public GameObject crocoSwim;
	public GameObject crocoBite;

	// Use this for initialization
	private void Awake() {
		base.Awake();
		crocoBite.SetActive(false);
	}

	void BiteEnd() {
		crocoSwim.SetActive(true);
		crocoBite.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player")) {
			// Both references are looked up on the first player contact and kept for later bites.
			if (recoveryPoint == null) {
				recoveryPoint = GameObject.Find("RecoveryPoint");
			}
			if (playerScript == null) {
				GameObject playerControl = GameObject.FindGameObjectWithTag("PlayerScript");
				playerScript = playerControl.GetComponent<TigerControl>();
			}
			crocoSwim.SetActive(false);
			crocoBite.SetActive(true);
			playerScript.GetEaten(recoveryPoint.transform.position);
			myRigidbody2D.velocity = new Vector2(0, 0);
			Invoke("BiteEnd", 0.5f);
		} else if (collider.gameObject.CompareTag("Enemy")) {
			Flip();
		}
	}
}
