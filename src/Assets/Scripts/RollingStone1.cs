/*
 * Enables the rectangle's collider only while a 0.1-unit downward ray from groundCheck hits the
 * Ground layer. The mask set in the Inspector is replaced in Start.
 */
using UnityEngine;

public class RollingStone1 : MonoBehaviour {
	public GameObject rectangle;
	public GameObject groundCheck;
	public LayerMask groundCheckLayerMask;
	private BoxCollider2D myRectCollider2D;
	
	void Start () {
		myRectCollider2D = rectangle.GetComponent<BoxCollider2D>();
		groundCheckLayerMask = 1 << LayerMask.NameToLayer("Ground"); 
	}
	
	void FixedUpdate () {
		bool grounded = Physics2D.Raycast(groundCheck.transform.position, -Vector2.up, 0.1f, groundCheckLayerMask);
		if (grounded == true) {
			myRectCollider2D.enabled = true;
		} else {
			myRectCollider2D.enabled = false;
		}
	}
}
