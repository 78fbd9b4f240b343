// The grey cloud: the player that reaches its collision child is kicked back by it.
using UnityEngine;

public class GreyClowd : MonoBehaviour {
	private PlayerControlBase playerScript;

	public void SetCollision() {
		if (playerScript == null) {
			GameObject playerControl = GameObject.FindGameObjectWithTag("PlayerScript");
			playerScript = playerControl.GetComponent<TigerControl>();
			if (playerScript == null) {
				playerScript = playerControl.GetComponent<FlyingElephant>();
			}
		}
		playerScript.Kicked(transform.position);
	}
}
