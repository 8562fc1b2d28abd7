/*
 * Drives a touch-controlled first-person player while the game controller reports health above
 * zero. Each frame it hides a muzzle flash, turns the move pad into a ground-plane velocity,
 * decides from taps or fire buttons whether to shoot through the LaserScript on the same object,
 * and moves the CharacterController with gravity. While grounded, it yaws the body and pitches the
 * camera pivot from the rotate pad or, without one, from the accelerometer. Trigger callbacks
 * apply missile damage and keep the player above platforms.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
    // Here you can set the moveTochPad to be controlled by this script
    public Joystick moveTouchPad;
    // Here you can set the rotateTouchPad to be controlled by this script
    public Joystick rotateTouchPad;
    public Joystick fireButton;
    public Joystick fireButton2;

    public float forwardSpeed = 4.0f;
    public float backwardSpeed = 1.0f;
    public float sidestepSpeed = 1.0f;
    private float jumpSpeed = 8.0f;
    private float inAirMultiplier = 0.25f;
    /// <summary>
    /// Degrees per second for yaw (x) and pitch (y) at full input.
    /// </summary>
    private Vector2 rotationSpeed = new Vector2(70.0f, 35.0f);
    // Values above this are considered tilting down and of the set points. Value is a percent 0-1
    private float tiltPositiveYAxis = 0.6f;
    // Values below this are considrered tilting up and of the set points. Value is a percent 0-1
    private float tiltNegativeYAxis = 0.4f;
    // Only tilt down if there is a minimum value, otherwise you keep tilting down even if the device is level
    private float tiltXAxisMinimum = 0.1f;

    /// <summary>
    /// Only this pivot pitches, so the body stays upright.
    /// </summary>
    public Transform cameraPivot; // The transform used for camera rotation

    private Transform thisTransform;
    private CharacterController character; // The CharacterController used for movement
    private Vector3 cameraVelocity;

    private Vector3 velocity;
	private LaserScript ls;
    private GameObject gameController;
    private bool canJump = true;

    void Start()
    {
        ls = GetComponent<LaserScript>();
        gameController = GameObject.Find("GameController");
        thisTransform = GetComponent<Transform>();
        character = GetComponent<CharacterController>();
        GameObject spawn = GameObject.Find("PlayerSpawn");
        if (spawn)
        {
            thisTransform.position = spawn.transform.position;
        }


    }


    void Update()
    {
        // At zero health all input, firing and movement stop and the player freezes in place.
        if(gameController.GetComponent<SmashTVGameController>().playerHealth > 0)
        {
            // Which flash is hidden depends on playerGun, and in VR it is always MuzzleFlash.
            if(!SmashTVGameController.isVR)
            {
                if(gameController.GetComponent<SmashTVGameController>().playerGun == 1)
                {
                    ls.MuzzleFlash2.SetActive(false);
                }
                else
                {
                    ls.MuzzleFlash.SetActive(false);
                }
            } 
            else 
            {
                ls.MuzzleFlash.SetActive(false);
            }
        
            // With no move pad assigned the player stands still.
            Vector2 movePad = moveTouchPad ? moveTouchPad.position : Vector2.zero;
            // The pad is mapped into world space, flattened and normalized, so speed comes only
            // from the magnitude of the dominant axis.
            Vector3 directionVector = thisTransform.TransformDirection(new Vector3(movePad.x, 0, movePad.y));
            directionVector.y = 0;
            directionVector.Normalize();

            Vector2 absJoyPos = new Vector2(Mathf.Abs(movePad.x), Mathf.Abs(movePad.y));

            // The larger axis picks the speed. Pad (0.3, 0.8) moves forward at 4 × 0.8 = 3.2. With
            // equal axes such as (0.5, -0.5), the sidestep branch applies: 1 × 0.5.
            if (absJoyPos.y > absJoyPos.x)
            {
                if (movePad.y > 0)
                    directionVector *= forwardSpeed * absJoyPos.y;
                else
                    directionVector *= backwardSpeed * absJoyPos.y;
            }
            else
                directionVector *= sidestepSpeed * absJoyPos.x;


            bool fireTouch = false;

            // For Mobile devices which have only ONE Touchpad
            Joystick tempTouchPad;
            if (moveTouchPad)
                tempTouchPad = moveTouchPad;
            else
                tempTouchPad = rotateTouchPad;

            // Jumping is rearmed when the finger lifts or a fire button is held.
            if (!tempTouchPad.IsFingerDown() || fireButton.IsFingerDown() || fireButton2.IsFingerDown())
            {
                canJump = true;
            }

            // && binds before ||, so a held fire button fires regardless of canJump, while a
            // double tap fires only when canJump is set. Clearing canJump makes a held double tap
            // fire for one frame.
            if (canJump && tempTouchPad.tapCount >= 2 || (fireButton.IsFingerDown() || fireButton2.IsFingerDown()))
            {
                fireTouch = true;
                canJump = false;
            }
            else if (rotateTouchPad && !rotateTouchPad.IsFingerDown() && rotateTouchPad.tapCount >= 2 || (fireButton.IsFingerDown() || fireButton2.IsFingerDown()))
            {
                fireTouch = true;
                canJump = false;
            }

            if (fireTouch)
            {
                // The timer is reset only when firing starts, so the first frame of a press
                // shoots.
                if (ls.fireGun == false)
                {
                    ls.fireGun = true;
					ls.fireTimer = 0;
                }
            }
            else
            { 
                ls.fireGun=false;
            }
            if (ls.fireGun)
            {
                // A shot fires whenever the timer is exactly 0. Without autoFire the timer keeps
                // growing, giving one shot per press. With autoFire it returns to 0 after
                // maxFireTime, and the next frame shoots again.
                if (ls.fireTimer == 0)
                {
                    ls.gameController.GetComponent<SmashTVGameController>().numberOfBullets+=1;
                    ls.laserFire();
                }
                ls.fireTimer += Time.deltaTime;				
                if (ls.fireTimer > ls.maxFireTime && ls.autoFire == true)
                {
                    ls.fireTimer = 0;
                }
            }

            directionVector += velocity;
            // Gravity is added in full each frame and not accumulated, so falling speed stays
            // constant.
            directionVector += Physics.gravity;
            directionVector *= Time.deltaTime;

            character.Move(directionVector); // Actual CharacterController move call

            // Grounding clears any stored velocity before rotation is processed.
            if (character.isGrounded)
                velocity = Vector3.zero;

            // Cannot Tilt or eam while in the air
            if (character.isGrounded)
            {

                Vector2 rotation = Vector2.zero;
                // Used for Mobile Devices with only ONE Touchpad
                if (rotateTouchPad)
                    rotation = rotateTouchPad.position;
                else
                {
                    // Accelerometer tilting is the control method
                    Vector3 tilt = Input.acceleration;

                    // Pitch comes from tilt.x, and only when tilt.z and tilt.x are both negative.
                    // |x| = 0.8 gives (0.8 − 0.6) / 0.4 = 0.5, |x| = 0.2 gives −(0.4 − 0.2) / 0.4
                    // = −0.5, and values between 0.4 and 0.6 give zero.
                    float tiltYAbs = Mathf.Abs(tilt.x);
                    if (tilt.z < 0 && tilt.x < 0)
                    {
                        // use Upward Tilt
                        if (tiltYAbs >= tiltPositiveYAxis)
                            rotation.y = (tiltYAbs - tiltPositiveYAxis) / (1 - tiltPositiveYAxis);
                        else if (tiltYAbs <= tiltNegativeYAxis)
                            rotation.y = -(tiltNegativeYAxis - tiltYAbs) / tiltNegativeYAxis;
                    }

                    // Yaw comes from tilt.y. For example, y = 0.55 gives −(0.55 − 0.1) / 0.9 =
                    // −0.5.
                    if (Mathf.Abs(tilt.y) >= tiltXAxisMinimum)
                        rotation.x = -(tilt.y - tiltXAxisMinimum) / (1 - tiltXAxisMinimum);
                }
                rotation.x *= rotationSpeed.x;
                rotation.y *= rotationSpeed.y;
                rotation *= Time.deltaTime;

                // Yaw turns the whole body about the world Y axis, and pitch turns only the camera
                // pivot, in the opposite sign.
                thisTransform.Rotate(0, rotation.x, 0, Space.World);
                cameraPivot.Rotate(-rotation.y, 0, 0);

            }


        }
	
	}

    /// <summary>
    /// Each missile hit costs 10 health and shows blood for 0.5 seconds. At zero health, VR reloads
    /// the current level, and otherwise the controller's GameOver flag is set.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Missle")
        {
            if(gameController.GetComponent<SmashTVGameController>().playerHealth > 0)
            {
                gameController.GetComponent<SmashTVGameController>().hurtSound.Play();
                gameController.GetComponent<SmashTVGameController>().blood.SetActive(true);
                gameController.GetComponent<SmashTVGameController>().bloodTimer = 0.5f;
                gameController.GetComponent<SmashTVGameController>().playerHealth -= 10;
                if (gameController.GetComponent<SmashTVGameController>().playerHealth <= 0)
                {
                    if(SmashTVGameController.isVR)
                    {
                        Application.LoadLevel(gameController.GetComponent<SmashTVGameController>().level);
                    }
                    else
                    {
                        gameController.GetComponent<SmashTVGameController>().GameOver = true;
                    }
                }
                // Missiles are destroyed only while the player is still alive.
                Destroy (other.gameObject);
            }
        }
    }
	
	/// <summary>
	/// While overlapping a platform, the player's height is snapped to 0.5 above the platform's
	/// origin on every physics step.
	/// </summary>
	void OnTriggerStay(Collider other) {
	    if (other.gameObject.tag == "Platform")
	    {
	        this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,
	            other.gameObject.transform.position.y + 0.5f, this.gameObject.transform.position.z);
	    }
	}
}
