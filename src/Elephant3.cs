/*
 * Runs an elephant that starts out flying, talks the player through six lines and then carries
 * them to the CloudLion scene. state moves from IDLE_OR_TALKING to READY_TO_FLY when the last line
 * swaps the colliders, and to FLYING when a Player-tagged collider enters. Until then, trigger and
 * physics handling go to the base class. While FLYING, FixedUpdate moves the elephant toward
 * targetlPosition and loads the scene once it reaches that height.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elephant3 : Talker
{

    private enum STATE
    {
        IDLE_OR_TALKING=0,
        READY_TO_FLY,
        FLYING
    }

    public GameObject sittingTiger;
    /// <summary>
    /// Public, but Start overwrites it with the elephant's own starting x and y.
    /// </summary>
    public Vector2 targetlPosition;

    private STATE state;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        StartFlying();
        // Index 1 of the BoxCollider2D components is the end collider. It stays off until the
        // dialogue reaches its last step.
        GetComponents<BoxCollider2D>()[1].enabled=false; // disable end collider
        sittingTiger.SetActive(false);
        targetlPosition = new Vector2(transform.position.x, transform.position.y);
	}


    /// <summary>
    /// Sets both animator flags. Start calls it, so the elephant is shown flying from the
    /// beginning.
    /// </summary>
    public void StartFlying()
    {
        anim.SetBool("Fly", true);
        anim.SetBool("Happy", true);
    }

    /// <summary>
    /// Clears the flying animation and asks the tiger script to sit down.
    /// </summary>
    public void StopFlying()
    {
        anim.SetBool("Fly", false);
        tigerScript.SitDown(true);
    }


    void OnTriggerEnter2D(Collider2D collider)
    {
        if(state == STATE.READY_TO_FLY)
        {
            if (collider.gameObject.CompareTag("Player"))
            {
                // OK REACHED
                tigerScript.DisableAndHide();
                sittingTiger.SetActive(true);
                state = STATE.FLYING;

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
        if (state == STATE.FLYING)
        {
            transform.position = Vector2.MoveTowards(transform.position,
                    this.targetlPosition, 0.1f);

            // Change level
            if (transform.position.y >= targetlPosition.y - 0.1f)
            {
                // This runs once y is no lower than 0.1 below the target height. The sound uses
                // the NoiseSlider volume, and then CloudLion is loaded.
                var audio = GetComponent<AudioSource>();
                audio.volume = PlayerPrefs.GetFloat("NoiseSlider");
                audio.Play();
                MainMenu.LoadLevel("CloudLion");
            }
        }
        else
        {
            base.FixedUpdate();
        }
    }

    override protected string getNextMessage(bool newCollision)
    {
        if(newCollision)
        {
            // After a full first run, a new collision sets talkState to 10. No branch matches 10,
            // so the call returns null. Otherwise the sequence restarts at 0.
            if (allreadyMeet)
                talkState = 10;
            else
                talkState = 0;
        }
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Also wenn ich gewusst hätte,", "If I had known,");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("dass der verrückte alte Baum der alte Meister des Käse ist,", 
                                                "that the crazy old tree is the old master of cheese,");
        }
        if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("dann hätte ich dich gleich hierher geflogen!", 
                                                    "then I would have flown you right here!");
        }
        if (talkState == 3)
        {
            talkState++;
            return MultiLanguage.get("Der Wolkenlöwe ist der erste Hüter des grossen Käse.", 
                                        "The lion of the clouds is the first guardian of the big cheese.");
        }
        if (talkState == 4)
        {
            talkState++;
            return MultiLanguage.get("Lass uns zu ihm fliegen!", "Let's fly to him!");
        }
        if (talkState == 5)
        {
            talkState++;
            allreadyMeet = true;

            // Enabling collider 1 and disabling collider 0 here is what lets the next player
            // contact reach the READY_TO_FLY branch of OnTriggerEnter2D.
            state = STATE.READY_TO_FLY;
            GetComponents<BoxCollider2D>()[1].enabled = true; // enable end collider
            GetComponents<BoxCollider2D>()[0].enabled = false; // disable first collider
            return MultiLanguage.get("Spring wieder auf meinen Rücken!", "Jump on my back again!");
        }
        return null;
    }
}
