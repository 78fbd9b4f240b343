/*
 * One-shot switch. On the player's first entry, it tilts the lever, makes the player show a hand,
 * shows every object in objList (hidden at Awake) and hides the enemies in enemyList that still
 * exist.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	public GameObject switchLevel;
	public GameObject[] objList;
	public GameObject[] enemyList;

	private bool switched = false;
	protected TigerControl tigerScript;
	
	protected void Awake() {
		GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
		tigerScript = player.GetComponent<TigerControl>();
		foreach (GameObject go in objList) {
			go.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player")) {
			if (switched == true) return;
			switched = true;
			float angle = 45;
			// A lever mirrored with a negative x scale tilts -45 degrees instead of 45, so the
			// tilt follows the mirroring.
			if (switchLevel.transform.localScale.x < 0) {
				angle = -angle;
			}
			switchLevel.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			tigerScript.ShowHand();
			foreach (GameObject go in objList) {
				go.SetActive(true);
			}
			foreach (GameObject go in enemyList) {
				if (go != null  &&  go.gameObject != null) {
					go.SetActive(false);
				}
			}
		}
	}
}
