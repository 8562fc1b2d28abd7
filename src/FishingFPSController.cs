using UnityEngine;

/// <summary>
/// Same movement and turning as FPSController, but with no health check, no shooting and no tilt
/// fallback. castTouchPad casts the fishing line instead.
/// </summary>
public class FishingFPSController : MonoBehaviour
{
    // Here you can set the moveTochPad to be controlled by this script
    public Joystick moveTouchPad;
    // Here you can set the rotateTouchPad to be controlled by this script
    public Joystick rotateTouchPad;
	public Joystick castTouchPad;

    public float forwardSpeed = 4.0f;
    public float backwardSpeed = 1.0f;
    public float sidestepSpeed = 1.0f;
    private float jumpSpeed = 8.0f;
    private float inAirMultiplier = 0.25f;
    private Vector2 rotationSpeed = new Vector2(70.0f, 35.0f);
    // Values above this are considered tilting down and of the set points. Value is a percent 0-1
    private float tiltPositiveYAxis = 1.0f;
    // Values below this are considrered tilting up and of the set points. Value is a percent 0-1
    private float tiltNegativeYAxis = 1.0f;
    // Only tilt down if there is a minimum value, otherwise you keep tilting down even if the device is level
    private float tiltXAxisMinimum = 0.0f;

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
        // Here gameController is the Player object itself, which must carry fishingScript.
        gameController = GameObject.Find("Player");
        thisTransform = GetComponent<Transform>();
        character = GetComponent<CharacterController>();
        GameObject spawn = GameObject.Find("PlayerSpawn");
        if (spawn)
        {
            thisTransform.position = spawn.transform.position;
        }
		// The bobber starts at lineStart before any cast.
		gameController.GetComponent<fishingScript>().newBobber.transform.position = gameController.GetComponent<fishingScript>().lineStart.position;


    }


    void Update()
    {
        // Speed follows the larger pad axis, so pad (0.3, 0.8) moves forward at 4 × 0.8 = 3.2.
        // With no move pad assigned the player stands still.
        Vector2 movePad = moveTouchPad ? moveTouchPad.position : Vector2.zero;
        Vector3 directionVector = thisTransform.TransformDirection(new Vector3(movePad.x, 0, movePad.y));
        directionVector.y = 0;
        directionVector.Normalize();

        Vector2 absJoyPos = new Vector2(Mathf.Abs(movePad.x), Mathf.Abs(movePad.y));

        if (absJoyPos.y > absJoyPos.x)
        {
            if (movePad.y > 0)
                directionVector *= forwardSpeed * absJoyPos.y;
            else
                directionVector *= backwardSpeed * absJoyPos.y;
        }
        else
            directionVector *= sidestepSpeed * absJoyPos.x;



        // For Mobile devices which have only ONE Touchpad
        Joystick tempTouchPad;
        if (moveTouchPad)
            tempTouchPad = moveTouchPad;
        else
            tempTouchPad = rotateTouchPad;

        if (!tempTouchPad.IsFingerDown())
        {
            canJump = true;
        }

        if (canJump && tempTouchPad.tapCount >= 2)
        {
            canJump = false;
        }
        else if (rotateTouchPad && !rotateTouchPad.IsFingerDown() && rotateTouchPad.tapCount >= 2)
        {
            canJump = false;
        }
		
            // castLine runs on every frame the pad is held while canFish is true.
            if (castTouchPad.IsFingerDown() && gameController.GetComponent<fishingScript>().canFish){
			gameController.GetComponent<fishingScript>().castLine();
		}

        directionVector += velocity;
        directionVector += Physics.gravity;
        // Gravity is added as a speed and scaled by deltaTime into this frame's step.
        directionVector *= Time.deltaTime;

        character.Move(directionVector); // Actual CharacterController move call

        if (character.isGrounded)
            velocity = Vector3.zero;

        // Cannot Tilt or eam while in the air
        if (character.isGrounded)
        {

            // Without rotateTouchPad, rotation stays zero and the view never turns.
            Vector2 rotation = Vector2.zero;
            // Used for Mobile Devices with only ONE Touchpad
            if (rotateTouchPad)
                rotation = rotateTouchPad.position;
            
            rotation.x *= rotationSpeed.x;
            rotation.y *= rotationSpeed.y;
            rotation *= Time.deltaTime;

            // Yaw in world space on the body and pitch on the pivot keep the controller upright.
            thisTransform.Rotate(0, rotation.x, 0, Space.World);
            cameraPivot.Rotate(-rotation.y, 0, 0);


        }
	
	}
}
