/*
 * Runs a fish's behaviour each frame, choosing among three modes. It swims toward bait assigned by
 * baitScript, chases the hook when the hook is within biteDistance and below 589 and no fish is
 * hooked, or else wanders under physics toward random waypoints kept between minY and maxY. Coming
 * within 0.1 units of a free hook marks the fish caught and sets the shared fishOnHook flag in the
 * Player's fishingScript. While that flag is set, other fish neither chase nor bite. A caught fish
 * rides the hook until the hook reaches 589. Then it clears the flag, is placed at fishDropZone as
 * a plain physics object, and removes this component.
 */
using UnityEngine;

public class fishSwim : MonoBehaviour {

	public float Speed = 20.0f;
	public float Range = 10.0f;
	public float minY = 550.0f;
	public float maxY = 588.0f;
	public float biteDistance = 20.0f;
	private Vector3 wayPoint;
	
	private bool caught;
	private GameObject Target;
	public bool getBait;
	public GameObject baitToEat;
	
	void Start() {
		Wander();
		// Target is the hook object, read once at Start.
		Target = GameObject.Find("Player").GetComponent<fishingScript>().newHook;
	}
	
	void Update() {
		
		// A destroyed bait compares equal to null in Unity, which ends the bait chase.
		if(baitToEat == null) {
			getBait = false;
		}
		
		if(getBait) {
			// Kinematic, so MoveTowards positions the fish directly without the physics engine
			// pushing back.
			GetComponent<Rigidbody>().isKinematic = true;
			float step = (Speed/2) * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, baitToEat.transform.position, step);
			Quaternion targetRotation = Quaternion.LookRotation(baitToEat.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime *1);
			Debug.Log("move towards bait"+baitToEat.transform.position.y+", "+transform.position.y);
		}
		else {
			
		float hookDistance = Vector3.Distance(Target.transform.position,transform.position);
		bool chasingHook = false;
		if(!GameObject.Find("Player").GetComponent<fishingScript>().fishOnHook) {
			if(hookDistance<biteDistance) {
				// The hook hangs at 586 once cast, so this is true while it is in the water.
				if(Target.transform.position.y<589) {
			
					// The bobber turns blue while a fish is chasing the hook and green once one
					// bites.
					GameObject.Find("Player").GetComponent<fishingScript>().newBobber.renderer.material.color = Color.blue;
			
					GetComponent<Rigidbody>().isKinematic = true;
					float step = (Speed/2) * Time.deltaTime;
					transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, step);
					Quaternion targetRotation = Quaternion.LookRotation(Target.transform.position - transform.position);
					transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime *1);
					
					chasingHook = true;
				}
			}
		}
		
		//regular stuff below
			if(!chasingHook && !caught) {
				// Wandering steers by rigidbody velocity, which needs a non-kinematic body.
				GetComponent<Rigidbody>().isKinematic = false;
				Vector3 toWayPoint = wayPoint - transform.position;
				Vector3 newVelocity = rigidbody.velocity;
				
				Quaternion targetRotation = Quaternion.LookRotation(wayPoint - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime *1);
				if(!caught && !getBait) {
					// Sets a velocity of Speed units per second straight at the waypoint; for
					// example, 20 units per second.
					newVelocity = toWayPoint.normalized * Speed;
					rigidbody.velocity = newVelocity;
					if((transform.position - wayPoint).magnitude <3) {
						Wander();
					}
				}
			}
			
			// Coming within 0.1 units of a free hook is a bite, whether the fish was chasing it or
			// just passing.
			if (hookDistance<0.1f && !GameObject.Find("Player").GetComponent<fishingScript>().fishOnHook) {
				// caught is never cleared, so from here the fish only follows the hook until the
				// component is removed.
				caught = true;
				
				GameObject.Find("Player").GetComponent<fishingScript>().newBobber.renderer.material.color = Color.green;
				
				GameObject.Find("Player").GetComponent<fishingScript>().fishOnHook = true;
				
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
					
			}
			
			
			if(caught) {
				// Snaps to the hook every frame, so the fish rises and falls with it.
				transform.position=new Vector3(Target.transform.position.x,Target.transform.position.y,Target.transform.position.z);
				transform.rotation = Quaternion.Euler(-90.0f, 90.0f, 0f);
				
				if(transform.position.y >= 589) {
					GameObject.Find("Player").GetComponent<fishingScript>().fishOnHook = false;
					
					gameObject.GetComponent<Rigidbody>().isKinematic = false;
					
					// Turning off the trigger gives the fish a solid collider, so it rests at the
					// drop zone.
					gameObject.GetComponent<BoxCollider>().isTrigger = false;
					
					// Random.Range with ints excludes the upper bound, so the yaw falls between
					// 180 and 359 degrees.
					transform.rotation = Quaternion.Euler(0.0f, (180 + Random.Range(0,180)), 270f);
					// Offsets each axis by 0 to 0.01 from fishDropZone.
					gameObject.transform.position = new Vector3(GameObject.Find("Player").GetComponent<fishingScript>().fishDropZone.position.x + Random.value/100f, GameObject.Find("Player").GetComponent<fishingScript>().fishDropZone.position.y + Random.value/100f, GameObject.Find("Player").GetComponent<fishingScript>().fishDropZone.position.z + Random.value/100f);
					gameObject.tag = "Untagged";
					
					// Removes only this component; the fish object stays in the scene.
					Destroy(this);
				}
			}
		}
	}
	
	void Wander() {
		// A fish at y 585 with Range 10 gets a y between 575 and 595, which the checks below clamp
		// into 550 to 588.
		wayPoint = new Vector3(Random.Range(transform.position.x - Range, transform.position.x + Range), Random.Range(transform.position.y - Range, transform.position.y + Range), Random.Range(transform.position.z - Range, transform.position.z + Range));
		if(wayPoint.y < minY) {
			wayPoint.y = minY;
		}
		if(wayPoint.y >maxY) {
			wayPoint.y = maxY;
		}
	}
}
