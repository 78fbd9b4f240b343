/*
 * A monkey character asks for a banana and starts a lift once it gets one. TakeItem accepts the
 * item, switches to the thanks state and queues a conversation. Talker then calls getNextMessage
 * to walk the states. The thanks line schedules startLift one second later and moves to RUN_LIFT,
 * where no further lines are returned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Monkey : Talker
{
    private enum MONKEY_STATE {WAIT_FOR_BANANAS, THANS_FOR_THE_BANANAS, RUN_LIFT};
    private MONKEY_STATE monkeyState;
    public GameObject banana;

    /// <summary>
    /// Declaring FixedUpdate here hides Talker.FixedUpdate, so this base call is what keeps the
    /// input handling and text reveal running.
    /// </summary>
    void FixedUpdate ()
    {
        base.FixedUpdate();
    }

    override protected string getNextMessage(bool newCollision)
    {
        // While waiting, every fresh collision restarts at talkState 0, so each approach replays
        // both lines; after the second line talkState is 2 and null ends the talk.
        if( monkeyState == MONKEY_STATE.WAIT_FOR_BANANAS)
        {
            if( newCollision)
            {
                talkState = 0;
            }
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Eine Banane bitte!", "Banana please!");
            }
            else if( talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Mit leerem Bauch drehe ich keine Kurbeln für den Lift!", "With empty stomach I do not rotate cranks for the elevator");
            }
        }
        else if( monkeyState == MONKEY_STATE.THANS_FOR_THE_BANANAS)
        {
            if (talkState == 0)
            {
                talkState++;
                // The state changes now, before the delayed lift start, so any later call falls
                // through to null.
                Invoke("startLift", 1f);
                monkeyState = MONKEY_STATE.RUN_LIFT;
                return MultiLanguage.get("Danke!", "Thanks!");
            }
        }
        return null;
    }

    void startLift()
    {
        anim.SetBool("RunLift", true);
        // The lift is looked up by name each time, so the scene needs an object called "Lift1"
        // with a Lift component.
        GameObject lift = GameObject.Find("Lift1");
        Lift liftScript = lift.GetComponent<Lift>();
        liftScript.StartLift();
    }

    public override bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        // On acceptance talkState goes back to 0 so the thanks line is first; StartTalking only
        // sets a pending flag, and Talker opens the panel once the tiger is ready.
        if( itemType == Cheese.ITEM_TYPE.BANANA_ITEM_2)
        {
            tigerScript.GiveItem(banana);
            anim.SetBool("Stop", false);
            anim.SetTrigger("TakeItem");
            talkState = 0;
            monkeyState = MONKEY_STATE.THANS_FOR_THE_BANANAS;
            StartTalking();
            return true;
        }
        else
        {
            return false;
        }
    }
}
