// The tiger's controller: walks and jumps, fails and recovers, talks, gives, takes and uses items.
using UnityEngine;

public class TigerControl : PlayerControlBase {
    public enum STATE { WALKING, SITTING, FAILED, HIDDEN }
    public STATE state;

    public float moveForce = 365f;
    public float maxSpeed = 5f;
    public float jumpForce = 400f;
    public float kickForce = 200f;
    public GameObject cheeseBombExp;

    private Rigidbody2D myRigidbody2D;
    private Animator anim;
    private Transform groundCheck;
    private GameObject hand;
    private bool facingRight = true;
    private bool grounded;
    private bool buttonLeft, buttonRight, buttonUp;
    private Vector3 recoveryPoint;

    /// <summary>
    /// RegisterItemReceiver sets this field. StartItem copies it into itemPartner, so registering
    /// another receiver while an item travels does not redirect that item.
    /// </summary>
    private Talker itemReceiver;
    private Talker itemPartner;
    /// <summary>
    /// This is non-null while an item travels. FixedUpdate moves the item each step, and
    /// IsReadyToTalk stays false until it arrives.
    /// </summary>
    private GameObject itemObj;
    private bool itemToTiger;
    /// <summary>
    /// True when itemObj is an Instantiate copy, which is destroyed on arrival instead of being
    /// hidden.
    /// </summary>
    private bool itemCopy;
    private Cheese.ITEM_TYPE itemType;
    private GameObject usedItem;

    /// <summary>
    /// The hand is looked up by tag before it is deactivated, because FindGameObjectWithTag finds
    /// only active objects. If no PlayerHand object exists, hand stays null and SetActive throws.
    /// </summary>
    protected void Awake() {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        groundCheck = transform.Find("groundCheck");
        hand = GameObject.FindGameObjectWithTag("PlayerHand");
        hand.SetActive(false);
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
    }

    protected void FixedUpdate() {
        float h = 0;
        float v = 0;
        // Input priority is an assigned joystick first, else the keyboard axes on PC. The
        // on-screen button flags below override both, with right taking precedence over left.
        if (joystick != null) {
            h = joystick.GetH();
            v = joystick.GetV();
        } else if (JoystickMode.isOnPC) {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
        }

        // The button flags hold only while mouse button 0 is down. Releasing the mouse anywhere
        // stops the move even if no xButton release handler runs.
        if (!Input.GetMouseButton(0)) {
            buttonRight = false;
            buttonLeft = false;
            buttonUp = false;
        }
        if (buttonRight) {
            h = 1;
        } else if (buttonLeft) {
            h = -1;
        }
        if (buttonUp) {
            v = 1;
        }

        bool wasGrounded = grounded;
        // The line from the tiger's origin to the groundCheck child is tested only against the
        // Ground layer. The landing sound plays once, on the step where grounded turns true.
        grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
        if (grounded && !wasGrounded) {
            audioSource.clip = land;
            audioSource.Play();
        }

        if (buttonsEnabled) {
            // Force is added only while the speed along h is below maxSpeed. With h = 1 and vx = 5
            // no force is added, but with h = -1 and vx = 5 the product is -5, so the force turns
            // the tiger.
            if (h * myRigidbody2D.velocity.x < maxSpeed) {
                myRigidbody2D.AddForce(Vector2.right * h * moveForce);
            }
            if (h == 0) {
                // With no horizontal input the tiger stops at once instead of sliding.
                myRigidbody2D.velocity = new Vector2(0f, myRigidbody2D.velocity.y);
            } else if (Mathf.Abs(myRigidbody2D.velocity.x) > maxSpeed) {
                // The horizontal speed is clamped: 6.2 either way is cut back to 5 with its sign
                // kept.
                myRigidbody2D.velocity = new Vector2(Mathf.Sign(myRigidbody2D.velocity.x) * maxSpeed, myRigidbody2D.velocity.y);
            }
            if (h != 0) {
                Face(h > 0);
            }
            // A jump needs ground contact and no real upward speed. In the steps right after the
            // impulse, while groundCheck still reaches the ground, no second jump force is added.
            if (v > 0 && grounded && myRigidbody2D.velocity.y <= 0.1f) {
                myRigidbody2D.AddForce(new Vector2(0f, jumpForce));
                anim.SetTrigger("Jump");
            }
        }

        // Each ladder's rect is enabled while the tiger falls faster than 0.1 and disabled while
        // it rises faster than 0.1. Between those thresholds the rect keeps its last setting.
        foreach (var ladder in ladderList) {
            if (myRigidbody2D.velocity.y < -0.1f) {
                ladder.enableRect();
            } else if (myRigidbody2D.velocity.y > 0.1f) {
                ladder.disableRect();
            }
        }

        if (itemObj != null) {
            MoveItem();
        }
    }

