/*
 * A laser door that cycles by itself. Start leaves it off and schedules StartFire after a random
 * delay of up to StartTime. StartFire and StopFire then schedule each other, so with the defaults
 * it fires for 1 second and rests for 2. While firing, a touching player is caught back to the
 * recovery point.
 */
using UnityEngine;

public class LaserDoor : MonoBehaviour {
	public GameObject recoveryPoint;
	TigerControl tigerScript;
	public bool fireActive;
	BoxCollider2D boxCollider;
	Animator anim;

	public float StartTime = 5;
    public float StopTime = 2;
	public float RunTime = 1;


	// Use this for initialization
	void Start() {
		boxCollider = GetComponent<BoxCollider2D>();
		if (recoveryPoint == null) {
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		GameObject tigerControl = GameObject.FindGameObjectWithTag("PlayerScript");
		tigerScript = tigerControl.GetComponent<TigerControl>();
		anim = GetComponent<Animator>();
		boxCollider.enabled = false;
		// The random first delay puts each gate in the scene at its own phase of the cycle.
		Invoke("StartFire", Random.Range(0f, StartTime));  
		anim.SetBool("On", false);
    }

	void OnTriggerEnter2D(Collider2D collider) {
		if (fireActive && collider.gameObject.CompareTag("Player") && tigerScript != null) {
			tigerScript.Catched(recoveryPoint.transform.position);
		}
	}

    void StartFire() {
        fireActive = true;
		boxCollider.enabled = true;
		Invoke("StopFire", RunTime);
		anim.SetBool("On", true);
	}

    void StopFire() {
        fireActive = false;
		boxCollider.enabled = false;
		Invoke("StartFire", StopTime);
		anim.SetBool("On", false);
    }
}
