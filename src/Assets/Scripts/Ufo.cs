/*
 * Flies a spaceship that thrusts steadily right, takes vertical input through capped forces and
 * fires laser bombs. A self-rescheduling timer spawns asteroids, enemy ships and cheese ahead of
 * it, faster over time. Near the moon, MoonState walks a landing sequence (align, spin, lock
 * upside down, stop) that then loads the MoonBase level. Catched starts an explosion and the
 * Recovery1, Recovery2 and Recovery3 chain, which pushes the ship back, clears tagged objects and
 * refills the field. The buttonsEnabled flag gates movement and firing throughout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ufo : PlayerControlBase {
    private Rigidbody2D myRigidbody2D;
    public GameObject explosion;
    private ParticleSystem fireAnim;

    public float moveForceY = 50f;
    public float maxSpeedY = 2f;
    public float moveForceX = 50f;
    public float maxSpeedX = 1f;
    public float laserSpeedX = 10f;
    protected float v;
    private bool facingRight, buttonUp, buttonDown;
    public Vector3 recoveryPoint;

    public GameObject laserBomb;
    /// <summary>
    /// Spawn interval in seconds, shrunk by CreateAstoidsPeriodically toward 0.2.
    /// </summary>
    private float repeatTime = 0.3f;
    public AudioClip explosionSound, laserSound;

    public GameObject backgroungSpace;

    public GameObject moon;

    /// <summary>
    /// States only advance forward, in declared order, as the ship nears the moon; Landed ends
    /// steering and firing.
    /// </summary>
    private enum MoonState { Fying, MoonPositionSetDone, MoonPositionSetTurning, MoonPositionSetLanding, MoonPositionSetLanded }
    private MoonState state;
    public GameObject Astroid1, Astroid2, Astroid3, Astroid4, EnemyUfo1, EnemyUfo2, EnemyUfo3, Cheese1, Cheese2;


    protected void Awake() {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        var fire = GameObject.Find("Fire");
        fireAnim = fire.GetComponent<ParticleSystem>();
        fireAnim.Play();
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
        // Ten objects are placed at once around the ship, and periodic spawning starts after 2
        // seconds.
        Invoke("CreateAstoidsPeriodically", 2);
        for (int jj=0;jj<10;jj++) {
            CreateAstoids(true);
        }
    }

    public void Update() {
        // Read in Update because GetKeyDown is per-frame and can be missed in FixedUpdate.
        if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl)) {
            ButtonLaser();
        }
    }

    protected void FixedUpdate() {
         
        // Placed before the input guard, so the background keeps following during recovery.
        backgroungSpace.transform.position=new Vector3(transform.position.x+5, transform.position.y, 100);


        if (!buttonsEnabled) {
            return;
        }
        // For example, ship x 100 reports 420.
        statusPanelScript.setPositions(520 - (int)transform.position.x);
        if (state == MoonState.MoonPositionSetLanded) {
            return;
        }
        float move = 0;

        if (joystick != null) {
            move = joystick.GetV();
            if (move == 0) {
                buttonUp = false;
                buttonDown = false;
            }
        } else if (JoystickMode.isOnPC) {
            move = Input.GetAxis("Vertical");
        }

        // Button flags last only while the primary mouse button is held.
        if (!Input.GetMouseButton(0)) {
            buttonDown = false;
            buttonUp = false;
        }
        
        if (buttonUp) {
            move = 1;
        } else if (buttonDown) {
            move = -1;
        }

        
        // Thrust applies only while speed along the input direction is under the cap. With move 1,
        // vy 1.5 is pushed and vy 2.5 is not; moving against the input gives a negative product,
        // so thrust always applies.
        if (move * myRigidbody2D.velocity.y < maxSpeedY) {
            myRigidbody2D.AddForce(Vector2.up * move * moveForceY);
        }

        // Keeps the sign, so vy -3 becomes -2.
        if (Mathf.Abs(myRigidbody2D.velocity.y) > maxSpeedY) {
            myRigidbody2D.velocity = new Vector2(myRigidbody2D.velocity.x, Mathf.Sign(myRigidbody2D.velocity.y) * maxSpeedY);
        }

        // Rightward thrust runs until maxSpeedX, and any |vx| above the cap is set to +maxSpeedX.
        if (myRigidbody2D.velocity.x < maxSpeedX) {
            myRigidbody2D.AddForce(Vector2.right * moveForceX);
        }

        if (Mathf.Abs(myRigidbody2D.velocity.x) > maxSpeedX) {
            myRigidbody2D.velocity = new Vector2(maxSpeedX, myRigidbody2D.velocity.y);
        }

        // Within 30 units, the moon's y snaps to the ship's so the ship flies straight at it.
        if (state == MoonState.Fying && transform.position.x + 30 > moon.transform.position.x) {
            state = MoonState.MoonPositionSetDone;
            moon.transform.position = new Vector3(moon.transform.position.x, transform.position.y, moon.transform.position.z);
        } else if (state == MoonState.MoonPositionSetDone && transform.position.x + 20 > moon.transform.position.x) {
            myRigidbody2D.freezeRotation = false;
            myRigidbody2D.AddTorque(50);
            state = MoonState.MoonPositionSetTurning;
        } else if (state == MoonState.MoonPositionSetTurning) {
            // rotation.z is the quaternion component sin(angle/2), so above 0.9 means past about
            // 128°. It is then snapped to 180 and locked.
            if (transform.rotation.z > 0.9f) {
                transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
                myRigidbody2D.freezeRotation = true;
                state = MoonState.MoonPositionSetLanding;
            }
        } else if (state == MoonState.MoonPositionSetLanding && transform.position.x + 2.3f > moon.transform.position.x) {
            myRigidbody2D.velocity = new Vector2();
            fireAnim.Stop();
            state = MoonState.MoonPositionSetLanded;
            Invoke("ChangeLevel", 1.0f);
        }
    }

    private void ChangeLevel() {
        Debug.Log("Back to MainMap");
        MainMenu.LoadLevel("MoonBase");
    }

    /// <summary>
    /// Charges a life; true plays failed, false plays gameOver.
    /// </summary>
    private void showFailed() {
        if (statusPanelScript != null) {
            if (statusPanelScript.DecrementLife()) {
                audioSource.clip = failed;
                audioSource.Play();
            } else {
                audioSource.clip = gameOver;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Runs once per hit thanks to the guard. It leaves an explosion instance at the crash spot,
    /// stops the ship and charges the life immediately while the recovery chain runs.
    /// </summary>
    public override void Catched(Vector3 recoveryPoint) {
        if (!buttonsEnabled) {
            return;
        }
        if (joystick != null) {
            joystick.Reset();
        }
        buttonsEnabled = false;
        var boom = Instantiate(explosion, transform.position, Quaternion.identity);
        var animExplosion = boom.GetComponent<ParticleSystem>();
        animExplosion.Play();
        audioSource.clip = explosionSound;
        audioSource.Play();
        fireAnim.Stop();

        this.recoveryPoint = recoveryPoint;
        myRigidbody2D.velocity = new Vector2();
        Invoke("Recovery1", 0);
        showFailed();
    }

    /// <summary>
    /// Zero scale hides the ship without deactivating its GameObject.
    /// </summary>
    private void Recovery1() {
        transform.localScale = new Vector3(0, 0, 0);
        Invoke("Recovery2", 2);
    }

    /// <summary>
    /// Difficulty 0 moves back 20, 1 moves back 30 and anything else 40. For example, x 300 at
    /// difficulty 1 becomes 270 and reports 250.
    /// </summary>
    private void Recovery2() {
        int width = 40;
        // show at beginning of the level
        if (Cheese.gameDifficulty==0) {
            width=20;
        } else if (Cheese.gameDifficulty==1) {
            width=30;
        }
        transform.position= new Vector3(transform.position.x - width, transform.position.y, transform.position.z);
        statusPanelScript.setPositions(520 - (int)transform.position.x);
        transform.rotation = new Quaternion();
        // Remove all astroids from gamescene
        var enemyList = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var obj in enemyList) {
            Destroy(obj);
        }
        enemyList = GameObject.FindGameObjectsWithTag("LaserEnemy");
        foreach (var obj in enemyList) {
            Destroy(obj);
        }
        enemyList = GameObject.FindGameObjectsWithTag("LaserTiger");
        foreach (var obj in enemyList) {
            Destroy(obj);
        }
        enemyList = GameObject.FindGameObjectsWithTag("Coin");
        foreach (var obj in enemyList) {
            Destroy(obj);
        }
        for (int jj=0;jj<20;jj++) {
            CreateAstoids(true);
        }

        // Wait a bit for all to stabilize, then regenerate
        transform.localScale = new Vector3(0, 0, 0);
        Invoke("Recovery3", 1);
    }

    /// <summary>
    /// Restores scale, input and exhaust.
    /// </summary>
    private void Recovery3() {
        enabled = true;
        buttonsEnabled = true;
        transform.localScale = new Vector3(1f, 1f, 1f);
        fireAnim.Play();
    }

    public void ButtonUp() {
        buttonUp = true;
        buttonDown = false;
    }

    public void ButtonDown() {
        buttonDown = true;
        buttonUp = false;
    }

    public void ButtonLaser() {
        if (!buttonsEnabled || state == MoonState.MoonPositionSetLanded) {
            return;
        }
        // The bomb starts 1.5 ahead of and 0.5 below the ship and moves right at laserSpeedX.
        Vector3 tmp = new Vector3(transform.position.x + 1.5f, transform.position.y - 0.5f, -3.1f);
        var impulseItem = Instantiate(laserBomb, tmp, Quaternion.identity);
        impulseItem.GetComponent<Rigidbody2D>().velocity = new Vector2(laserSpeedX, 0);
        audioSource.clip = laserSound;
        audioSource.Play();
    }

    public override void Kicked(Vector3 icePosition) {
        if (!buttonsEnabled) {
            return;
        }
        buttonsEnabled = false;
    }

    /// <summary>
    /// Has no effect on the ship.
    /// </summary>
    public override void GetEaten(Vector3 recoveryPoint) {
    }

    /// <summary>
    /// Going from 0.3 to 0.2 takes about 100 spawns, after which the interval holds.
    /// </summary>
    private void CreateAstoidsPeriodically() {
        CreateAstoids(false);
        if (repeatTime > 0.2f) {
            repeatTime -= 0.001f;
        }
        Invoke("CreateAstoidsPeriodically", repeatTime);
    }


    private void CreateAstoids(bool startup) {
        // The integer max is exclusive, so type is 1 to 9.
        int type = Random.Range(1, 10);
        // Startup spawns land 0 to 45 ahead, and periodic ones 45 to 52.5 ahead, within ±45
        // vertically.
        float posy = transform.position.y + Random.Range(-45f, 45f);
        float posx = transform.position.x;
        if (startup) {
            posx += Random.Range(0f, 45f);
        } else {
            posx += Random.Range(45f, 52.5f);
        }

        // Leads by vertical speed, and spawns more than 30 off vertically are pulled 15 closer in
        // x.
        posy+=myRigidbody2D.velocity.y;
        if (Mathf.Abs(posy-transform.position.y)>30) {
            posx=posx-15;
        }

        // Spawns inside a 15 by 15 box around the ship are pushed 15 outward vertically, so an
        // offset of (5, 10) becomes (5, 25).
        if(Mathf.Abs(posx-transform.position.x)<15 && Mathf.Abs(posy-transform.position.y)<15) {
            if(posy - transform.position.y >0) {
                posy=posy+15;
            } else {
                posy=posy-15;
            }
        }
        // Nothing spawns within 20 units before the moon.
        if (posx >moon.transform.position.x-20) {
           return;
        }

        Vector3 pos = new Vector3(posx, posy, 0);
        GameObject tmp = null;
        GameObject clonedAsset = null;
        switch (type) {
            case 1:
                tmp = Instantiate(Astroid1, pos, Quaternion.identity);
                break;
            case 2:
                tmp = Instantiate(Astroid2, pos, Quaternion.identity);
                break;
            case 3:
                tmp = Instantiate(Astroid3, pos, Quaternion.identity);
                break;
            case 4:
                tmp = Instantiate(Astroid4, pos, Quaternion.identity);
                break;
            case 5:
                tmp = Instantiate(EnemyUfo1, pos, Quaternion.identity);
                break;
            case 6:
                tmp = Instantiate(EnemyUfo2, pos, Quaternion.identity);
                break;
            case 7:
                tmp = Instantiate(EnemyUfo3, pos, Quaternion.identity);
                break;
            case 8:
                clonedAsset = Instantiate(Cheese1, pos, Quaternion.identity);
                break;
            case 9:
                clonedAsset = Instantiate(Cheese2, pos, Quaternion.identity);
                break;
        }

        // Asteroids 1 to 4 drift left, enemy ships get a random nudge and cheese gets no force.
        if (tmp != null) {
            if (type >= 5) {
                tmp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f)));
            } else {
                tmp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-15f, -5f), Random.Range(-5f, 5f)));
            }
        }
    }

    /// <summary>
    /// Press and release handlers each set or clear a single flag.
    /// </summary>
    public void xButtonUpEntered() {
        buttonUp = true;
    }
    public void xButtonUpReleased() {
        buttonUp = false;
    }
    public void xButtonDownEntered() {
        buttonDown = true;
    }
    public void xButtonDownReleased() {
        buttonDown = false;
    }
}
