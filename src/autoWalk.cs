using UnityEngine;

/// <summary>
/// The arena's zombie: the sneak game's zombie reporting to SmashTVGameController. It stays hidden
/// until it first sees the player, then chases and bites.
/// </summary>
public class autoWalk : MonoBehaviour {

	protected Animator animator;

	int turnDirection;
	public float turnDegrees = 0.5f;

	public float lookAtDistance = 25f;

    public float attackDistance =1f;
	public float Distance;
	public float Damping = 6f;

	GameObject Target;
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
	public AudioSource noise3;
	public AudioSource noiseBite;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		Target = GameObject.Find("Player");	
		gameController = GameObject.Find("GameController");
		chaser = false;
		// Integer Range excludes the max, so health is 5..9 with the defaults.
		health = Random.Range(minHealth,maxHealth);
		
		// At least four AudioSources are required: index 2 is the rage cry and index 3 is the
		// bite.
		sounds = GetComponents<AudioSource>();
		noise3 = sounds[2];
		noiseBite = sounds[3];
	}

	// Update is called once per frame
	void Update () {
	
     GameObject MainMesh =transform.Find("MainMesh").gameObject;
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
			
		// Once awake, the zombie never sleeps again.
		isAwake = true;
		}
		
		if(!isAwake)
		return;
		
	if(gameController.GetComponent<SmashTVGameController>().playerHealth<=0)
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
				
			if(Distance<=attackDistance)
			{
			gameController.GetComponent<SmashTVGameController>().blood.SetActive(true);
			gameController.GetComponent<SmashTVGameController>().bloodTimer=0.5f;			
			
			gameController.GetComponent<SmashTVGameController>().playerHealth-=1;			
			noiseBite.Play();
			gameController.GetComponent<SmashTVGameController>().hurtSound.Play();
			if(gameController.GetComponent<SmashTVGameController>().playerHealth<=0&&!gameController.GetComponent<SmashTVGameController>().GameOver)
			{
			// In VR the level reloads at once. Otherwise the controller shows its end screens.
			if(SmashTVGameController.isVR)
			{
			Application.LoadLevel(gameController.GetComponent<SmashTVGameController>().level);
			}
			else
			{
				gameController.GetComponent<SmashTVGameController>().GameOver = true;
			}
			}

			
			}
			else
			{
			gameController.GetComponent<SmashTVGameController>().blood.SetActive(false);
			}			
			
			}
			
			}
			// Movement is skipped on the frame Rage is set.
			if(!animator.GetBool("Rage"))
			{		
			if(turnDirection != 0)
			{
			Vector3 myForward = transform.forward;
			myForward.y = 0;
			myForward = myForward.normalized;
			
			Vector3 right = new Vector3(myForward.z, 0, -myForward.x);
			
			if(chaser)
			{
			
			lookAt();
			speed = chaseSpeed;
			}
			else
			{
			
			turnAngle();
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
	/// The rigidbody's velocity follows the facing at the animator's Speed, in place of root motion.
	/// </summary>
	void OnAnimatorMove ()
	{
		Animator animator = GetComponent<Animator>();

		if (animator)
		{
		rigidbody.velocity = transform.forward * animator.GetFloat("Speed");
		}
	}

	bool LineOfSightDrawer(Transform target)
	{
	
		// The ray starts 1 unit above the pivot. Sight is true when the first collider hit is not
		// tagged Level, and false when nothing is hit.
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
		if (Physics.Raycast (ray, out hit, 1f,1<<8))
		{
			turnDegrees = 90f;
		}	
		
	}
	
}
