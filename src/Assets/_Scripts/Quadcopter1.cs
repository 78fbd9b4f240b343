/*
 * Drives the animators of two tong objects together: Open and Close fire the same trigger on both.
 * Start must cache the animators before either method is called.
 */
using UnityEngine;

public class Quadcopter1 : MonoBehaviour {
    public GameObject tongs1;
    public GameObject tongs2;
    Animator anim1;
    Animator anim2;

	// Use this for initialization
	void Start () {
        anim1 = tongs1.GetComponent<Animator>();
        anim2 = tongs2.GetComponent<Animator>();
    }
	
	public void Close() {
        anim1.SetTrigger("Close");
        anim2.SetTrigger("Close");
    }

    public void Open() {
        anim1.SetTrigger("Open");
        anim2.SetTrigger("Open");
    }
}
