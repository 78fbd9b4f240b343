/*
 * Plays a short scripted launch. One second after Awake the elephant starts talking, its second
 * line shifts the Level object right, and the call after that shifts it down and schedules
 * StartUfo. StartUfo flips the Ufo's gravity so it rises, and four seconds later ChangeLevel plays
 * a sound and loads the SpaceShip scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elephant4 : Talker
{
    public GameObject Ufo;
    public GameObject Level;
    private void Awake()
    { 
        base.Awake();
        anim.SetBool("Fly", false);
        anim.SetBool("Happy", true);
        Invoke("StartTalking",1);
    }
    private void ChangeLevel()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.volume = PlayerPrefs.GetFloat("NoiseSlider");
        audio.Play();
        MainMenu.LoadLevel("SpaceShip");

    }

    private void StartUfo()
    {
        Ufo.GetComponent<Rigidbody2D>().gravityScale = -1;
        Invoke("ChangeLevel", 4);
    }

    protected override string getNextMessage(bool newCollision)
    {
        if (talkState == 0)
        {
            talkState++;
            return MultiLanguage.get("Ich ziehe jezt mal an dem Hebel da.", "I pull the level now.");
        }
        if (talkState == 1)
        {
            talkState++;
            Level.transform.position = new Vector3(Level.transform.position.x+0.5f, Level.transform.position.y, Level.transform.position.z );
            return MultiLanguage.get("Ich hoffe du hast einen guten Flug!", "I hope your flight will be fine!"); ;
        }

        

        // This is reached on every call once talkState is 2. Each extra call lowers Level by
        // another 0.5 and schedules another StartUfo.
        Level.transform.position = new Vector3(Level.transform.position.x, Level.transform.position.y-0.5f, Level.transform.position.z);
        Invoke("StartUfo",1);
 

        return null;
    }
}
