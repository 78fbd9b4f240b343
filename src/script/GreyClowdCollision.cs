/*
 * Passes a player entering this trigger on to the linked GreyClowd through SetCollision.
 */
using UnityEngine;

public class GreyClowdCollision : MonoBehaviour {
	public GreyClowd greyClowd;
	
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	

	 protected void OnTriggerEnter2D(Collider2D collider) {
		if(collider.gameObject.CompareTag("Player")){
			if(greyClowd != null) {
				greyClowd.SetCollision();
			}
		}
	}	
}
