/*
 * Drives a zombie that stays hidden until it first sees the player, then wanders, or chases and
 * bites. Update shows or hides the MainMesh child by distance and line of sight and keeps the
 * zombie awake once woken. It switches the zombie to chaser once the player is in view and range,
 * and in attack range it takes player health through the game controller. Chasers turn toward the
 * player, and OnAnimatorMove sets their velocity from the animator's Speed. Other zombies turn on
 * a circle that tightens near walls.
 */
using UnityEngine;

public class sneakautoWalk : MonoBehaviour {

	protected Animator animator;
	public float DirectionDampTime = 0.25f;

	int turnDirection;
	public float turnDegrees = 0.5f;

	public float maxVelocityChange = 10f;

	public float lookAtDistance = 25f;

    public float attackDistance =1f;
	public float chaseRange = 15f;
	public float Distance;
	public float Damping = 6f;

	GameObject Target;
    GameObject Player;
	GameObject gameController;

	public float fov = 160f;
	public int minHealth = 5;
	public int maxHealth = 10;
	public int health = 10;

	public float normSpeed = 1f;
	public float chaseSpeed = 1.4f;

	RaycastHit hit;
	
	public bool chaser;

	bool isAwake;

	public AudioSource[] sounds;
	public AudioSource noise1;
	public AudioSource noise2;
	public AudioSource noise3;
	public AudioSource noiseBite;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		Target = GameObject.Find("Player");	
		Player = GameObject.Find("Player");	
		gameController = GameObject.Find("GameController");
		chaser = false;
		// Health runs from minHealth up to maxHealth minus one, since int Random.Range excludes
		// its maximum; the defaults give 5 to 9.
		health = Random.Range(minHealth,maxHealth);
		
