/*
 * Shows three lines about taking the car. One second after the call that runs past them, it loads
 * the FireCar scene directly through Application.LoadLevel. newCollision is ignored, so talkState
 * never resets, and each call past step 2 schedules another load.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elephant5 : Talker
{
   

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", false);
    }

    private void ChangeLevel()
    {
        Application.LoadLevel("FireCar");
      
    }

    protected override string getNextMessage(bool newCollision)
    {
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Es ist mir hier zu heiss um weiter zu fliegen!", "It's too hot here for flying.");
        }
        if (talkState == 1)
        {
            talkState++;
            return MultiLanguage.get("Lass uns das Auto nehmen!", "Let us take the car!");
        }
        if (talkState == 2)
        {
            talkState++;
            return MultiLanguage.get("Fahr du, ich habe keinen Fahrausweis!", 
                "You must drive, because I don't have a driving licence!");
        }
        Invoke("ChangeLevel", 1);
        return null;
    }
}
