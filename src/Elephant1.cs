/*
 * Runs an elephant that asks for coffee, takes it as an item, and then carries the player to the
 * next level. coffeeState orders the stages: NO_COFFEE until TakeItem accepts COFFEE_ITEM_3,
 * COFFEE_RECEIVED while the elephant says thanks, READY_TO_FLY once the last thank-you line swaps
 * the colliders, and FLYING once the player touches the end collider. getNextMessage picks a line
 * from talkState within the current stage. OnTriggerEnter2D and FixedUpdate hand off to the base
 * handlers except in the flying stages, where FixedUpdate moves the elephant up to the target
 * height and then loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elephant1 : Talker
{
    private enum COFFEE_STATE
    {
        NO_COFFEE = 0,
        COFFEE_RECEIVED,
        READY_TO_FLY,
        FLYING
    }

    /// <summary>
    /// Object handed to the tiger through tigerScript.GiveItem when the coffee item is accepted.
    /// </summary>
    public GameObject coffee;
    /// <summary>
    /// Copy of the tiger that sits on the elephant's back. It is hidden at start and shown when the
    /// player's tiger is hidden on boarding.
    /// </summary>
    public GameObject sittingTiger; 

    protected Vector2 originalPosition;
    public Transform flyTargetlPosition;

    private COFFEE_STATE coffeeState;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        // Needs at least two BoxCollider2D components on this object. Index 1 is the end collider
        // used for boarding, and it stays off until the elephant is ready to fly.
        GetComponents<BoxCollider2D>()[1].enabled=false; // disable end collider
        sittingTiger.SetActive(false);
        originalPosition = transform.position;
	}

    override protected string getNextMessage( bool newCollision)
    {
        if (coffeeState == COFFEE_STATE.NO_COFFEE)
        {
            // A first meeting plays steps 0 through 6 in order. Once step 4 has set allreadyMeet,
            // each new collision jumps straight to 6 for one reminder line, and any step of 7 or
            // more returns null.
            if(newCollision)
            {
                if (allreadyMeet)
                    talkState = 6;
                else
                    talkState = 0;
            }
            
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Denn alten Meister des Käse suchst du?",
                                        "You are looking for the old master of cheese?");
            }
            if (talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Der soll angeblich irgendwo auf der nächsten Insel leben.",
                                        "He's supposed to live on the next island somewhere.");
            }
            if (talkState == 2)
            {
                talkState++;
                return MultiLanguage.get("Ich würde dich ja gerne zur Insel fliegen,",
                    "I would like to fly you to this island,");
            }
            if (talkState == 3)
            {
                talkState++;
                return MultiLanguage.get("Aber ohne Kaffee kann ich nicht fliegen!", 
                    "But without coffee I can not fly.");
            }
            if (talkState == 4)
            {
                talkState++;
                allreadyMeet = true;

                return MultiLanguage.get("Gehe zurück und unter diesem Baum hindurch bis du eine Bar findest!",
                    "Go back! Walk under my tree and search until you find a coffee bar!");
            }
            if (talkState == 5)
            {
                talkState++;
                allreadyMeet = true;
                return MultiLanguage.get("Nimm genug explosiven Käse mit!",
                                        "Take enough explosive cheese with you!");
            }
            if (talkState == 6)
            {
                talkState++;
                allreadyMeet = true;
                return MultiLanguage.get("Eine kleine Tasse Kaffee ist alles was ich brauche!",
                    "A small cup of coffee is all I need!");
            }
            return null;        
        }

        if (coffeeState == COFFEE_STATE.COFFEE_RECEIVED)
        {
            // TakeItem clears allreadyMeet, so the thank-you sequence starts at 0 on the next new
            // collision. A later new collision jumps to 3, which repeats the boarding line.
            if(newCollision)
            {
                if (allreadyMeet)
                    talkState = 3;
                else
                    talkState = 0;
            }
            
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Danke für den Kaffee!",
                                        "Thank you for the coffee!");
            }
            if (talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Jetzt habe ich meine Punkte zurück und kann wieder fliegen!",
                                        "Now I got my green spots back and can fly again!");
            }
            if (talkState == 2)
            {
                talkState++;
                return MultiLanguage.get("Lass uns losfliegen!",
                    "Let's go!");
            }
            if (talkState == 3)
            {
                talkState++;
                // The stage change and the collider swap happen together. Disabling collider 0 and
                // enabling collider 1 lets the next player contact reach the READY_TO_FLY branch
                // of OnTriggerEnter2D.
                coffeeState = COFFEE_STATE.READY_TO_FLY;
                allreadyMeet = true;
                GetComponents<BoxCollider2D>()[1].enabled = true; // enable end collider
                GetComponents<BoxCollider2D>()[0].enabled = false; // disable first collider
                return MultiLanguage.get("Spring auf meinen Rücken!",
                    "Jump on my back!");
            }
            return null;    
        
        }

        return null;
    }

    override public bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        // Only COFFEE_ITEM_3 is accepted. Any other item returns false and leaves the stage
        // unchanged.
        if (itemType == Cheese.ITEM_TYPE.COFFEE_ITEM_3)
        {
            tigerScript.GiveItem(coffee);
            anim.SetBool("Stop", false);
            anim.SetBool("Happy", true);

            allreadyMeet = false;
            coffeeState = COFFEE_STATE.COFFEE_RECEIVED;
            StartTalking();
            return true;
        }

        return false;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // In READY_TO_FLY only a Player-tagged collider boards. Other colliders are ignored, and
        // the base handler is not called for them.
        if(coffeeState == COFFEE_STATE.READY_TO_FLY)
        {
            if (collider.gameObject.CompareTag("Player"))
            {
                // OK REACHED
                tigerScript.DisableAndHide();
                sittingTiger.SetActive(true);
                coffeeState = COFFEE_STATE.FLYING;

                anim.SetBool("Fly", true);
            }
        }
        else
        { 
            base.OnTriggerEnter2D(collider);
        }
    }

    void FixedUpdate()
    {
        if (coffeeState == COFFEE_STATE.FLYING)
        {
            // Moves at most 0.1 units per physics step toward the target's x and y, ignoring its
            // z. For example, a target 5 units away takes about 50 steps.
            transform.position = Vector2.MoveTowards(transform.position,
                new Vector2(flyTargetlPosition.position.x, flyTargetlPosition.position.y), 0.1f);

            // Change level
            if (transform.position.y >= flyTargetlPosition.position.y-0.1f)
            {
                // Arrival is judged by height alone. Once y is within 0.1 below the target's y,
                // the sound plays at the volume stored under NoiseSlider and the FlyInTheSky scene
                // is loaded.
                AudioSource audio = GetComponent<AudioSource>();
                audio.volume = PlayerPrefs.GetFloat("NoiseSlider");
                audio.Play();
                MainMenu.LoadLevel("FlyInTheSky");
            }

        }

        else
        {
            base.FixedUpdate();
        }
    }
	
	
	
}
