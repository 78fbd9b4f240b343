/*
 * Supplies the lines of a talking elephant in the clouds, one per call to getNextMessage.
 * talkState serves as a step counter, and allreadyMeet picks a short greeting on later encounters.
 * Start only sets the animator flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElephanClowd : Talker
{
    

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", true);
	}

    override protected string getNextMessage( bool newCollision)
    {
        // A new collision restarts the sequence. A first meeting goes through steps 0 to 3 and
        // returns null at 4. After that, each new collision jumps to 5, which gives one line and
        // leaves talkState at 6, where no branch matches.
        if(newCollision)
        {
            if (allreadyMeet == true)
                talkState = 5;
            else
                talkState = 0;
        }
        
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Weiter hinauf kann ich dich nicht fliegen, ",
                                                "I cannot fly further up.");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Die Wolken sind so dicht hier, dass du darauf herum hüpfen kannst.", 
                "The clowds are so strong here, that you can jump on it.");
        }
        if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("Der Wolkenlöwen lebt ganz oben!",
                                                "The lion of the clouds is living at the top!");
        }
        if (talkState == 3)
        {
            talkState++;
            // The meeting is marked only after the last intro line, so walking off earlier replays
            // the full intro on the next new collision.
            allreadyMeet = true;
            return MultiLanguage.get("Viel Glück!", "Good luck");
        }
        if (talkState == 4)
        {
            // nix mehr zu sagen!
            return null;
        }
        if (talkState == 5)
        {
            talkState++;
            allreadyMeet = true;
            return MultiLanguage.get("Mehr Glück das nächste mal!", "More luck for the next try!");
        }
        
        return null;
        
    }
	
}
