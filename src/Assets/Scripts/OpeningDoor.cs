/*
 * Keeps a door body kinematic until a switch calls SwitchOn, which hands it over to physics.
 */
using UnityEngine;

public class OpeningDoor : MonoBehaviour, ISwitch2 {
    private Rigidbody2D myRigidbody2D;

    void Start () {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        myRigidbody2D.isKinematic = true;
	}

    public void SwitchOn() {
        myRigidbody2D.isKinematic = false;
    }
}