		// Needs at least four AudioSources; the fourth is the bite.
		sounds = GetComponents<AudioSource>();
		noise1 = sounds[0];
		noise2 = sounds[1];
		noise3 = sounds[2];
		noiseBite = sounds[3];
		
	
	}

	// Update is called once per frame
	void Update () {
	
     GameObject MainMesh =transform.Find("MainMesh").gameObject;
			// Beyond 40 units the mesh is hidden even after waking, which also keeps the player's
			// shots from hitting it.
			if(Vector3.Distance(Target.transform.position, transform.position) >40f)
			{
				MainMesh.SetActive(false);
			}
		else if(!isAwake && !LineOfSightDrawer(Target.transform))
		{
		MainMesh.SetActive(false);
		}
		else
		{
		MainMesh.SetActive(true);
			
		// Once set, isAwake is never cleared, so a woken zombie keeps acting when out of sight.
		isAwake = true;
		}
		
		if(!isAwake)
		return;
		
	if(gameController.GetComponent<TheSneakGameController>().playerHealth<=0)
	return;

		animator.SetBool("Rage",false);
		if (animator)
			{
			
			float speed = normSpeed;
			AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
			
			turnDirection = 1;
		
		if((islookAt()&&!chaser&&LineOfSightDrawer(Target.transform))||chaser)
		{		
			Distance = Vector3.Distance(Target.transform.position, transform.position);
	
			if(Distance<lookAtDistance||chaser)
			{
				if(!chaser)
				{
				animator.SetBool("Rage",true);
				chaser = true;	
				noise3.Play();
				}
				
			// Damage is applied each frame within attackDistance, so standing close drains 1
			// health per frame.
			if(Distance<=attackDistance)
			{
			gameController.GetComponent<TheSneakGameController>().blood.SetActive(true);
			gameController.GetComponent<TheSneakGameController>().bloodTimer=0.5f;			
			
			gameController.GetComponent<TheSneakGameController>().playerHealth-=1;			
			noiseBite.Play();
			gameController.GetComponent<TheSneakGameController>().hurtSound.Play();
			if(gameController.GetComponent<TheSneakGameController>().playerHealth<=0&&!gameController.GetComponent<TheSneakGameController>().GameOver)
			{
			if(TheSneakGameController.isVR)
			{
			// In VR, death reloads the scene at once; otherwise GameOver lets the controller show
			// the restart screen.
			Application.LoadLevel(gameController.GetComponent<TheSneakGameController>().level);
			}
			else
			{
				gameController.GetComponent<TheSneakGameController>().GameOver = true;
			}
			}

			
			}
			else
			{
			gameController.GetComponent<TheSneakGameController>().blood.SetActive(false);
			}			
			
			}
			
			}
			// In the frame a zombie starts raging, Rage is true, so it neither turns nor sets
			// Speed.
			if(!animator.GetBool("Rage"))
			{		
			if(turnDirection != 0)
			{
			Vector3 myForward = transform.forward;
			myForward.y = 0;
			myForward = myForward.normalized;
			
			// The horizontal right of forward: forward (0,0,1) gives (1,0,0), so wandering turns
			// clockwise as seen from above.
			Vector3 right = new Vector3(myForward.z, 0, -myForward.x);
			
			if(chaser)
			{
			
			lookAt();
			speed = chaseSpeed;
			}
			else
			{
			
			turnAngle();
			// Turns toward the right at turnDegrees per second: 12 normally, 90 when a wall is
			// close.
			transform.rotation = Quaternion.LookRotation (Vector3.RotateTowards(myForward, right*turnDirection, turnDegrees * Mathf.Deg2Rad*Time.deltaTime, 1000f));
			}
			
			animator.SetFloat("Speed", speed);
			}
			
			}
			
			if( state.nameHash == Animator.StringToHash("RunController.RageState"))
			{
			animator.SetFloat("Speed", 0);
			}
						
			if(health<=0)
			{
			animator.SetFloat("Speed", 0);
			}
			
		}
	}
	
	
	/// <summary>
	/// Because this method exists, the Animator does not apply root motion itself; the rigidbody's
	/// velocity follows the facing at the animator's Speed instead.
	/// </summary>
	void OnAnimatorMove ()
	{
		Animator animator = GetComponent<Animator>();

		if (animator && chaser)
		{
		// Non-chasers get no velocity here.
		rigidbody.velocity = transform.forward * animator.GetFloat("Speed");
		}
	}
	
	
	bool LineOfSight(Transform target)
	{
			// True when the segment hits any collider at all, including the target's own.
			if(Physics.Linecast(transform.position, target.position, out hit))
			{
				return true;
			}
			return false;
	}

	bool LineOfSightDrawer(Transform target)
	{
	
		// The eye sits 1 unit above the pivot; sight needs the first collider hit not to be tagged
		// Level, and a segment that hits nothing counts as no sight.
		Vector3 eyePosition = new Vector3(transform.position.x,transform.position.y+1,transform.position.z);
		
		if(Physics.Linecast(eyePosition, target.position, out hit))
			{
				if(hit.collider.gameObject.tag != "Level")
				return true;
				else
				return false;
			}
			return false;
	}

	public void lookAt()
	{
		Quaternion lookRotation = Quaternion.LookRotation(Target.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * Damping);
	}
	
	bool islookAt()
	{
			Vector3 toOther  =  (Target.transform.position - transform.position);
        float angle = Vector3.Angle(toOther, transform.forward);
        // Vector3.Angle is at most 180, so with the default fov of 160 only directions more than
        // 160 degrees from forward are blind.
        if (angle < fov)
        {
		return true;
        }	
	return false;
	}
	
	void turnAngle()
	{
		turnDegrees = 12f;
		Ray ray = new Ray (transform.position, transform.forward);
		RaycastHit hit;
		// Looks 1 unit ahead, on layer 8 only.
		if (Physics.Raycast (ray, out hit, 1f,1<<8))
		{
			turnDegrees = 90f;
		}	
		
	}
	
}
