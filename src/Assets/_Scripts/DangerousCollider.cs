/*
 * Defines FixedEnemy, a stationary hazard that reacts to its trigger. On a Player contact it looks
 * up the recovery point and the player's control script, trying TigerControl first and
 * FlyingElephant second on the same tagged object. It then either catches the player back to the
 * recovery point or kicks them away from this object's position, as catchNotKick decides. A
 * PlayerHand contact catches the player whatever catchNotKick says, and a bomb destroys the hazard
 * only when catchNotKick is set.
 */
using UnityEngine;

public class FixedEnemy : MonoBehaviour {
	public GameObject recoveryPoint;
	protected PlayerControlBase playerScript;
    /// <summary>
    /// When true, contact returns the player to the recovery point instead of kicking, and bombs
    /// can also destroy this object.
    /// </summary>
    public bool catchNotKick = false;

	protected void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Player")) {
			if (recoveryPoint == null) {
				recoveryPoint = GameObject.Find("RecoveryPoint");
				if (recoveryPoint == null) {
					Debug.Log("No Empty Object named RecoveryPoint found");
				}
			}
			if (playerScript == null) {
                GameObject playerControl = GameObject.FindGameObjectWithTag("PlayerScript");
 	            playerScript = playerControl.GetComponent<TigerControl>();
		    }
            // Second lookup on the same tagged object, used when it carries FlyingElephant instead
            // of TigerControl.
            if(playerScript == null) {
                GameObject playerControl = GameObject.FindGameObjectWithTag("PlayerScript");
                playerScript = playerControl.GetComponent<FlyingElephant>();
            }
            if (playerScript != null) {
                if(catchNotKick) {
                    playerScript.Catched(recoveryPoint.transform.position);
                } else {
                    playerScript.Kicked(this.transform.position);
                }
			} else {
				Debug.Log("No Control Script found");
			}

		} else if (collider.gameObject.CompareTag("PlayerHand")) {
			if (recoveryPoint == null) {
				recoveryPoint = GameObject.Find("RecoveryPoint");
				if (recoveryPoint == null) {
					Debug.Log("No Empty Object named RecoveryPoint found");
				}
			}
			if (playerScript == null) {
				GameObject playerControl = GameObject.FindGameObjectWithTag("PlayerScript");
				playerScript = playerControl.GetComponent<TigerControl>();
			}
			if (playerScript != null) {
				playerScript.Catched(recoveryPoint.transform.position);
			}
		} else if (collider.gameObject.CompareTag("bomb") && catchNotKick) {
            Destroy(gameObject, 0.01f);
        }
	}
}
