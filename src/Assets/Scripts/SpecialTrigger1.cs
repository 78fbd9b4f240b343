/*
 * Sets the main camera follow's minimum y to newCameraY when anything enters this trigger.
 */
using UnityEngine;

public class SpecialTrigger1 : MonoBehaviour {
    public float newCameraY;

    void OnTriggerEnter2D(Collider2D collider) {
        CameraFollow camFollow = Camera.main.GetComponent<CameraFollow>();
        camFollow.minY = newCameraY;
    }
}
