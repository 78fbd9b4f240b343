/*
 * Reverses the flying enemy whenever it touches an object tagged Enemy.
 */
using UnityEngine;

public class FlyingLift : FlyingEnemy {
	protected void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.CompareTag("Enemy")) {
			Flip();
		}
	}
}
