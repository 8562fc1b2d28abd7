/*
 * Controls a dog that wanders until it sees ZombieTarget, then stands, faces the target, barks and
 * shoots projectiles at it. Visibility of the child MainMesh, chasing and firing are all decided
 * fresh each Update from distance and a line-of-sight cast. The dog's rigidbody velocity is set
 * directly rather than through an Animator.
 */
using UnityEngine;

public class ZombieDogScript : MonoBehaviour
{
    public float DirectionDampTime = .25f;
    public float turnDegrees = .5f;

    private int turnDirection = 1;

    public float maxVelocityChange = 10.0f;
    public float speed = 1.0f;
    public float lookAtDistance=15.0f;
    private GameObject Target;
    public float Damping = 6.0f;
    public float Distance;
    private RaycastHit hit;   
    private bool chaser;
    public int health=10;
    public GameObject ballPrefab;
    public float minBulletSpeed=5.0f;
    public float maxBulletSpeed=10.0f;

    public float minfireTime=5.0f;
    public float maxfireTime=15.0f;
    public float shootTimer=2.0f;
    public float errorMargin=0.5f;


	// Use this for initialization
	void Start ()
	{
        Target = GameObject.Find("ZombieTarget"); 
	}
	
	// Update is called once per frame
	void Update () 
	{
        GameObject MainMesh = transform.Find("MainMesh").gameObject;
        // The mesh is hidden beyond 40 units or when out of sight. The line-of-sight branch below
        // shows it again whenever the target is visible, whatever the distance.
        if(Vector3.Distance(Target.transform.position, transform.position)>40.0f) {
            MainMesh.SetActive(false);
        } else if(LineOfSight(Target.transform)==false) {
            MainMesh.SetActive(false);
        }
        chaser=false;
	        
                     
            if(LineOfSight(Target.transform)) {	
                MainMesh.SetActive(true);
                  Distance = Vector3.Distance(Target.transform.position, transform.position);
        
                 if(Distance < lookAtDistance) {
                   
                      lookAt();
                     MainMesh.animation.Play("bark");
                    chaser=true;
                    // The timer only runs while the target is within lookAtDistance, so shots come
                    // every 2 seconds of barking and the countdown pauses otherwise.
                    shootTimer-=Time.deltaTime;
                    if(shootTimer<0.0f) {
                        shootTimer=2.0f;
                        fireProjectileStraight();
                    }
                    // The dog stands still while barking; returning skips the wander movement.
                    rigidbody.velocity=Vector3.zero;
                    return;
                }

            }
        

                           
            if(chaser==false) {
                
                // A speed of 0 switches the animation to eating, and the velocity set below then
                // stays zero.
                if(speed!=0) {
                
                MainMesh.animation.Play("walk_injured");
                } else {
                    
                    MainMesh.animation.Play("eat");
                }
                
                Vector3 velocity = transform.forward;
                velocity.y=0;
                velocity=velocity.normalized;

                Vector3 right = new Vector3(velocity.z, 0, -velocity.x);
                                            
                // The dog turns right at turnDegrees per second, 0.5 by default, and moves at
                // speed along its flattened forward direction.
                transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(velocity, right * turnDirection, turnDegrees * Mathf.Deg2Rad * Time.deltaTime, 1000.0f));
                rigidbody.velocity=velocity*speed;
     
            }
           
    }

    bool LineOfSight(Transform target)
    {
        if(Physics.Linecast(transform.position, target.position, out hit)) {
    if(hit.collider.gameObject.tag!="Level") {    
        return true;
        }
    }
    return false;
    
	}
	void lookAt() {
			 Quaternion rotation = Quaternion.LookRotation (Target.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}
	
    void fireProjectileStraight() {

      Vector3 position = new Vector3(transform.position.x,transform.position.y+1.0f, transform.position.z);
        Quaternion rotation = Quaternion.LookRotation (Target.transform.position - transform.position);
        GameObject ball = Instantiate(ballPrefab, position, rotation) as GameObject;
        // The aim point is jittered by up to errorMargin in any direction, and the speed is drawn
        // from 5 to 10 by default. The ballPrefab needs a Rigidbody, and each ball is removed
        // after 5 seconds.
        ball.rigidbody.velocity=((Target.transform.position+Random.insideUnitSphere*errorMargin)-position).normalized*Random.Range(minBulletSpeed,maxBulletSpeed);
        Destroy(ball,5.0f);                

    }
}
