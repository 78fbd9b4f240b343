/*
 * A guide character whose NessyNr picks one of several scripted dialogues. Each getNextMessageN
 * call returns one line and advances talkState. The last line sets allreadyMeet, so later
 * collisions return null and stay silent. For NessyNr 3, Update reads talkState every frame to fly
 * a quadcopter in, grab Nessy and carry her away. IsAdditionalThingReady holds back the player's
 * click until the quadcopter has reached each waypoint, which keeps text and animation in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nessy1 : Talker
{
    /// <summary>
    /// Values other than 0 to 3 produce no lines: 4 has an empty script, and anything else makes
    /// getNextMessage return null.
    /// </summary>
    public int NessyNr = 0;

    /// <summary>
    /// Captured once in Start, so the flight targets are relative to where Nessy stood at scene
    /// start.
    /// </summary>
    protected Vector2 originalNessyPosition;
    /// <summary>
    /// target2 sits 1.5 left and 2 above Nessy, and target3 sits 0.1 left and 2.2 above; Nessy at
    /// (10, 0) gives (8.5, 2) and (9.9, 2.2).
    /// </summary>
    private Vector2 target2;
    private Vector2 target3;
    public GameObject quadcopter;
    /// <summary>
    /// One-shot flags, so Open and Close on the quadcopter fire once even though Update runs every
    /// frame in the same talkState.
    /// </summary>
    bool tongsClosed = false;
    bool tongsOpen = false;

    void Start()
    {
        anim = GetComponent<Animator>();
        originalNessyPosition = transform.position;
        target2 = new Vector2(transform.position.x - 1.5f, transform.position.y + 2f);
        target3 = new Vector2(transform.position.x - 0.1f, transform.position.y + 2.2f);
    }

    /// <summary>
    /// Declaring FixedUpdate hides Talker's version, so calling base keeps the dialogue running.
    /// </summary>
    void FixedUpdate()
    {
        base.FixedUpdate();
    }

    void beHappy()
    {
        anim.SetBool("Happy", true);
    }

    void beUnhappy()
    {
        anim.SetBool("Happy", false);
    }

    override protected string getNextMessage(bool newCollision)
    {
        if (NessyNr == 0)
        {
            return getNextMessage0(newCollision);
        }
        else if (NessyNr == 1)
        {
            return getNextMessage1(newCollision);
        }
        else if (NessyNr == 2)
        {
            return getNextMessage2(newCollision);
        }
        else if (NessyNr == 3)
        {
            return getNextMessage3(newCollision);
        }
        else if (NessyNr == 4)
        {
            return getNextMessage4(newCollision);
        }
        return null;
    }

    protected string getNextMessage0(bool newCollision)
    {
        if (newCollision)
        {
            if( allreadyMeet)
            {
                return null;
            }
            talkState = 0;
        }
        if (talkState == 0)
        {
            beHappy();
            talkState++;
            return MultiLanguage.get("Dem Käse sei Dank, dass ich dich endlich gefunden habe!", "Thanks to the cheese that I finally found you!");
        }
        else if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Nur du kannst die Welt und den Käse noch retten!", "Only you can save the world and all the cheese!");
        }
        else if (talkState == 2)
        {
            talkState++;
            beUnhappy();
            return MultiLanguage.get("Denn du bist der letzte wahre Käsejäger!", "You are the last real Cheesehunter!");
        }
        else if (talkState == 3)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Für einen Käsejäger ist das Leben Käse und Käse ist Leben!", "For a Cheesehunter life is cheese and cheese is life!");
        }
        else if (talkState == 4)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Jage den Käse auf dem Felsen oben!", "Hunt the cheese on the rock!");
        }
        else if (talkState == 5)
        {
            talkState++;
            allreadyMeet = true;
            // On Windows talkState is bumped twice, from 5 to 7, so the input-mode line in state 6
            // is skipped and the next call returns null. Other platforms stop at 6 and get that
            // extra line.
            if ( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                talkState++;
                return MultiLanguage.get("Drücke dazu die Pfeiltasten!", "Press the cursor button to do so!");
            }
            else
                return MultiLanguage.get("Benutze dazu die Pfeiltasten oder den virtuellen Joystick!", "Use the cursor buttons or the virtual joystick, depending on the input mode!");
        }
        else if (talkState == 6)
        {
            talkState++;
            // Both the Windows path and this path set allreadyMeet, so the dialogue counts as
            // finished whether or not state 6 is reached.
            allreadyMeet = true;
            return MultiLanguage.get("Im Menu lässt sich der Eingabemodus umstellen.", "You can set up the input mode in the start screen.");
        }
        return null;
    }

    protected string getNextMessage1(bool newCollision)
    {
        if (newCollision)
        {
            if (allreadyMeet)
            {
                return null;
            }
            talkState = 0;
        }
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Schreckliche Dinge sind geschehen!", "Terrible things are happening!");
        }
        else if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Der Zentralcomputer ist nach einem Systemfehler wahnsinnig geworden!", "The central computer went insane after a system failure");
        }
        else if (talkState == 2)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Der Zentralcomputer will allen Käse auf diesem Planeten zerstören!", "The central computer wants to destroy all cheese on this planet");
        }
        else if (talkState == 3)
        {
            talkState++;
            return MultiLanguage.get("Nur die Macht des Käse kann dir noch helfen!", "Only the power of cheese can help you!");
        }
        else if (talkState == 4)
        {
            talkState++;
            return MultiLanguage.get("Alter gammliger Käse kann sogar explodieren!", "Old gammy cheese can even explode!");
        }
        else if (talkState == 5)
        {
            talkState++;
            return MultiLanguage.get("Versuche dir den Weg mit Hilfe des Bombenkäse freizusprengen!", "Try to free the way with the help of the bomb cheese!");
        }
        else if (talkState == 6)
        {
            talkState++;
            allreadyMeet = true;
            // The hint names the Ctrl key only on Windows player or editor; other platforms
            // mention just the on-screen button.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                return MultiLanguage.get("Drücke dazu auf die Käse-Taste oben rechts oder die Strg bzw. Ctrl-Taste!", "Press the cheese button at the top right or the Ctrl-Key to use it!");
            else
                return MultiLanguage.get("Drücke dazu auf die Käse-Taste oben rechts!", "Press the cheese button at the top right tu use it!");
        }
        return null;
    }

    protected string getNextMessage2(bool newCollision)
    {
        if (newCollision)
        {
            if (allreadyMeet)
            {
                return null;

            }
            talkState = 0;
        }
        if (talkState == 0)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Zehn Käse sind ein Herz und ein Käse mit Herz ist ein Leben!", "Ten cheese are one heart and one cheese with heart is one life!");
        }
        else if (talkState == 1)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Jeder Tiger kann schwimmen, aber sei vorsichtig mit Krokodilen!", "Each tiger can swim, but must be careful with the crocodiles!");
        }
        else if (talkState == 2)
        {
            talkState++;
            allreadyMeet = true;
            return MultiLanguage.get("Meide ihre Zähne, wenn du ihnen auf den Rücken springst!", "Avoid their teeth when you are jumping on their back!");
        }
        return null;
    }

    /// <summary>
    /// talkState is already incremented when a line is shown, so state 2 is active while "But what
    /// is that" is on screen. State 3 covers "They have found us", 4 covers "Run away" and 5 covers
    /// "Search the old cheese master".
    /// </summary>
    private void Update()
    {
        if (NessyNr == 3)
        {
            if (talkState == 2)
            {
                if (!tongsOpen)
                {
                    Quadcopter1 q = quadcopter.GetComponent<Quadcopter1>();
                    q.Open();
                    tongsOpen = true;
                }
                // MoveTowards advances at most 0.2 units per rendered frame and never overshoots
                // the target.
                quadcopter.transform.position = Vector2.MoveTowards(quadcopter.transform.position, target2, 0.2f);
            }
            else if (talkState == 3)
            {
                quadcopter.transform.position = Vector2.MoveTowards(quadcopter.transform.position, target3, 0.1f);
            }
            else if (talkState == 4)
            {
                if(!tongsClosed)
                {
                    Quadcopter1 q = quadcopter.GetComponent<Quadcopter1>();
                    q.Close();
                    tongsClosed = true;
                }
                // The quadcopter drops to 1.5 above Nessy's start, ready to lift her.
                quadcopter.transform.position = Vector2.MoveTowards(quadcopter.transform.position, new Vector2(originalNessyPosition.x, originalNessyPosition.y + 1.5f), 0.2f);
            }
            else if (talkState == 5)
            {
                // The quadcopter climbs to y 15 and Nessy follows to y 10, so she appears to be
                // carried off.
                quadcopter.transform.position = Vector2.MoveTowards(quadcopter.transform.position, new Vector2(originalNessyPosition.x, 15), 0.1f);
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(originalNessyPosition.x, 10), 0.1f);
                // Assigning a Vector2 to transform.position sets z to 0, so z is reapplied each
                // frame to keep Nessy's depth at 2.1.
                transform.position = new Vector3(transform.position.x, transform.position.y, 2.1f);
            }
        }
    }

    /// <summary>
    /// Talker only accepts a click when this returns true. That stops the player from skipping
    /// ahead while the quadcopter is more than 0.3 from target2 in state 2 or more than 0.2 from
    /// target3 in state 3. Every other state, and every other NessyNr, is always ready.
    /// </summary>
    protected override bool IsAdditionalThingReady()
    {
        if (NessyNr == 3)
        { 
            if (talkState == 2)
            {
                if (Vector2.Distance(quadcopter.transform.position, target2) > 0.3f)
                    return false;
            }
            else if (talkState == 3)
            {
                if (Vector2.Distance(quadcopter.transform.position, target3) > 0.2f)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each line here drives one phase of Update's quadcopter sequence, so reordering lines would
    /// change which movement plays under which text.
    /// </summary>
    protected string getNextMessage3(bool newCollision)
    {
        if (newCollision)
        {
            if (allreadyMeet)
            {
                return null;
            }
            talkState = 0;
        }
        if (talkState == 0)
        {
            talkState++;
            beHappy();
            return MultiLanguage.get("Sehr gut gemacht!", "Well done!");
        }
        else if (talkState == 1)
        {
            talkState++;
            beUnhappy();
            return MultiLanguage.get("Aber was ist das?", "But was is that!");
        }
        else if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("Oh nein! Sie haben uns gefunden!", "Oh no! They have found us!");
        }
        else if (talkState == 3)
        {
            talkState++;
            return MultiLanguage.get("Fliehe ohne mich, solange du noch kannst!", "Run away without me as long as you can!");
        }
        else if (talkState == 4)
        {
            talkState++;
            return MultiLanguage.get("Suche den alten Meister des Käse!", "Search the old cheese master!");
        }
        else if (talkState == 5)
        {
            talkState++;
            allreadyMeet = true;
            return MultiLanguage.get("Er kann dir alles erklären!", "He can explain everything to you!");
        }
        return null;
    }

    /// <summary>
    /// No lines for this index, so a collision logs the end of talk and opens nothing.
    /// </summary>
    protected string getNextMessage4(bool newCollision)
    {
        return null;
    }

}
