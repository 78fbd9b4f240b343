/*
 * Gives the player an upward push, scaled by force, each time it enters the steam.
 */
using UnityEngine;

public class Steam : MonoBehaviour {

	
	public float force;
	
	
	
	protected TigerControl playerScript;
	
	
	
	private void OnTriggerEnter2D(Collider2D collider) {
		if(collider.gameObject.CompareTag("Player")){
			// The player controller is looked up on the first entry only and then kept.
			if(playerScript == null){
				GameObject playerObject = GameObject.FindGameObjectWithTag("PlayerScript");
				playerScript = playerObject.GetComponent<TigerControl>();
			}
			playerScript.AddSteamForce(new Vector2(0, force));
			
		}
	}
	
}
