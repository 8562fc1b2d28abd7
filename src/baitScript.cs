/*
 * Lets bait fall until it drops below a randomised height and then freezes it. A fish tagged
 * "Enemy" that enters the trigger is pointed at this bait through its fishSwim fields. A fish that
 * stays within 0.1 units eats the bait, which destroys it.
 */
using UnityEngine;

public class baitScript : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
		// Rerolled every frame to a value between 580 and 588, so the height at which the bait
		// stops varies.
		float waterLevel = 580.0f + 8.0f * Random.value;
		
		if(!GetComponent<Rigidbody>().isKinematic) {
			if(transform.position.y < waterLevel) {
				GetComponent<Rigidbody>().isKinematic = true;	
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// Skips a fish that already has getBait set, so it keeps its current bait.
		if(other.gameObject.tag == "Enemy"  && !other.gameObject.GetComponent<fishSwim>().getBait) {
			other.gameObject.GetComponent<fishSwim>().getBait = true;
			other.gameObject.GetComponent<fishSwim>().baitToEat = gameObject;
			Debug.Log("Bait Seen.");
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(other.gameObject.tag == "Enemy" ) {
			float distance = Vector3.Distance(other.gameObject.transform.position,transform.position);
			Debug.Log("Distance.");
			if(distance < 0.1) {
				Debug.Log("Bait Ate.");
				other.gameObject.GetComponent<fishSwim>().getBait = false;
				// Once the bait is destroyed, fishSwim sees baitToEat as null and returns to its
				// other behaviour.
				Destroy(gameObject);
			}
		}
	}
}
