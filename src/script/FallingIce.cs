/*
 * Holds the ice in place as a kinematic body until the player's x position passes its own. Then it
 * plays its sound at the saved noise volume once and hands the body to physics so it falls.
 */
using UnityEngine;

public class FallingIce : FixedEnemy {


	
	protected GameObject player;
	private Rigidbody2D myRigidbody2D;
	

	public GameObject fallingStoneTrigger;
	
    protected AudioSource audioSource;

	private void Awake(){


		player = GameObject.FindGameObjectWithTag("PlayerScript");
		myRigidbody2D = GetComponent<Rigidbody2D>();
		// Kinematic bodies ignore gravity, so the ice hangs until FixedUpdate releases it.
		myRigidbody2D.isKinematic= true;
		
		catchNotKick = true;
		
	}


	private void FixedUpdate () {
	
		// Once isKinematic is cleared the whole check is skipped, so the sound and the drop happen
		// only once.
		if(myRigidbody2D.isKinematic){
			if(player != null){
				if(player.transform.position.x > transform.position.x){
                    AudioSource audioSource = GetComponent<AudioSource> ();
                    audioSource.volume = PlayerPrefs.GetFloat ("NoiseSlider");
                    audioSource.Play ();

                    myRigidbody2D.isKinematic= false;
					
				}
			}
			
		}
	}


}
