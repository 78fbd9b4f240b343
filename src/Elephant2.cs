/*
 * Gives two lines about the old master of cheese and a parting line, then loads the MasterOfCheese
 * scene from inside getNextMessage. Start only sets the animator flags, and FixedUpdate just
 * forwards to the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elephant2 : Talker
{
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Happy", true);
        anim.SetBool("Fly", false);
    }

    void FixedUpdate()
    {
        base.FixedUpdate();
    }

    override protected string getNextMessage( bool newCollision)
    {
        // Later meetings start at 2, so they skip straight to the parting line. Any call after
        // step 2 loads the scene and returns null.
        if(newCollision)
        {
            if (allreadyMeet)
                talkState = 2;
            else
                talkState = 0;
        }
        
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Der alte Meister des Käse lebt im Dschungel auf dieser Insel.",
                                    "The old master of cheese is living in the jungle on this island");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Du wirst ihn im nächsten Level finden.", "You will find him in the next level.");
        }
        if (talkState == 2)
        {
            // It's enough. Continue without asking
            talkState++;
            allreadyMeet = true;
            return MultiLanguage.get("Viel Glück!", "Good luck!");
        }

        MainMenu.LoadLevel("MasterOfCheese");

        return null;
    }
}
