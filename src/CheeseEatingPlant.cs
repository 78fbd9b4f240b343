using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plant that swallows the thrown cheese and pays back with a coin. The state field decides where a
/// new conversation starts.
/// </summary>
public class CheeseEatingPlant : Talker
{
    private enum EState
    {
        EXPECT_CHEESE,          //user have to throw chees into the mouth
        GIVE_COIN,              //after eating the cheese send you the coint
        COIN_DONE               //finsihed conversation
    }
    private EState state;
    public GameObject cheese;
    public GameObject coin;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("Stop", true);
	}

    private void moveMouthBack()
    {
        anim.SetBool("Stop", true);
    }

    /// <summary>
    /// On a new collision the start step comes from state: 0 on the first meeting, 1 to skip the
    /// introduction, 5 after eating, and 10 once the coin is given.
    /// </summary>
    override protected string getNextMessage( bool newCollision)
    {
        if(newCollision)
        {
            if(state == EState.EXPECT_CHEESE)
            {
                if (allreadyMeet)
                    talkState = 1;
                else
                    talkState = 0;
            }
            else if (state == EState.GIVE_COIN)
            {
                talkState = 5;
            }
            else
                talkState = 10;
        }

        
        if (talkState == 0)
        {
            talkState++;
            allreadyMeet = true;
            return MultiLanguage.get("Ich bin eine käsefressende Pflanze!", "I am a cheese eating plant,");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Camembert habe ich am liebsten!", "and I like French Camembert!");
        }
        // Step 2 keeps returning null, so the talk stays here until TakeItem changes state.
        if (talkState == 2)
        {
            //do nothing wait for user input...
            return null;
        }
        if (talkState == 5)
        {
            talkState ++;
            return MultiLanguage.get("Das war Lecker!", "That tastes great!");
        }
        if (talkState == 6)
        {
            //Give the item
            talkState++;
            
            // The coin is given before state becomes COIN_DONE. Later collisions start at step 10.
            // Step 6 is only reached again through GIVE_COIN, which only TakeItem sets.
            GiveItem(coin, Cheese.ITEM_TYPE.COFFEE_ITEM_3, true);
            
            //Move mouh back
            Invoke("moveMouthBack", 0.5f);
            //Change State
            state = EState.COIN_DONE;

            return MultiLanguage.get("Nimm diese Münze als Dank!", "Take this coin!");
        }
        if (talkState == 10)
        {
            talkState++;
            return MultiLanguage.get("Ein Käse ist genug!", "One cheese is enough!");
        }

        return null;
        
    }

    /// <summary>
    /// Only BANANA_ITEM_2 is accepted here. State is set before StartTalking, so the talk it starts
    /// sees GIVE_COIN.
    /// </summary>
    override public bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        if (itemType == Cheese.ITEM_TYPE.BANANA_ITEM_2)
        {
            tigerScript.GiveItem(cheese);
            anim.SetBool("Stop", false);
            state = EState.GIVE_COIN;
            StartTalking();
            return true;
        }

        return false;
    }
	
}
