/*
 * Hides the object named Waterfall at start. When the player enters the trigger, it shows the
 * waterfall and sets waterOn, which WaterTapAddOn reads.
 */
using UnityEngine;

public class WaterTap : MonoBehaviour {
	public bool waterOn;
    private GameObject waterfall;

	void Awake() {
        if (waterfall == null) {
            waterfall = GameObject.Find("Waterfall");
        }
        waterfall.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player")) {
			waterOn = true;
            waterfall.SetActive(true);
		}
	}
}
