/*
 * Runs a lava tube on a timed loop of smoke, then harmless flame, then a burning phase that sends
 * the player to a recovery point. Awake starts the loop after StartTime, and each step schedules
 * the next with Invoke. With the defaults, smoke 1.5s, flame 0.5s, RunTime 1s and StopTime 2s give
 * a 5s cycle. The collider is enabled only while fireActive is true.
 */
using UnityEngine;


public class LavaTube : MonoBehaviour {



	public GameObject fire;
	public GameObject smoke;

	private ParticleSystem partivelSystemFire;
	private ParticleSystem partivelSystemSmoke;

	public GameObject recoveryPoint;

	private TigerControl tigerScript;
	private Car carScript;


	public bool fireActive = false;
	
	private BoxCollider2D boxCollider;
	
	/// <summary>
	/// Delay in seconds before the first smoke phase.
	/// </summary>
	public float StartTime = 5.0f;
	/// <summary>
	/// Pause after the fire stops before the smoke starts again.
	/// </summary>
	public float StopTime = 2.0f;
	/// <summary>
	/// How long the fire can catch the player.
	/// </summary>
	public float RunTime = 1.0f;
	
	

	// Use this for initialization
	void Awake () {
		
		partivelSystemFire = fire.GetComponent<ParticleSystem>();
		partivelSystemSmoke = smoke.GetComponent<ParticleSystem>();
		boxCollider = GetComponent<BoxCollider2D>();
		
		if(recoveryPoint == null){
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		
		GameObject car = GameObject.Find("TigerCar");
		if(car != null){
			carScript = car.GetComponent<Car>();
		}
		// Only one of carScript and tigerScript is set: the car if a "TigerCar" object exists,
		// otherwise the tiger controller.
		if(car == null){
			GameObject playerObject = GameObject.FindGameObjectWithTag("PlayerScript");
			tigerScript = playerObject.GetComponent<TigerControl>();
		}
		
		
		// Disabled until StartFire, so the player can pass safely during the smoke and early
		// flame.
		boxCollider.enabled = false;
		
		Invoke("StartSmoke",StartTime);
	}


	void OnTriggerEnter2D(Collider2D collider) {
		if(fireActive){
			
			if(collider.gameObject.CompareTag("Player") && carScript != null){
				carScript.Catched(recoveryPoint.transform.position);
			}
			
			if(collider.gameObject.CompareTag("Player") && tigerScript != null){
				tigerScript.Catched(recoveryPoint.transform.position);
				
			}
		}
		
	}

	//SMOKE!
	private void StartSmoke(){
			
		partivelSystemSmoke.Play();
		
		Invoke("StartFirePre",1.5f);
	}
	
	private void StartFirePre(){
		partivelSystemSmoke.Stop();
		partivelSystemFire.Play();
		// The flame shows for 0.5s before it can catch the player, which gives a visible warning.
		Invoke("StartFire",0.5f);
	}
	

	private void StartFire(){
		fireActive = true;
		boxCollider.enabled = true;
		partivelSystemSmoke.Stop();
		partivelSystemFire.Play();
		Invoke("StopFire",RunTime);
	}
	
	private void StopFire(){
		fireActive = false;
		boxCollider.enabled = false;
		partivelSystemFire.Stop();
		Invoke("StartSmoke",StopTime);
		
	}


}
