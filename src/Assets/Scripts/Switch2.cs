/*
 * One-shot switch triggered by the first contact from an object tagged Player or PlayerScript. It
 * slides its lever 0.4 units, makes the player show a hand when a TigerControl was found, and
 * calls SwitchOn on obj's ISwitch2 component, such as a Lift or OpeningDoor.
 */
using UnityEngine;

public class Switch2 : MonoBehaviour {
	public GameObject switchLevel;
	public GameObject obj;
	public bool FacingRight = false;

	private bool switched = false;
	protected TigerControl tigerScript;
    protected Car tigerCar;
	
	protected void Awake() {
		GameObject entry = GameObject.FindGameObjectWithTag("PlayerScript");
        if (entry != null) {
            tigerScript = entry.GetComponent<TigerControl>();
            tigerCar = entry.GetComponent<Car>();
        }
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("PlayerScript") || collider.gameObject.CompareTag("Player")) {
			if (switched == true) return;
			switched = true;

			// The lever moves left when FacingRight is set and right otherwise.
			if (FacingRight) {
				switchLevel.transform.position = new Vector3(switchLevel.transform.position.x - 0.4f, switchLevel.transform.position.y, switchLevel.transform.position.z);
			}else{
				switchLevel.transform.position = new Vector3(switchLevel.transform.position.x + 0.4f, switchLevel.transform.position.y, switchLevel.transform.position.z);
			}
			if (tigerScript != null) {
				tigerScript.ShowHand();
			}
			obj.GetComponent<ISwitch2>().SwitchOn();
		}
	}
}
