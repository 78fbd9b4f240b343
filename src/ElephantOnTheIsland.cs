/*
 * Gives a fixed set of hints about searching the island's jungle alone, advancing talkState by one
 * line per call. Start sets the animator flags, and FixedUpdate just forwards to the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElephantOnTheIsland : Talker
{
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", true);
    }

    void FixedUpdate()
    {
        base.FixedUpdate();
    }

    override protected string getNextMessage(bool newCollision)
    {
        if(newCollision)
        {
            // A first meeting plays all five lines, steps 0 to 4. allreadyMeet is set on the last
            // one, so later meetings start at 2 and play three lines. From step 5 on, the method
            // returns null.
            if (allreadyMeet)
                talkState = 2;
            else
                talkState = 0;
        }
        
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Wie gesagt, lebt der alte Meister des Käse im Dschungel auf dieser Insel.",
                                    "The old master of cheese lives in the jungle on this island");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Leider weiss ich nicht so genau wo.", 
                "Unfortunately I do not know exactly where.");
        }
        if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("Du wirst alleine suchen müssen,",
                                    "You will have to search alone,");
        }
        if (talkState == 3)
        {
            talkState++;
            return MultiLanguage.get("weil ich im Dickicht des Dschungels nicht fliegen kann.",
                                    "because I can not fly in the jungle.");
        }
        if (talkState == 4)
        {
            // It's enough. Continue without asking
            talkState++;
            // Set only after the full first run, so walking off earlier keeps the next meeting at
            // step 0.
            allreadyMeet = true;

            return MultiLanguage.get("Viel Spass!", "Have fun!");
        }

        return null;
    }
}
