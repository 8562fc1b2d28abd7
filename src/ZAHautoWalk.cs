/*
 * Controls a zombie that sleeps until it sees the Player, then wanders, and chases and bites once
 * the player is in view and close. Update first decides whether the child MainMesh is drawn and
 * whether the zombie is awake. It then picks chase or wander and writes a Speed float to the
 * Animator, which OnAnimatorMove turns into rigidbody velocity. Biting shares state with the
 * GameController's ZombieAlienHunter: playerHealth, the blood overlay and bloodTimer.
 */
using UnityEngine;

public class ZAHautoWalk : MonoBehaviour
{
    protected Animator animator;
    private int turnDirection;
    public float DirectionDampTime = .25f;
    public float turnDegrees = .5f;
    public float maxVelocityChange = 10.0f;
    public float lookAtDistance=25.0f;
    public float attackDistance =1f;
    public float chaseRange=15.0f;
    private GameObject Target;
    private GameObject Player;
    private GameObject gameController;
    public float Damping = 6.0f;
    public float fov = 160.0f;
    public float Distance;
    private RaycastHit hit;   
    public bool chaser;
    private bool isAwake;
    public int minHealth=5;
    public int maxHealth=10;
    public int health=10;
    public float normSpeed = 1.0f;
    public float chaseSpeed = 1.4f;
    public float lookAngle=120.0f;
    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noise2;
    public AudioSource noise3;
    public AudioSource noiseBite;

