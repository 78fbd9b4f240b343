/*
 * Runs a hide and attack loop: Start calls Hide, which waits a random 3 to 10 seconds before
 * Attack sets the Attack animator flag and schedules Hide 4 seconds later. The collider is enabled
 * only while dangerous is true, checked every physics step.
 */
using UnityEngine;

public class EarthWurm : FixedEnemy {
	public bool dangerous = false;
	protected Collider2D wurmCollider;
	Animator anim;

	void Awake() {
		wurmCollider = transform.GetComponent<BoxCollider2D>();
		anim = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start() {
		Hide();
	}

	void FixedUpdate() {
		if (dangerous) {
			wurmCollider.enabled = true;
		} else {
			wurmCollider.enabled = false;
		}
	}

	void Attack() {
		anim.SetBool("Attack", true);
		Invoke("Hide", 4);
	}

	void Hide() {
		anim.SetBool("Attack", false);
		float random = Random.Range(3f, 10f);
		Invoke("Attack", random);
	}
}
