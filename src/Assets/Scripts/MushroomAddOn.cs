/*
 * Lets the player feed a mushroom. While the player is inside this trigger, this object is
 * registered as the player's item receiver, and receiving COFFEE_ITEM_3 starts the parent mushroom
 * growing.
 */
using UnityEngine;

public class MushroomAddOn : Talker {
	public GameObject fertilizerToUse;
	public GameObject parentMushroom;
	private bool faceRight = false;
    protected Mushroom mushroomScript;

	protected new void Awake() {
		base.Awake();
		mushroomScript = parentMushroom.GetComponent<Mushroom>();
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player") && tigerScript != null) {
            tigerScript.RegisterItemReceiver(this);
		}
	}

	void OnTriggerExit2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player") && tigerScript != null) {
			tigerScript.RegisterItemReceiver(null);
		}
	}

	void waterBeakerFull() {
		tigerScript.UseItemStop();
		tigerScript.UseItemStart(fertilizerToUse, faceRight);
		Invoke("leaveWithWater", 1.0f);
	}
	
	void leaveWithWater() {
		tigerScript.UseItemStop();
	}
	
	/// <summary>
	/// The player faces toward this object and shows fertilizerToUse. After 1 second,
	/// waterBeakerFull restarts that use, and 1 second later leaveWithWater ends it. The component
	/// then disables itself, and any other item returns false.
	/// </summary>
	public override bool TakeItem(Cheese.ITEM_TYPE itemType) {
		if (itemType == Cheese.ITEM_TYPE.COFFEE_ITEM_3) {
			faceRight = tigerScript.transform.position.x < transform.position.x;
			tigerScript.UseItemStart(fertilizerToUse, faceRight);
			Invoke("waterBeakerFull", 1.0f);
			mushroomScript.doGrow();
			enabled = false;
			return true;
		}
		return false;
	}
}
