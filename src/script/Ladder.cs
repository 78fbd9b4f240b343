/*
 * Ladder collider that turns solid on request, and registers itself with the player's controller.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {


	private BoxCollider2D ladderRect;
	
	private bool tiggerCollision;
	

	void Awake () {
		
		GameObject playerObject = GameObject.FindGameObjectWithTag("PlayerScript");
		TigerControl tiggr = playerObject.GetComponent<TigerControl>();
		if(tiggr != null){
			// The player object may carry TigerControl, Car or both, and each one found receives
			// this ladder.
			tiggr.RegisterLadder(this);
		}
		
		
		Car car = playerObject.GetComponent<Car>();
		if(car != null){
			car.RegisterLadder(this);
		}
		
		
		
		ladderRect = transform.GetComponent<BoxCollider2D>();
	
	}
	
	/// <summary>
	/// Stays a trigger while something overlaps it, so nothing already inside gets stuck in a solid
	/// box.
	/// </summary>
	public void enableRect() {
		if(ladderRect != null && !tiggerCollision){
			ladderRect.isTrigger = false;
		}
	}
	
	public void disableRect() {
		if(ladderRect != null){
			ladderRect.isTrigger = true;
			// Clears the overlap flag, since exits may be missed while the collider changes mode.
			tiggerCollision = false;
		}
	}
	


	 void OnTriggerEnter2D(Collider2D collider){
		tiggerCollision = true;
	}
	
	



	 void OnTriggerExit2D(Collider2D collider){
		tiggerCollision = false;
	}		
	
}
