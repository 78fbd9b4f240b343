/*
 * A shell enemy opens one second after Awake and can be closed again by clearing the public open
 * flag. Update reacts only to changes of open. Opening shows the Camembert and disables the box
 * collider. Closing enables the circle collider at once, then StayClose, 0.3 s later, swaps back
 * to the box collider and hides the Camembert.
 */
using UnityEngine;

public class Shellfish : FixedEnemy
{
    private BoxCollider2D collider1;
    private CircleCollider2D collider2;
    public GameObject Camembert;
    public bool open;
    bool last_open = false;

    // Use this for initialization
    void Awake()
    {
        collider1 = GetComponent<BoxCollider2D>();
        collider2 = GetComponent<CircleCollider2D>();
        Invoke("Open", 1);
    }

    // Called every frame
    void Update()
    {
        // last_open is updated inside each branch, so each open or close transition is handled
        // once rather than every frame.
        if (open && !last_open)
        {
            last_open = open;
            if(Camembert.gameObject!=null)
                Camembert.SetActive(true);
            collider1.enabled = false;
        }
        else if (!open && last_open)
        {
            last_open = open;
            collider2.enabled = true;
            Invoke("StayClose", 0.3f);
        }
    }

    void Open()
    {
        open = true;
    }

    void StayClose()
    {
        collider1.enabled = true;
        collider2.enabled = false;
        if (Camembert.gameObject != null)
            Camembert.SetActive(false);
    }
}
