/*
 * Fills a beaker at the tap. While the player is in the trigger, this object is the player's item
 * receiver. Handing it COFFEE_ITEM_3 once the tap is on starts a filling sequence that ends by
 * giving SPECIAL_ITEM_4.
 */
using UnityEngine;

public class WaterTapAddOn : Talker {
	public GameObject beaker;
	public GameObject water;
	public GameObject waterTab;
	private bool faceRight = false;
	protected WaterTap waterTapScript;
	
	protected new void Awake() {
		base.Awake();
		waterTapScript = waterTab.GetComponent<WaterTap>();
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
		tigerScript.UseItemStart(water, faceRight);
		Invoke("leaveWithWater", 1.0f);
	}
	
	void leaveWithWater() {
		tigerScript.addtemToInventory(Cheese.ITEM_TYPE.SPECIAL_ITEM_4);
		tigerScript.UseItemStop();
	}
	
	public override bool TakeItem(Cheese.ITEM_TYPE itemType) {
		// Returns false while the tap is off. Once accepted, the beaker shows for 1 second, then
		// the water for 1 second, then SPECIAL_ITEM_4 is added and the use ends.
		if (itemType == Cheese.ITEM_TYPE.COFFEE_ITEM_3 &&  waterTapScript.waterOn == true) {
			faceRight = tigerScript.transform.position.x < transform.position.x;
			tigerScript.UseItemStart(beaker, faceRight);
			Invoke("waterBeakerFull", 1.0f);
			return true;
		}
		return false;
	}
}