    private void Flip() {
        facingRight = !facingRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    private void Face(bool faceRight) {
        if (faceRight != facingRight) {
            Flip();
        }
    }

    /// <summary>
    /// Vertical speed is kept, so a tiger stopped in the air still falls. buttonsEnabled stays
    /// false until Recovery, Kicked2, ReleaseTiger or UseItemStop sets it back.
    /// </summary>
    private void Stop() {
        buttonsEnabled = false;
        myRigidbody2D.velocity = new Vector2(0f, myRigidbody2D.velocity.y);
    }

    // Caught, eaten and fallen into the swamp: one heart less, then back at the recovery point.
    public override void Catched(Vector3 recoveryPoint) {
        Fail(recoveryPoint, failed);
    }

    public override void GetEaten(Vector3 recoveryPoint) {
        Fail(recoveryPoint, failed);
    }

    public void FallIntoSwamp(Vector3 recoveryPoint) {
        Fail(recoveryPoint, splash);
    }

    private void Fail(Vector3 recoveryPoint, AudioClip sound) {
        // A hit is ignored while controls are disabled, so a second hit during recovery, a kick, a
        // talk or an item use costs no heart.
        if (!buttonsEnabled) {
            return;
        }
        state = STATE.FAILED;
        Stop();
        this.recoveryPoint = recoveryPoint;
        anim.SetBool("Failed", true);
        audioSource.clip = sound;
        // With no status panel, no heart is taken. When DecrementLife returns false, the game-over
        // clip replaces the fail sound.
        if (statusPanelScript != null && !statusPanelScript.DecrementLife()) {
            audioSource.clip = gameOver;
        }
        audioSource.Play();
        if (joystick != null) {
            joystick.Reset();
        }
        // Invoke calls the method by name, so this string must match the private Recovery method.
        // It runs 2 seconds later.
        Invoke("Recovery", 2f);
        Debug.Log("Catched");
    }

    private void Recovery() {
        transform.position = recoveryPoint;
        myRigidbody2D.velocity = new Vector2();
        anim.SetBool("Failed", false);
        state = STATE.WALKING;
        buttonsEnabled = true;
    }

    public override void Kicked(Vector3 clowdPosition) {
        if (!buttonsEnabled) {
            return;
        }
        buttonsEnabled = false;
        // This gives the direction away from the cloud. A tiger at x = 10 and a cloud at x = 12
        // gives -1, a push left and up of kickForce each. At the same x, Mathf.Sign gives 1, a
        // push right.
        float away = Mathf.Sign(transform.position.x - clowdPosition.x);
        myRigidbody2D.velocity = new Vector2(0f, 0f);
        myRigidbody2D.AddForce(new Vector2(away * kickForce, kickForce));
        anim.SetBool("Failed", true);
        // Unlike Fail, a kick costs no heart and gives control back after 1 second, leaving the
        // tiger where it landed.
        Invoke("Kicked2", 1f);
        Debug.Log("Kicked");
    }

    private void Kicked2() {
        anim.SetBool("Failed", false);
        buttonsEnabled = true;
    }

    public void AddSteamForce(Vector2 force) {
        myRigidbody2D.AddForce(force);
    }

    // A talk begins: the tiger sits, facing the talker.
    public void SitDown(bool faceRight) {
        Face(faceRight);
        Stop();
        anim.SetBool("Sit", true);
        state = STATE.SITTING;
    }

    /// <summary>
    /// This also undoes DisableAndHide: the object is reactivated and the body made dynamic again
    /// before control returns.
    /// </summary>
    public void ReleaseTiger() {
        gameObject.SetActive(true);
        myRigidbody2D.isKinematic = false;
        anim.SetBool("Sit", false);
        state = STATE.WALKING;
        buttonsEnabled = true;
    }

    // The tiger rides an elephant or a whale.
    public void DisableAndHide() {
        Stop();
        // The body is made kinematic so it is not moved while hidden. Deactivating the object also
        // stops its FixedUpdate.
        myRigidbody2D.isKinematic = true;
        state = STATE.HIDDEN;
        gameObject.SetActive(false);
    }

    public bool IsReadyToTalk() {
        // Talking requires no item in flight and none in the hand. A sitting tiger counts as
        // ready.
        return state != STATE.FAILED && state != STATE.HIDDEN && itemObj == null && usedItem == null;
    }

    public void RegisterItemReceiver(Talker receiver) {
        itemReceiver = receiver;
    }

    public bool TryToGiveItem(Cheese.ITEM_TYPE item) {
        // Returns false when no receiver is registered. Otherwise the receiver's TakeItem decides.
        return itemReceiver != null && itemReceiver.TakeItem(item);
    }

    // The receiver took an item: it travels from the tiger to the receiver.
    public void GiveItem(GameObject obj) {
        StartItem(obj, false);
        obj.transform.position = transform.position;
    }

    // A talker hands the tiger an item: it travels from the talker to the tiger.
    public void TakeItem(GameObject obj, Cheese.ITEM_TYPE item, bool copy) {
        if (copy) {
            obj = Instantiate(obj);
        }
        itemCopy = copy;
        itemType = item;
        StartItem(obj, true);
        // itemPartner is read here after StartItem has set it from itemReceiver.
        // RegisterItemReceiver must therefore have been called first, or this line throws.
        obj.transform.position = itemPartner.transform.position;
    }

    private void StartItem(GameObject obj, bool toTiger) {
        itemPartner = itemReceiver;
        itemObj = obj;
        itemToTiger = toTiger;
        obj.SetActive(true);
    }

    private void MoveItem() {
        Vector2 target = itemToTiger ? transform.position : itemPartner.transform.position;
        // The item moves 0.1 units per FixedUpdate toward a target that follows the tiger or the
        // partner. An item 2 units away arrives, within 0.01, in about 20 steps.
        itemObj.transform.position = Vector2.MoveTowards(itemObj.transform.position, target, 0.1f);
        if (Vector2.Distance(itemObj.transform.position, target) > 0.01f) {
            return;
        }
        if (itemToTiger && itemCopy) {
            Destroy(itemObj);
        } else {
            itemObj.SetActive(false);
        }
        // itemObj is cleared before the partner is told, so it no longer blocks IsReadyToTalk
        // while StopTakingItem or StopGivingItem runs.
        itemObj = null;
        if (itemToTiger) {
            CollectItem(itemType);
            itemPartner.StopTakingItem();
        } else {
            itemPartner.StopGivingItem();
        }
    }

    public void UseItemStart(GameObject obj, bool faceRight) {
        Face(faceRight);
        Stop();
        // Controls stay off while the item is held, and only UseItemStop turns them back on.
        usedItem = obj;
        obj.transform.position = hand.transform.position;
        obj.SetActive(true);
    }

    public void UseItemStop() {
        // UseItemStop also works with no item held; in that case it only restores control.
        if (usedItem != null) {
            usedItem.SetActive(false);
        }
        usedItem = null;
        buttonsEnabled = true;
    }

    public void addtemToInventory(Cheese.ITEM_TYPE item) {
        CollectItem(item);
    }

    public void ThrowCheeseBomb() {
        float ahead = facingRight ? 1f : -1f;
        // The bomb spawns 1.2 units ahead and 1.5 up at z = -3.1, then is pushed 45 forward and 30
        // up. The cheeseBombExp prefab must carry a Rigidbody2D.
        Vector3 v = new Vector3(transform.position.x + ahead * 1.2f, transform.position.y + 1.5f, -3.1f);
        GameObject go = Instantiate(cheeseBombExp, v, Quaternion.identity);
        go.GetComponent<Rigidbody2D>().AddForce(new Vector2(ahead * 45f, 30f));
    }

    public void ShowHand() {
        hand.SetActive(true);
        // Each call schedules its own HideHand. After repeated calls, the hand therefore hides 0.5
        // seconds after the first of them.
        Invoke("HideHand", 0.5f);
    }

    private void HideHand() {
        hand.SetActive(false);
    }

    /// <summary>
    /// FixedUpdate reads these flags on its next run and clears them whenever mouse button 0 is up.
    /// </summary>
    public void xButtonLeftEnter() {
        buttonLeft = true;
    }
    public void xButtonLeftReleased() {
        buttonLeft = false;
    }
    public void xButtonRightEnter() {
        buttonRight = true;
    }
    public void xButtonRightReleased() {
        buttonRight = false;
    }
    public void xButtonUpEntered() {
        buttonUp = true;
    }
    public void xButtonUpReleased() {
        buttonUp = false;
    }
}
