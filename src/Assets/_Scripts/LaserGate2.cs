/*
 * A laser door that starts firing in Start and stays on until SwitchOn, its ISwitch2 entry point,
 * turns it off; nothing in this class turns it back on. While it fires, the enabled box collider
 * sends a touching player to the recovery point through TigerControl.Catched.
 */
using UnityEngine;

public class LaserDoor2 : MonoBehaviour, ISwitch2 {
	public GameObject recoveryPoint;
	TigerControl tigerScript;
	public bool fireActive;
	BoxCollider2D boxCollider;
	Animator anim;

	// Use this for initialization
	void Start() {
		boxCollider = GetComponent<BoxCollider2D>();
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		GameObject tigerControl = GameObject.FindGameObjectWithTag("PlayerScript");
		tigerScript = tigerControl.GetComponent<TigerControl>();
		anim = GetComponent<Animator>();
		StartFire();
    }

	void OnTriggerEnter2D(Collider2D collider) {
		// Both fireActive and the collider must be on, and without a TigerControl the contact is
		// ignored.
		if (fireActive && collider.gameObject.CompareTag("Player") && tigerScript != null) {
			tigerScript.Catched(recoveryPoint.transform.position);
		}
	}

	public void SwitchOn() {
		StopFire();
	}

	void StartFire() {
		fireActive = true;
		boxCollider.enabled = true;
		anim.SetBool("On", true);
	}

    void StopFire() {
        fireActive = false;
		boxCollider.enabled = false;
		anim.SetBool("On", false);
    }
}
