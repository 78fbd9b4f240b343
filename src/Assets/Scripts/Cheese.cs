/*
 * Pickups that react to player-tagged colliders: on contact each passes its effect to the player's
 * controller, then either destroys itself or shrinks to zero and grows back after a random delay.
 * The delay builds on a static helpReturnTime shared by all pickups, which updateHelpTime adjusts
 * from the gap between recoverable pickups before gameDifficulty may override it. Only ENABLED
 * pickups react, and FixedUpdate turns REAPPEAR back into ENABLED.
 */
using UnityEngine;

public class Cheese : MonoBehaviour {

	public enum TYPE {
		CHEESE_COIN = 0,
		CHEESE_BOMB_ITEM1,
		CHEESE_HEARTH,
		BANAN,
		COFFEE,
		REMOVEABLE_STONE,
		KEY,
		COIN,
		BEAKER
	};

	/// <summary>
	/// The values index the four item slots in StatusPanel's itemCounter and itemButtons arrays, so
	/// they must stay 0 to 3.
	/// </summary>
	public enum ITEM_TYPE {
		CHEESE_BOMB_ITEM1 = 0,
		BANANA_ITEM_2 = 1,
		COFFEE_ITEM_3 = 2,
		SPECIAL_ITEM_4 = 3
	};

	private enum STATE {
		ENABLED,
		DISABLED,
		REAPPEAR
	};

	private PlayerControlBase playerScript;
	public TYPE type;
	
	private STATE state;
	private float scaling;

		/// <summary>
		/// Seconds; kept between 5 and 20 by updateHelpTime unless gameDifficulty 0 or 1 forces 4
		/// or 5.
		/// </summary>
		private static float helpReturnTime = 5.0f;

		private static float lastTime = 0;

		public static int gameDifficulty;
	
	void Awake() {
		state = STATE.ENABLED;		
		lastTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Grows by 0.33 per second, so from 0 it passes 1.1 after about 3.3 seconds, then snaps to
	/// full size and accepts contact again.
	/// </summary>
	void FixedUpdate() {
		if (state == STATE.REAPPEAR) {
			transform.localScale = new Vector3(scaling, scaling);
			float dTime = Time.deltaTime;
			scaling += dTime * 0.33f;
			if (scaling >= 1.1f) {
				transform.localScale = new Vector3(1.0f, 1.0f);
				state = STATE.ENABLED;
			}
		}
	}
	
	private void StartRecovery() {
		state = STATE.REAPPEAR;
	}
	
	
	void OnTriggerEnter2D(Collider2D collider) {
		
		if (state != STATE.ENABLED) return;
		
		
		if (collider.gameObject.CompareTag("Player") || 
			collider.gameObject.CompareTag("PlayerHand") ||
		    collider.gameObject.CompareTag("PlayerScript")) {
			// find the player gameobject and get the controller
			if (playerScript == null) {
	
				// Cached after the first contact; the first of TigerControl, FlyingElephant, Car
				// or Ufo found on the PlayerScript-tagged object is used.
				GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
				
				if (playerScript == null) {
					playerScript = player.GetComponent<TigerControl>();
				}

				if (playerScript == null) {
					playerScript = player.GetComponent<FlyingElephant>();
				}
				
				if (playerScript == null) {
					playerScript = player.GetComponent<Car>();
				}
				
				if (playerScript == null) {
					playerScript = player.GetComponent<Ufo>();
				}
			}

			   switch (type) {
			   		case TYPE.CHEESE_BOMB_ITEM1:
						playerScript.CollectItem(ITEM_TYPE.CHEESE_BOMB_ITEM1);
       					break;
			        
			        case TYPE.CHEESE_COIN:
			        	playerScript.CollectCoin();
			            break;
			            
					case TYPE.CHEESE_HEARTH:
			        	playerScript.IncrementHearth();
			        	break;

					case TYPE.BANAN:
						playerScript.CollectItem(ITEM_TYPE.BANANA_ITEM_2);
						Destroy(gameObject);
						state = STATE.DISABLED;
						return; // banan is not recoverable
					
					case TYPE.COFFEE:
						playerScript.CollectItem(ITEM_TYPE.COFFEE_ITEM_3);
						state = STATE.DISABLED;
						Destroy(gameObject);
						return; // coffee is not recoverable


			        case TYPE.REMOVEABLE_STONE:
						state = STATE.DISABLED;
						Destroy(gameObject);
						return; // just remove stone from scene
			        	
			        case TYPE.KEY:
						playerScript.CollectItem(ITEM_TYPE.SPECIAL_ITEM_4);
						state = STATE.DISABLED;
						Destroy(gameObject);
						return;

			        case TYPE.BEAKER:
						playerScript.CollectItem(ITEM_TYPE.COFFEE_ITEM_3);
						state = STATE.DISABLED;
						Destroy(gameObject);
						return;

			        case TYPE.COIN:
						playerScript.CollectItem(ITEM_TYPE.BANANA_ITEM_2);
						state = STATE.DISABLED;
						Destroy(gameObject);
						return;

			        default:
			            Debug.LogError("wrong cheese type");
			            break;
			    }
			    
			    // Recoverable types, including unknown ones after the error log, are hidden by
			    // scaling to zero instead of being destroyed.
			    state = STATE.DISABLED;
				scaling = 0;
				transform.localScale = new Vector3(0, 0);

			updateHelpTime();

			// With helpReturnTime 5, a bomb returns after 5 to 9 seconds, a heart after 7.5 to
			// 11.5, and any other type after 4.5 to 8.5.
			float returnTime = 1.0f;
			
			if (type == TYPE.CHEESE_BOMB_ITEM1) {
				returnTime = Random.Range(helpReturnTime, helpReturnTime + 4.0f);
			} else if (type == TYPE.CHEESE_HEARTH) {
				returnTime = Random.Range(1.5f * helpReturnTime, 1.5f * helpReturnTime + 4.0f);
			} else {
				returnTime = Random.Range(2.0f + helpReturnTime/2.0f, 6.0f + helpReturnTime/2.0f);
			}
			Invoke("StartRecovery", returnTime); 
		}
	}

	public static void resetHelpStartTime() {
		lastTime = Time.realtimeSinceStartup;
	}
	
	private static void updateHelpTime() {

		float now = Time.realtimeSinceStartup;
		// A 150 second gap lowers the base by 0.05 and a 30 second gap raises it by 0.04; gaps
		// over 200 count as 200, and gaps from 50 to 100 change nothing.
		float dt = now - lastTime;
		lastTime = now;
		if (dt > 100) {
			if (dt > 200) {
				dt = 200;
			}
			helpReturnTime -= (dt - 100) / 1000f;
		} else if (dt < 50) {
			helpReturnTime += (50 - dt) / 500f;
		}
		if (helpReturnTime < 5f) {
			helpReturnTime = 5f;
		} else if (helpReturnTime > 20) {
			helpReturnTime = 20f;
		}
		if (gameDifficulty == 0) {
			helpReturnTime = 4f;
		}
		if (gameDifficulty == 1) {
			helpReturnTime = 5f;
		}
		Debug.Log("helpReturnTime "+helpReturnTime);
	}

}
