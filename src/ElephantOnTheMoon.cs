/*
 * Runs a two-item repair quest: the elephant asks for a wrench, then for oil, and then loads the
 * MoonBaseEnd scene. TakeItem advances state and hands a matching object to the tiger.
 * COFFEE_ITEM_3 counts as the wrench in any state, and BANANA_ITEM_2 counts as oil only in
 * WAIT_FOR_OIL; in WAIT it sets WrongToolReceiced to trigger a refusal line instead.
 * getNextMessage then plays the lines of the current state, and the last of these advances state
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElephantOnTheMoon : Talker
{
    private enum STATE
    {
        WAIT=0,
        TOOL_RECEIVED,
        WAIT_FOR_OIL,
        OIL_RECEIVED,
        READY_TO_FLY
    }


    public GameObject screwDriver;
    public GameObject oil;
    private STATE state;
    /// <summary>
    /// Set when BANANA_ITEM_2 arrives too early, in WAIT. It is read only on a new collision in
    /// WAIT, where it overrides the step to 10. It is cleared when that line is spoken or when any
    /// other item or state reaches TakeItem.
    /// </summary>
    private bool WrongToolReceiced;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", true);
    }

    override protected string getNextMessage(bool newCollision)
    {
        if(state == STATE.WAIT)
        {
            if (newCollision)
            {
                // Step 3 is the wrench request and step 4 returns null, so a returning player
                // hears only the request. The wrong-tool flag takes precedence over both and
                // selects step 10.
                if (allreadyMeet)
                    talkState = 3;
                else
                    talkState = 0;

                if (WrongToolReceiced)
                    talkState = 10;
            }
            
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Du wirst es nicht glauben, aber ich habe nochmals ein Raumschiff gefunden.",
                                        "You won't believe it,");
            }
            if (talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Damit bin ich dir gefolgt.", 
                    "but I have found another space ship and follewed you.");
            }
            if (talkState == 2)
            {
                talkState++;
                return MultiLanguage.get("Leider habe ich im Moment eine Panne!",
                                        "Sadly, the space ship is now a bit broken!");
            }
            if (talkState == 3)
            {
                talkState++;
                allreadyMeet = true;
                return MultiLanguage.get("Hast du zufälligerweise einen Schraubenschlüssel dabei?", 
                    "Do you happen to have a wrench with you?");
            }
            if (talkState == 4)
            {
                return null;
            }
            // After this line talkState is 11, which no branch matches, so further calls return
            // null until a new collision.
            if (talkState == 10)
            {
                talkState++;
                WrongToolReceiced = false;
                return MultiLanguage.get("Das ist gut gemeint, aber im Moment brauche ich einen Schraubenschlüssel!", 
                    "Good Idee, but right now I need a wrench!");
            }
            return null;
        }
        if (state == STATE.TOOL_RECEIVED)
        {
            // Every new collision replays the thank-you sequence from 0, until step 3 moves state
            // to WAIT_FOR_OIL.
            if (newCollision)
            {
                    talkState = 0;
            }
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Danke für den Schraubenschlüssel!", "Thanks for the wrench!");
            }
            if (talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Damit kriegen wir das Raumschiff wieder hin!",
                                        "Now, I can repair the space ship!");
            }
            if (talkState == 2)
            {
                talkState++;
                return MultiLanguage.get("Kannst du auch noch eine Kanne Öl auftreiben?", 
                    "Could you also get me some oil please?");
            }
            if (talkState == 3)
            {
                talkState++;
                state = STATE.WAIT_FOR_OIL;
             
                return MultiLanguage.get("Damit sollte das Raumschiff aufhören zu quietschen.", 
                    "Oil stops the squeaking of the space ship!");
            }
            return null;
        }
        if (state == STATE.WAIT_FOR_OIL)
        {
            if (newCollision)
            {
                // Each new collision repeats the oil request once. Later calls return null.
                talkState = 0;
            }
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Konntest du eine Kanne Öl auftreiben?",
                    "Could you get me some oil?");
            }
            return null;
        
        }
        // There is no reset on collision here. TakeItem has already set talkState to 0, so the two
        // lines play, and the next call sets READY_TO_FLY and loads MoonBaseEnd two seconds later.
        if (state == STATE.OIL_RECEIVED)
        {
            
            if (talkState == 0)
            {
                talkState++;
                return MultiLanguage.get("Jetzt sind wir bereit für den Abflug!", "We are ready for take off!");
            }
            if (talkState == 1)
            {
                talkState++;
                return MultiLanguage.get("Das wurde auch Zeit!", "It's time for boarding!");
            }
            state = STATE.READY_TO_FLY;
            Invoke("ChangeLevel", 2);
            return null;
        
        }
        
        return null;
        
    }

    private void ChangeLevel()
    {
        Application.LoadLevel("MoonBaseEnd");

    }

    /// <summary>
    /// Returns true only when an item is used up. A too-early BANANA_ITEM_2 still starts talking
    /// but returns false.
    /// </summary>
    override public bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        if (itemType == Cheese.ITEM_TYPE.COFFEE_ITEM_3)
        {
            // This branch does not check state, so it sets TOOL_RECEIVED from any state, including
            // later ones.
            tigerScript.GiveItem(screwDriver);
            allreadyMeet = false;
            state = STATE.TOOL_RECEIVED;
            WrongToolReceiced = false;
            talkState = 0;
            StartTalking();
            return true;
        }
        else if (itemType == Cheese.ITEM_TYPE.BANANA_ITEM_2)
        {
            // when oil also banana works ... 
            if (state == STATE.WAIT_FOR_OIL)
            {            
                tigerScript.GiveItem(oil);
                allreadyMeet = false;
                state = STATE.OIL_RECEIVED;
                talkState = 0;
                WrongToolReceiced = false;
                StartTalking();
                return true;
            }
            else if (state == STATE.WAIT)
            {
                // when receiving too early... answer with the wrong tool message
                WrongToolReceiced = true;
                talkState = 0;
                StartTalking();
                return false;
            }
            // BANANA_ITEM_2 in any state other than WAIT and WAIT_FOR_OIL falls through to return
            // false with the flag cleared.
            WrongToolReceiced = false;
        }
        WrongToolReceiced = false;
        return false;
    }


    void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
