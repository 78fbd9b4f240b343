/*
 * Turns the body back toward zero rotation with a spring torque and damps its spin.
 */
using UnityEngine;

public class IceMontain : MonoBehaviour {

	private Rigidbody2D myRigidbody2D;
	
	public float torge = 100f;
	public float corr = 0.1f;
	
	
	
	
	// Use this for initialization
	void Start () {
	
		myRigidbody2D = GetComponent<Rigidbody2D>();
		
	}
	
	void FixedUpdate () {

		// rotation.z is the quaternion component sin(angle/2). With torge 100, z 0.1 and
		// angularVelocity 20: f = -10 - 2 = -12.
		float f = -torge*transform.rotation.z-corr*myRigidbody2D.angularVelocity;
		myRigidbody2D.AddTorque(f);

		}
}
