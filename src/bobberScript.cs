/*
 * One script drives both the bobber (isBobber true) and the hook (false). It does nothing until
 * the fishingScript on the object named "Player" has canFish set, and it looks that object up by
 * name every frame. A bobber that sinks below 589 is pinned there and frozen. After that, the hook
 * moves under it and hangs 3 units lower, at 586, or follows the bobber's height while a fish is
 * on. Each frame the LineRenderer draws from lineStart to the bobber, or from the bobber to the
 * hook.
 */
using UnityEngine;

public class bobberScript : MonoBehaviour {
	public bool isBobber = true;
	public bool hookMover = true;
	
	void Start () {
	
	}

	void Update () {
		
		if(!GameObject.Find("Player").GetComponent<fishingScript>().canFish) {
			return;
		}
		
		
	if(isBobber) {
		if (transform.position.y< 589) {
			transform.position = new Vector3(transform.position.x, 589, transform.position.z);
			Quaternion targetRotation;
			
			// Vector3.zero minus the position points from the bobber toward the world origin.
			targetRotation = Quaternion.LookRotation(Vector3.zero-transform.position);
			
			transform.rotation = targetRotation;
			rigidbody.velocity = Vector3.zero;
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	
	if(!isBobber) {
		if(GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.y == 589 && hookMover) {
			GetComponent<Rigidbody>().isKinematic = true;
			float step = 10.0f * Time.deltaTime;
			// The hook heads for the point 3 below the bobber, where it hangs. MoveTowards lands
			// exactly on it once within one step, so the x and z equality below can become true.
			transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position + Vector3.down*3.0f, step);
			if(!GameObject.Find("Player").GetComponent<fishingScript>().fishOnHook) {
				// Equivalent to y != 586; it holds the hook at that height while no fish is on.
				if(transform.position.y < 586 || transform.position.y > 586) {
					transform.position = new Vector3(transform.position.x, 586, transform.position.z);
				}
			}
			else {
				// With a fish on, the hook tracks the bobber's height minus 3; for example, 589
				// gives 586.
				transform.position = new Vector3(transform.position.x, GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.y-3.0f , transform.position.z);	
			}
		}
	}
	
	if(!isBobber) {
		if(GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.y == 589) {
			if(transform.position.x == GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.x) {
				if(transform.position.z == GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.z) {
					// Clearing hookMover stops the block above from moving the hook. This block
					// still resets y to 586 on every frame that x and z match.
					hookMover = false;
					if(GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position.y == 589) {
						transform.position = new Vector3(transform.position.x, 586, transform.position.z);
					}
				}
			}
		}
	}
	
	if(isBobber) {
		// lineStart is read from fishingScript every frame, so the line follows it as it moves.
		gameObject.GetComponent<LineRenderer>().SetPosition(0,GameObject.Find("Player").GetComponent<fishingScript>().lineStart.position);
		gameObject.GetComponent<LineRenderer>().SetPosition(1,transform.position);
	}
	else {
		gameObject.GetComponent<LineRenderer>().SetPosition(0,GameObject.Find("Player").GetComponent<fishingScript>().newBobber.transform.position);
		gameObject.GetComponent<LineRenderer>().SetPosition(1,transform.position);	
	}
	}
}
