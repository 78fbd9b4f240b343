/*
 * A base class for characters that talk when the player walks into their trigger. Subclasses
 * supply lines through getNextMessage and usually advance talkState. Talker shows each line in one
 * shared panel, revealing it a character at a time from FixedUpdate. A click finishes the line or
 * asks for the next one, and a null reply closes the panel and releases the tiger. StartTalking
 * defers a conversation until the tiger is ready, and GiveItem queues an object that is handed to
 * the tiger when the current line finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Talker : MonoBehaviour
{
    private enum MOUSE { UP, CLICKED, DOWN };

    /// <summary>
    /// Static, so every talker shares the panel found by the first Awake; if no object has the
    /// MessagePanel tag it stays null and all talking is skipped.
    /// </summary>
    private static GameObject messagePanel;
    private static Text messageText;

    protected TigerControl tigerScript;
    private bool active = false;
    private string actualText;
    private int actualIndex;
    private float delay;
    protected int talkState;
    public bool TalkIfTigerRight = true;
    public bool TalkIfTigerLeft = true;
    /// <summary>
    /// Set once a finished line has stopped the animation and handed over any pending item, so that
    /// step runs once per line.
    /// </summary>
    private Boolean stopTriggerSentFlag = false;
    protected Boolean allreadyMeet = false;
    protected Boolean talkingPending = false;
    /// <summary>
    /// Click state moves from UP to CLICKED on a press, from CLICKED to DOWN when consumed, and
    /// from DOWN back to UP on release, so a held button or key counts as one click.
    /// </summary>
    private MOUSE mouse = MOUSE.UP;
    private GameObject giveItemObj;
    private Cheese.ITEM_TYPE giveItemType;
    private Boolean copyGiveItem;
    private Boolean givePending = false;

    protected Animator anim;

    protected void Awake()
    {
        GameObject player = GameObject.FindGameObjectWithTag("PlayerScript");
        tigerScript = player.GetComponent<TigerControl>();
        anim = GetComponent<Animator>();
        if (messagePanel == null)
        {
            messagePanel = GameObject.FindGameObjectWithTag("MessagePanel");
            if (messagePanel != null)
            {
                messageText = GameObject.Find("MessageText").GetComponent<Text>();
                messagePanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The receiver is registered again before the item is passed, so the tiger's answer comes back
    /// to this talker.
    /// </summary>
    private void stopTalkingAndGiveThingsIfPending()
    {
        stopTriggerSentFlag = true;
        stopTalking();
        if( givePending)
        {
            tigerScript.RegisterItemReceiver(this);
            tigerScript.TakeItem(giveItemObj, giveItemType, copyGiveItem);
            givePending = false;
        }
    }

    private bool GetKeyOrMousePressed()
    {
        return Input.GetMouseButton(0) || Input.anyKeyDown;
    }

    private Boolean GetMouseClicked()
    {
        if (mouse == MOUSE.CLICKED)
        {
            mouse = MOUSE.DOWN;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ResetMouseClick()
    {
        // Drops an unconsumed click when a new line opens, so the press that closed the last line
        // cannot skip the next one.
        if (mouse == MOUSE.CLICKED)
        {
            mouse = MOUSE.DOWN;
        }
    }

    private void UpdateMouse()
    {
        if ( mouse == MOUSE.UP)
        {
            if ( GetKeyOrMousePressed())
            {
                mouse = MOUSE.CLICKED;
            }
        }
        else if( mouse == MOUSE.DOWN)
        {
            if ( ! GetKeyOrMousePressed())
            {
                mouse = MOUSE.UP;
            }
        }
    }

    protected void FixedUpdate()
    {
        UpdateMouse();
        if (active)
        {
            if (actualIndex < actualText.Length)
            {
                // A click mid-line shows the whole line and runs the stop-and-give step at once.
                if (GetMouseClicked() && IsAdditionalThingReady())
                {
                    actualIndex = actualText.Length;
                    messageText.text = actualText;
                    stopTalkingAndGiveThingsIfPending();
                }
                else
                {
                    // Inside FixedUpdate, deltaTime is the fixed step; with a 0.02 s step each
                    // call exceeds 0.01, so exactly one character appears per step, 50 per second.
                    delay += Time.deltaTime;
                    if (delay > 0.01f)
                    {
                        delay = 0;
                        actualIndex++;
                        messageText.text = actualText.Substring(0, actualIndex);
                    }
                }
            }
            else 
            {
                // wait for mouse click
                if ( !stopTriggerSentFlag)
                {
                    // The first step after a line is complete stops the animation and gives any
                    // item; only a later click moves on.
                    stopTalkingAndGiveThingsIfPending();
                }
                else if( GetMouseClicked() && IsAdditionalThingReady())
                {
                    closeMessagePanel();
                }
            }

        }
        else
        {
            if (talkingPending)
            {
                // A missing tiger script does not block the pending talk.
                if( tigerScript == null || tigerScript.IsReadyToTalk())
                {
                    talkingPending = false;
                    StartPendingTalking();
                }
            }
        }
    }

    virtual protected bool IsAdditionalThingReady()
    {
        return true;
    }

    protected void StartTalking()
    {
        talkingPending = true;
    }

    /// <summary>
    /// Follows the same path as a trigger entry but skips the failed-state and direction checks.
    /// </summary>
    private void StartPendingTalking()
    {
        if (messagePanel == null)
        {
            Debug.Log("Canvas disabled");
            return;
        }
        string message = getNextMessage(true);
        if (message != null)
        {
            if (tigerScript != null)
            {
                // Passes true when this talker is to the right of the tiger.
                tigerScript.SitDown(transform.position.x > tigerScript.transform.position.x);
                tigerScript.RegisterItemReceiver(this);
            }
            openMessagePanel(message);
        }
        else
        {
            Debug.Log("End of Talk");
        }
    }


    protected void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            if( tigerScript!=null && tigerScript.state == TigerControl.STATE.FAILED)
            {
                Debug.Log("Do not talk if failed");
                return;
            }
            if (!TalkIfTigerRight)
            {
                if (collider.gameObject.transform.position.x > transform.position.x)
                {
                    Debug.Log("Do not talk if right");
                    return;
                }
            }
            if (!TalkIfTigerLeft)
            {
                if (collider.gameObject.transform.position.x < transform.position.x)
                {
                    Debug.Log("Do not talk if left");
                    return;
                }
            }
            if (messagePanel == null)
            {
                Debug.Log("Canvas disabled");
                return;
            }
            string message = getNextMessage( true);
            if (message != null)
            {
                if (tigerScript != null)
                {
                    tigerScript.SitDown(transform.position.x > tigerScript.transform.position.x);
                    // The receiver is registered again after the if, so the tiger can offer items
                    // even to a character with nothing to say.
                    tigerScript.RegisterItemReceiver(this);
                }
                openMessagePanel(message);
            }
            else
            {
                Debug.Log("End of Talk");
                
            }
            if (tigerScript != null)
            {
                tigerScript.RegisterItemReceiver(this);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            if (tigerScript != null)
            {
                // Leaving the trigger clears the receiver, so items can only be offered while in
                // range.
                tigerScript.RegisterItemReceiver(null);
            }
        }
    }

    public void openMessagePanel( string text)
    {
        Debug.Log("Talk " + text);
        ResetMouseClick();
        if (anim != null)
        {
            anim.SetBool("Stop", false);
            anim.SetTrigger("Talk");
        }
        stopTriggerSentFlag = false;
        if ( messagePanel != null)
        {
            messagePanel.SetActive(true);
            actualText = text;
            // The reveal starts at index 1, so the first character shows immediately.
            actualIndex = 1;
            messageText.text = actualText.Substring(0, actualIndex);
            delay = 0;
            active = true;
        }
    }

    virtual protected string getNextMessage( bool newCollision )
    {
        return null;
    }

    virtual protected void stopTalking()
    {
        if (anim != null)
        {
            anim.SetBool("Stop", true);
        }
    }

    private void closeMessagePanel()
    {
        if (anim != null)
        {
            anim.SetBool("Stop", true);
        }
        // Passing false tells subclasses this is a continuation, so they keep their talkState
        // instead of restarting.
        string message = getNextMessage(false);
        if (message != null)
        {
            openMessagePanel(message);
        }
        else
        {
            messagePanel.SetActive(false);
            active = false;
            // The tiger is not released while an item is still waiting to be handed over.
            if( tigerScript!=null && !givePending)
            {
                tigerScript.ReleaseTiger();
            }
        }
    }

    virtual public bool TakeItem(Cheese.ITEM_TYPE itemType)
    {
        return false;
    }

    public void StopTakingItem()
    {
        if (anim != null)
        {
            anim.SetBool("Stop", true);
        }
    }

    protected void GiveItem(GameObject giveObj, Cheese.ITEM_TYPE itemType, Boolean copyGiveItem)
    {
        // Stored only; the handover happens when the current line finishes, in
        // stopTalkingAndGiveThingsIfPending.
        giveItemObj = giveObj;
        giveItemType = itemType;
        this.copyGiveItem = copyGiveItem;
        givePending = true;
    }


    public void StopGivingItem()
    {
        if (anim != null)
        {
            anim.SetBool("Stop", true);
        }
    }
}
