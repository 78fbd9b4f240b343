/*
 * Drives a two-wheeled car by setting both wheel hinge-joint motors every physics step from
 * joystick, keyboard axis or on-screen button flags, with the button flags overriding the axis.
 * Trigger contacts decide what happens next. A tube contact hides the car and steps it toward the
 * tube's connection point. Tipping upside down calls Catched, which plays an explosion, freezes
 * the body and runs Recovery, Recovery2 and Recovery3 on timers to respawn at a recovery point and
 * charge a life. The shared buttonsEnabled flag is cleared while dying or in a tube, which blocks
 * both input and new triggers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Car : PlayerControlBase {
    private Rigidbody2D myRigidbody2D;
    private GameObject wheel1;
    private GameObject wheel2;
    private GameObject explosion;
    /// <summary>
    /// These are copies of the wheel motor structs, so edits to them only take effect once they are
    /// written back to the joints.
    /// </summary>
    private JointMotor2D motor1, motor2;
    private HingeJoint2D jointmotor1, jointmotor2;
    protected const float H = 1f;
    public float moveForce = 365f;
    public float maxSpeed = 500f;
    private bool facingRight, buttonLeft, buttonRight;
    /// <summary>
    /// The respawn lookup in OnTriggerEnter2D expects these to be ordered by ascending x.
    /// </summary>
    public GameObject[] recoveryPointList;
    private Vector3 recoveryPoint;
    private ParticleSystem explosionsFire;
    protected float h = H;  // Added to input

    private Vector2 tubingPosition=new Vector2();

    public AudioClip explosionSound, car1, car2;

    protected void Awake() {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        wheel1 = GameObject.Find("Wheel1");
        wheel2 = GameObject.Find("Wheel2");
        explosion = GameObject.Find("Explosion");
        jointmotor1 = wheel1.GetComponent<HingeJoint2D>();
        jointmotor2 = wheel2.GetComponent<HingeJoint2D>();
        motor1 = jointmotor1.motor;
        motor2 = jointmotor2.motor;
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.GetFloat("NoiseSlider");
        explosionsFire = explosion.GetComponent<ParticleSystem>();
    }

    protected void FixedUpdate() {
        float dir = 0;
        if (joystick != null) {
            dir = joystick.GetH();
            if (dir == 0) {
                buttonRight = false;
                buttonLeft = false;
            }
        } else if (JoystickMode.isOnPC) {
            dir = Input.GetAxis("Horizontal");
        }

        // Button flags only last while the primary mouse button is held, so releasing it stops the
        // car even if no release handler fires.
        if (!Input.GetMouseButton(0)) {
            buttonRight = false;
            buttonLeft = false;
        }

        // Button flags override the axis value, and right wins when both are set; disabled input
        // forces zero last of all.
        if (buttonLeft) {
            dir = -1;
        }

        if (buttonRight) {
            dir = 1;
        }

        if (!buttonsEnabled) {
            dir = 0;
        }

        // The clip is swapped only when it is not already playing, so holding a direction doesn't
        // restart the sound every step. Only an exact -1 or 1 starts a clip, so partial analog
        // input plays nothing.
        if (dir == -1 && !(audioSource.isPlaying && audioSource.clip == car1)) {
            audioSource.clip = car1;
            audioSource.Play();
        }
        
        if (dir == 1 && !(audioSource.isPlaying && audioSource.clip == car2)){
            audioSource.clip = car2;
            audioSource.Play();
        }

        // For example, maxSpeed 500 with dir -0.4 gives -200 on both wheels.
        motor1.motorSpeed = maxSpeed * dir;
        motor2.motorSpeed = maxSpeed * dir;

        // JointMotor2D is a struct, so the modified copies must be assigned back or the joints
        // keep their old motor.
        jointmotor1.motor = motor1;
        jointmotor2.motor = motor2;

        // Falling faster than 0.1 enables the ladder rects and rising disables them; inside ±0.1
        // they stay as they were.
        if (myRigidbody2D.velocity.y < -0.1) {
            foreach (var ladder in ladderList) {
                ladder.enableRect();
            }
        } else if (myRigidbody2D.velocity.y > 0.1) {
            foreach (var ladder in ladderList) {
                ladder.disableRect();
            }
        }
    }

    /// <summary>
    /// The buttonsEnabled guard makes this run once per crash. Zero velocity and gravity hold the
    /// car at the crash spot during the 2 second explosion.
    /// </summary>
    public override void Catched(Vector3 recoveryPoint) {
        if (!buttonsEnabled) {
            return;
        }
        buttonsEnabled = false;

        // show explosion
        explosionsFire.Play();
        audioSource.clip = explosionSound;
        audioSource.Play();

        // wait 2 seconds
        this.recoveryPoint = recoveryPoint;
        myRigidbody2D.velocity = new Vector2();
        myRigidbody2D.angularVelocity = 0;
        myRigidbody2D.gravityScale = 0;
        Invoke("Recovery", 2);
    }

    /// <summary>
    /// Hides the car after the explosion; the respawn continues one second later.
    /// </summary>
    private void Recovery() {
        explosionsFire.Stop();
        gameObject.SetActive(false);

        // Wait a bit for all to stabilize, then regenerate
        Invoke("Recovery2", 1);
    }

    /// <summary>
    /// Clears pose, spin and velocity, restores gravity, moves to the stored recoveryPoint and
    /// straightens both wheels before Recovery3 shows the car again.
    /// </summary>
    private void Recovery2() {
        if (joystick != null) {
            joystick.Reset();
        }

        transform.rotation = new Quaternion();
        myRigidbody2D.velocity = new Vector2();
        myRigidbody2D.angularVelocity =0;
        myRigidbody2D.gravityScale=1;
        
        transform.position=recoveryPoint;
        wheel1.transform.rotation = new Quaternion();
        wheel2.transform.rotation = new Quaternion();
        Invoke("Recovery3", 0.1f);
    }

    /// <summary>
    /// DecrementLife returning true plays the failed clip, and false plays gameOver.
    /// </summary>
    private void Recovery3() {
        gameObject.SetActive(true);
        buttonsEnabled = true;
        if (statusPanelScript != null) {
            if (statusPanelScript.DecrementLife())
            {
                audioSource.clip = failed;
                audioSource.Play();
            } else
            {
                audioSource.clip = gameOver;
                audioSource.Play();
            }                 
        }
    }


    /// <summary>
    /// Runs again every 0.1 s and moves at most 1 unit per call, so a point 3.5 units away takes
    /// four calls. Within 0.1 it restores input and gravity and launches the car right at 2
    /// units/s.
    /// </summary>
    private void LeaveTube(){
            var step =  1f;
            // Move our position a step closer to the target.
            var newPosition = Vector2.MoveTowards(transform.position, tubingPosition, step);
            transform.position=newPosition;
            if (Vector2.Distance(transform.position, tubingPosition)<0.1f) {
                gameObject.SetActive(true);
                buttonsEnabled=true;
                myRigidbody2D.angularVelocity=0;
                myRigidbody2D.velocity=new Vector2(2,0);
                myRigidbody2D.gravityScale=1;
                wheel1.transform.rotation = new Quaternion();
                wheel2.transform.rotation = new Quaternion();
            } else {
               Invoke("LeaveTube", 0.1f); 
            }
    }

    public void ButtonLeft() {
        buttonLeft = true;
        buttonRight = false;
    }
    public void ButtonRight() {
        buttonRight = true;
        buttonLeft = false;
    }

    /// <summary>
    /// Only blocks input; no recovery is scheduled here.
    /// </summary>
    public override void Kicked(Vector3 icePosition) {
        if (!buttonsEnabled) {
            return;
        }
        buttonsEnabled = false;
    }

    public override void GetEaten(Vector3 recoveryPoint) {
        if (!buttonsEnabled) {
            return;
        }
        buttonsEnabled = false;
    }


    // car down the hole code
    void OnTriggerEnter2D(Collider2D collider) {
        // Ignored while input is off, so a crash or tube ride can't be triggered twice.
        if (!buttonsEnabled) {
            return;
        }
        // Factory any y position - not deadly
        if(collider.gameObject.CompareTag("Coin")) {
            return;
        }
        if(collider.gameObject.CompareTag("Door")) {
            return;
        }
        if(collider.gameObject.CompareTag("Lift")) {
            return;
        }

        // Stores the tube's exit point, freezes the body and hides the car, then LeaveTube carries
        // it there.
        if(collider.gameObject.CompareTag("Tube")) {
             var script= collider.gameObject.GetComponent<Tube>();
             tubingPosition=script.GetConnectionPoint();
             myRigidbody2D.velocity=new Vector2(0,0);
             myRigidbody2D.gravityScale=0;
             buttonsEnabled=false;
             myRigidbody2D.velocity = new Vector2();
             myRigidbody2D.angularVelocity =0;
             myRigidbody2D.gravityScale=0;
             Invoke("LeaveTube", 0.1f);
             gameObject.SetActive(false);
            return;
        }

        // death for edges
        float angle = transform.rotation.eulerAngles.z; 
        if(angle>250 || angle<110) {
            Debug.Log("angle="+angle);
            return;
        }

        // Stops at the first point whose successor lies at or beyond the car's x. With points at x
        // 0, 50, 100 and the car at 70, index is 1; a car past the last point gets the final
        // index.
        int index=0;
        while(index<recoveryPointList.Length-1) {
            if (transform.position.x <= recoveryPointList[index+1].transform.position.x) {
               break;
            }
            index+=1;
        }
        Debug.Log("fail angle="+angle);
        Catched(recoveryPointList[index].transform.position);   
    }


    /// <summary>
    /// These set or clear a single flag, unlike ButtonLeft and ButtonRight, which also clear the
    /// opposite one.
    /// </summary>
    public void xButtonLeftEnter() {
        buttonLeft=true;
    }
    public void xButtonLeftReleased() {
        buttonLeft=false;
    }
    public void xButtonRightEnter() {
        buttonRight=true;
    }
    public void xButtonRightReleased() {
        buttonRight=false;
    }
}