	// Use this for initialization
	void Start ()
	{
	    animator = GetComponent<Animator>();
        Target = GameObject.Find("Player");	
		Player=GameObject.Find("Player");
	    gameController=GameObject.Find("GameController");
	    chaser=false;
	    // Integer Random.Range excludes the maximum, so with the defaults health is 5 to 9.
	    health=Random.Range(minHealth,maxHealth);
			
			sounds=GetComponents<AudioSource>();
	        // Four AudioSource components are required; the third plays when a chase starts and
	        // the fourth on each bite.
	        noise1=sounds[0];
	        noise2=sounds[1];
	        noise3=sounds[2];
	        noiseBite=sounds[3];
	       
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The zombie is hidden beyond 60 units. Nearer, it stays hidden until an eye-level line of
		// sight first wakes it, and from then on isAwake keeps it shown.
		GameObject MainMesh = transform.Find("MainMesh").gameObject;

		if(Vector3.Distance(Target.transform.position, transform.position)>60.0f) {
			MainMesh.SetActive(false);
		} else if(isAwake==false && !LineOfSightDrawer(Target.transform)) {
			MainMesh.SetActive(false);
		} else {

			MainMesh.SetActive(true);
			isAwake=true;
		}

		// Asleep zombies and a dead player skip all movement and attack logic.
		if(isAwake==false || (gameController.GetComponent<ZombieAlienHunter>().playerHealth<=0)) {
		

		} else { 
	    animator.SetBool("Rage",false);	
		   if (animator)
            {
            float speed = normSpeed;
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                      
            turnDirection = 1;
              	// A new chase starts only when the target lies within lookAngle of the facing
              	// direction and in sight. An existing chaser skips both tests and keeps hunting
              	// from any angle.
              	if((islookAt() && chaser==false && LineOfSightDrawer(Target.transform)) || chaser==true) {

                    Distance = Vector3.Distance(Target.transform.position, transform.position);
                    if(Distance < lookAtDistance) {
                        if(chaser==false) {
                            animator.SetBool("Rage",true);
                           noise3.Play();
                                                
                            chaser=true;
                        } 
                        if(Distance <= attackDistance) {
				// Each frame in bite range re-arms the blood overlay for 0.5 seconds and costs one
				// health point.
				gameController.GetComponent<ZombieAlienHunter>().blood.SetActive(true);
				gameController.GetComponent<ZombieAlienHunter>().bloodTimer=0.5f;
				gameController.GetComponent<ZombieAlienHunter>().playerHealth--;
				noiseBite.Play();
				gameController.GetComponent<ZombieAlienHunter>().hurtSound.Play();
				if(gameController.GetComponent<ZombieAlienHunter>().playerHealth <= 0 && gameController.GetComponent<ZombieAlienHunter>().GameOver == false) {
					Application.LoadLevel(gameController.GetComponent<ZombieAlienHunter>().level);
				}
                        } else {
						// Leaving bite range while still within lookAtDistance hides the blood
						// overlay at once rather than waiting for bloodTimer.
						gameController.GetComponent<ZombieAlienHunter>().blood.SetActive(false);
			} 		 			
                    } else {
				    
                    }
                } else {
	
		}

                if (!animator.GetBool("Rage")  &&  turnDirection != 0f)
                {
                    // Constantly translate change in direction into change in velocity to turn character
                    // Apple change in the velocity from the current direction
                       Vector3 velocity = transform.forward;
                        // Ignore current pitch when calculating direction of character
                    velocity.y = 0;
                    velocity = velocity.normalized;
        
                    // Use velocity and direction to find the direction to turn
                    // Right vector is forward rotate -90, cross product
                    Vector3 right = new Vector3(velocity.z, 0, -velocity.x);
						
			if(chaser==true) {
						
			lookAt();
			speed=chaseSpeed;
			
			} else {		 
				// turnAngle resets the turn rate to 12 degrees per second, a full circle in 30
				// seconds. If a layer-8 collider is within 1 unit ahead, it uses 90 degrees per
				// second instead.
				turnAngle();
				transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(velocity, right * turnDirection, turnDegrees * Mathf.Deg2Rad * Time.deltaTime, 1000.0f));
			}

                    animator.SetFloat("Speed", speed);
                }
		     if (stateInfo.nameHash == Animator.StringToHash("RunController.RageState")) {
				animator.SetFloat("Speed", 0);
		    }

		    // At zero health or below, Speed is forced to 0 after the other writes this frame, so
		    // the body stops.
		    if(health<=0) {
			animator.SetFloat("Speed",0);

		    }
               
            
        }
    }

	}

    void OnAnimatorMove()
    {
        Animator animator = GetComponent<Animator>();
        if (animator)
        {
            rigidbody.velocity = transform.forward * animator.GetFloat("Speed");
        }
    }
	
    bool LineOfSight(Transform target)
    {
		if(Physics.Linecast(transform.position, target.position, out hit)) {

			return true;
		}
        return false;
    }
    
    /// <summary>
    /// The target counts as visible only if the first collider the eye-level cast hits is not
    /// tagged Level; the cast stores into the hit field shared with LineOfSight.
    /// </summary>
    bool LineOfSightDrawer(Transform target) {

	// aiming at half height of the enemies instead
	// also checks for blocks in the way of linecast
	// has to be checked before activating enemies

	Vector3 eyePosition = new Vector3(transform.position.x,transform.position.y+1.0f, transform.position.z);
	if(Physics.Linecast(eyePosition, target.position, out hit)) {
	if(hit.collider.gameObject.tag!="Level") {	
		return true;
		}
	}
	return false;

    
    }

   public void lookAt() {
			 Quaternion rotation = Quaternion.LookRotation (Target.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}

   private bool islookAt() {

	
	// If not in angle will return false, which means enemy will not be activated.
	Vector3 targetDir = Target.transform.position - transform.position;
	// Vector3.Angle returns 0 to 180 degrees, so a lookAngle of 120 accepts a 240-degree cone and
	// only a target behind the zombie goes unnoticed.
	float angle = Vector3.Angle(targetDir, transform.forward);

	if(angle<lookAngle) {
	    return true;
	}
	return false;
    }

    private void turnAngle()  {

	// seeks a wall and if it feels it, turns back instead of walking around it
	turnDegrees=12.0f;
	Ray ray = new Ray(transform.position, transform.forward);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1.0f,1<<8)){
            // wall layer
            turnDegrees = 90.0f;
        }
    }
}
