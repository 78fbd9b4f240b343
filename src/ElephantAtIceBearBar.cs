/*
 * Talks about the bar's coffee and the pyramid, then schedules the RoadTrip scene one second after
 * the dialogue runs out. startTalking only sets the inherited talkingPending flag. Start sets the
 * animator flags, and FixedUpdate forwards to the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElephantAtIceBearBar : Talker
{
    private bool startTalkTrigger;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", true);
    }

    public void startTalking()
    {
        talkingPending = true;
    }
   
    void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void moveToNextLevel()
    {
        MainMenu.LoadLevel("RoadTrip");
    }

    override protected string getNextMessage(bool newCollision)
    {
        if (newCollision)
        {
            // Later meetings start at 2, the pyramid line. This class never sets allreadyMeet, so
            // whether that branch runs rests on the base.
            if (allreadyMeet)
                talkState = 2;
            else
                talkState = 0;
        }

        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Du hast mir nicht gesagt, dass es hier so leckeren Kaffee gibt.",
                                    "You didn't tell me anything about the great coffee at this place.");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Sonst hätte ich dich hierher geflogen.",
                                    "Flying to this place had been much easier.");
        }
        if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("Aber jetzt lass uns zu dieser Pyramide fliegen!",
                                    "But now, let us fly to the pyramide in the desert.");
        }
        // Each call past step 2 schedules another moveToNextLevel.
        Invoke("moveToNextLevel", 1);
        return null;

    }
}
