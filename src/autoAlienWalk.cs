/*
 * Drives an alien that wanders in slow right-hand circles until the object named ZombieTarget is
 * in sight within lookAtDistance. It then chases for good and bites while within attackDistance.
 * Bites lower playerHealth on the GameController's SmashTVGameController and reload its level at
 * zero. Update only sets the Animator's Speed, and OnAnimatorMove converts it to rigidbody
 * velocity along the facing direction each animation step.
 */
using UnityEngine;

public class autoAlienWalk : MonoBehaviour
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
	noise1=sounds[0];
	// The object must carry at least two AudioSource components, read by index.
	noiseBite=sounds[1];

	}
	
	// Update is called once per frame
	void Update () 
	{
	    // Because Rage is reset here, it stays true for just the frame the chase begins, and on
	    // that frame the movement block below is skipped.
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
                        // Health drops by one every frame in range: at 60 fps, 10 points last
                        // about a sixth of a second.
                        if(Distance <= attackDistance) {
				gameController.GetComponent<SmashTVGameController>().playerHealth--;

				gameController.GetComponent<SmashTVGameController>().hurtSound.Play();
		                noiseBite.Play();

				if(gameController.GetComponent<SmashTVGameController>().playerHealth <= 0) {
					Application.LoadLevel(gameController.GetComponent<SmashTVGameController>().level);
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
						
			// chaser is never cleared, so after the first sighting the alien keeps turning toward
			// the target at speed 2 even when sight is lost.
			if(chaser==true) {
						
			lookAt();
			speed=2;
			
			} else {		 

				// The right of forward (0,0,1) is (1,0,0); RotateTowards turns toward it by at
				// most 0.5 degrees per second with the default turnDegrees.
				transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(velocity, right * turnDirection, turnDegrees * Mathf.Deg2Rad * Time.deltaTime, 1000.0f));
			}
                    animator.SetFloat("Speed", speed);
                }
		     // The RageState animation pins Speed to 0, so the alien stands still while it plays.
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
		// Slerp uses deltaTime times Damping: at 60 fps with Damping 6, each frame closes a tenth
		// of the remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}

} 
