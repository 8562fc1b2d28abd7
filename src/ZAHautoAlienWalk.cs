/*
 * Controls a wandering alien that hunts the object named ZombieTarget. Update checks line of sight
 * and turns the alien into a permanent chaser once the target is within lookAtDistance. Inside
 * attackDistance it drains the GameController's playerHealth. Update only writes a Speed float to
 * the Animator, and OnAnimatorMove turns that value into rigidbody velocity along the facing
 * direction.
 */
using UnityEngine;

public class ZAHautoAlienWalk : MonoBehaviour
{
    protected Animator animator;
    private int turnDirection;
    public float DirectionDampTime = .25f;
    public float turnDegrees = .5f;
    public float maxVelocityChange = 10.0f;
    public float lookAtDistance=25.0f;
    public float attackDistance =1.5f;
    public float chaseRange=15.0f;
    private GameObject Target;
    private GameObject gameController;
    public float Damping = 6.0f;
    public float fov = 160.0f;
    public float Distance;
    private RaycastHit hit;   
    private bool chaser;
    public int health=5;
    public AudioSource[] sounds;
    public AudioSource noise1;
    public AudioSource noiseBite;

	// Use this for initialization
	void Start ()
	{
	    animator = GetComponent<Animator>();
        Target = GameObject.Find("ZombieTarget");	
	gameController=GameObject.Find("GameController");
	chaser=false;
			
			sounds=GetComponents<AudioSource>();
	// Needs at least two AudioSource components on the object; the second is the bite sound.
	noise1=sounds[0];
	noiseBite=sounds[1];


	}
	
	// Update is called once per frame
	void Update () 
	{
	    // Rage is cleared every frame, so it is true only on the frame the chase starts, and on
	    // that frame the turning block below is skipped.
	    animator.SetBool("Rage",false);	
		   if (animator)
            {
        	    float speed = 1;
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                      
            turnDirection = 1;
              
                if(LineOfSight(Target.transform)) {	
                    Distance = Vector3.Distance(Target.transform.position, transform.position);
                    if(Distance < lookAtDistance) {
                        if(chaser==false) {
                            animator.SetBool("Rage",true);
                    
                            
                            chaser=true;
                        } 
                        // Damage is applied once per frame while in range, so at 60 fps a
                        // playerHealth of 10 is gone in about a sixth of a second. After that the
                        // current level index is reloaded.
                        if(Distance <= attackDistance) {
				gameController.GetComponent<ZombieAlienHunter>().playerHealth--;

				gameController.GetComponent<ZombieAlienHunter>().hurtSound.Play();
		                noiseBite.Play();

				if(gameController.GetComponent<ZombieAlienHunter>().playerHealth <= 0) {
					Application.LoadLevel(gameController.GetComponent<ZombieAlienHunter>().level);
				}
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
						
			// Once chasing, the alien keeps turning toward the target and walks at speed 2 even
			// after losing sight of it, because chaser is never reset.
			if(chaser==true) {
						
			lookAt();
			speed=2;
			
			} else {		 

				// RotateTowards limits the turn to turnDegrees per second. Since turnDirection is
				// always 1, the alien drifts right; with 0.5 degrees a full circle takes 720
				// seconds.
				transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(velocity, right * turnDirection, turnDegrees * Mathf.Deg2Rad * Time.deltaTime, 1000.0f));
			}
                    animator.SetFloat("Speed", speed);
                }
		     // While the RageState animation plays, Speed is overridden to 0 so the alien halts
		     // for it.
		     if (stateInfo.nameHash == Animator.StringToHash("RunController.RageState")) {
				animator.SetFloat("Speed", 0);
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
		// Something must be hit, and objects tagged Level block sight.
		if(Physics.Linecast(transform.position, target.position, out hit) && hit.collider.gameObject.tag!="Level") {
			
			return true;
		}
        return false;
    }
	
      void lookAt() {
			 Quaternion rotation = Quaternion.LookRotation (Target.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}

} 
