/*
 * Sends the player back to a recovery point when it falls into the swamp, and plays a splash where
 * it entered. Awake looks up the recovery point and the player's controllers. Each entry by the
 * player calls the tiger's swamp handler, the car's catch handler, or both if both exist.
 */
using UnityEngine;

public class Swamp : MonoBehaviour {

	public GameObject recoveryPoint;

	private TigerControl tigerScript;
	private Car car;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	void Awake () {
		
		// A point set in the Inspector takes precedence, and the scene's "RecoveryPoint" object is
		// the fallback.
		if(recoveryPoint == null){
			recoveryPoint = GameObject.Find("RecoveryPoint");
		}
		
		GameObject playerObject = GameObject.FindGameObjectWithTag("PlayerScript");
		tigerScript = playerObject.GetComponent<TigerControl>();
		car = playerObject.GetComponent<Car>();
	}
	
	
	
	private void OnTriggerEnter2D(Collider2D collider) {
		if(collider.gameObject.CompareTag("Player")){
			GameObject splash = GameObject.Find("Splash");
			ParticleSystem particleSystem = splash.GetComponent<ParticleSystem>();
			// The splash takes the player's x and keeps its own height, and the two-argument
			// Vector3 sets z to 0.
			splash.transform.position = new Vector3(collider.transform.position.x, splash.transform.position.y);
			particleSystem.Play();
			
			
			if(tigerScript != null) {
				tigerScript.FallIntoSwamp(recoveryPoint.transform.position);
			}
			
			if(car != null) {
				car.Catched(recoveryPoint.transform.position);
			}
		}
	}
	
}
