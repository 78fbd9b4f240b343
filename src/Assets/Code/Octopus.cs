/*
 * A character asks for a cheese and opens a door after getting it. TakeItem accepts the item,
 * hands the cheese object to the tiger, lets the door fall by raising its gravity and queues
 * talking. The next getNextMessage call then plays the door animation, switches to DONE and
 * returns null, so no text shows. MoveDone clears the animation flag half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Octopus : Talker
{
    public GameObject cheese;
    public GameObject door;

    enum STATE { IDLE, CHEESE, DONE}

    private STATE state;

    override protected string getNextMessage(bool newCollision)
    {
        if (state == STATE.IDLE)
        {
            if (newCollision)
            {
                // Both branches reset to 0, so each new collision repeats the request while idle.
                if (allreadyMeet)
                {
                    talkState = 0;
                }
                else
                {
                    talkState = 0;
                }
            }
            if (talkState == 0)
            {
                talkState++;
                allreadyMeet = true;
                return MultiLanguage.get("Für einen Camembert öffne ich dir den Durchgang!", "One Camembert please and I open the door!");
            }
        }
        else if (state == STATE.CHEESE)
        {
            // This state change happens inside the message request and returns null, so Talker
            // logs the end of talk instead of opening the panel.
            anim.SetBool("OpenDoor", true);
            state = STATE.DONE;
            Invoke("MoveDone", 0.5f);
        }
        return null;
    }

    private void MoveDone()
    {
        anim.SetBool("OpenDoor", false);
    }

    public override bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        if (itemType == Cheese.ITEM_TYPE.BANANA_ITEM_2)
        {
            state = STATE.CHEESE;
            tigerScript.GiveItem(cheese);
            door.GetComponent<Rigidbody2D>().gravityScale = 2f;
            StartTalking();
            return true;
        }
        else
        {
            return false;
        }
    }
}
