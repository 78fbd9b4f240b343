/*
 * Opens a level with a whale that carries the player in. On the first physics step it hides the
 * tiger. It then moves 20 units to the right at 0.1 per step, about 200 steps. Within 0.3 of the
 * target it places the tiger at the start marker, releases it and destroys the whale.
 */
using UnityEngine;

public class WhaleStart : MonoBehaviour {
	
	private Vector2 target_position;
	
	//playerScript:
	protected TigerControl tigerScript;
	public GameObject tigerStartPosition;
	
	
	private bool startup = false;
	
	
	protected void Start()
	{
		GameObject tigerObject = GameObject.FindGameObjectWithTag("PlayerScript");
		tigerScript = tigerObject.GetComponent<TigerControl>();
	
		// The target is fixed at Start, 20 units to the right of the starting position.
		target_position = new Vector2(transform.position.x+20,transform.position.y);
		
	}
	
	
	
	protected void FixedUpdate()
	{
		if(!startup){
			startup = true;
			tigerScript.DisableAndHide();
		}
		
		
		transform.position = Vector2.MoveTowards(transform.position, target_position, 0.1f);
		
		// The 0.3 tolerance is larger than the 0.1 step, so the check is met before the target is
		// reached.
		if(Vector2.Distance(transform.position, target_position) < 0.3f){
			Debug.Log("Start Whale"); 
			
			tigerScript.transform.position = tigerStartPosition.transform.position;
			tigerScript.ReleaseTiger();
			
			Destroy(gameObject);
		}
		
	}
	
}
