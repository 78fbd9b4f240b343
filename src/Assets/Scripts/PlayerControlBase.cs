/*
 * Base for player controllers. It holds sound clips, the status panel and joystick links, and a
 * ladder list, and it leaves capture, kicking and being eaten to subclasses. Each collect method
 * updates the status panel when one was set through setStatusPanel, then plays a matching clip.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlayerControlBase : MonoBehaviour {
    //Sound Effect
    public AudioClip failed;
    public AudioClip cheese;
    public AudioClip health;
    public AudioClip land;
    public AudioClip splash;
	public AudioClip gameOver;

    protected AudioSource audioSource;
    protected StatusPanel statusPanelScript;

    //Joystick
    public Joystick joystick;

	public void RegisterJoystick(Joystick joystick) {
        this.joystick = joystick;
    }

    protected bool buttonsEnabled = true;

    protected List<Ladder> ladderList = new List<Ladder>();

    public abstract void Catched(Vector3 recoveryPoint);
    public abstract void Kicked(Vector3 clowdPosition);
    public abstract void GetEaten(Vector3 recoveryPoint);

    /// <summary>
    /// Ladders are appended on each call, so registering one twice lists it twice.
    /// </summary>
    public void RegisterLadder(Ladder ladder) {
        ladderList.Add(ladder);
    }

    //Manipulate the status bar in the head of the game window
    public void CollectCoin() {
        // Panel updates are skipped while no panel is registered, but the sound still plays, so
        // audioSource must be set before any collect call.
        if (statusPanelScript != null) {
            statusPanelScript.IncrementCheese();
        }
        audioSource.clip = cheese;
        audioSource.Play();
    }

    public void CollectItem(Cheese.ITEM_TYPE item) {
        if (statusPanelScript != null) {
            statusPanelScript.IncrementItem(item);
        }

        audioSource.clip = health;
        audioSource.Play();
    }

    public void setStatusPanel(StatusPanel statusPanelScript) {
        this.statusPanelScript = statusPanelScript;
    }

    public void IncrementHearth() {
        if (statusPanelScript != null) {
            statusPanelScript.IncrementLife();
        }

        audioSource.clip = health;
        audioSource.Play();
    } 
}
