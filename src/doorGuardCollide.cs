/*
 * Moves a door up by openSpeed per frame while it is opening, hiding its renderer, and down again
 * while it is closing, showing it. OpenDoor and CloseDoor only set the state that Update acts on.
 * An enemy that bumps the door has changeDirection called on its moveGuard.
 */
using UnityEngine;

public class doorGuardCollide : MonoBehaviour {
	
	private float minHeight; // height when closed
	private float maxHeight; // height when open
	private float open;  //0 = nothing; 1 = opening; 2 = closing
	public int numberOfObjectsActivatingThis;
	
	public float openSpeed = 1.0f;
	public float distance = 3.0f;

	public GameObject laserTarget;

	void Start () {
		minHeight = transform.position.y;
		// For a start height of 10 and a distance of 3, the door rises to 13.
		maxHeight = transform.position.y + distance;
		open = 0.0f;
	}
	
	
	void Update () {
		
		// The opening state is never cleared, so once the door reaches maxHeight, every later
		// frame passes through this check without moving it.
		if(open == 0.0f) {
			return;	
		}
	
	if(open == 1.0f) {
		if(transform.position.y < maxHeight) {
			// Moves a fixed amount per frame, in local space, so the door can end up to one
			// openSpeed above maxHeight.
			transform.Translate(0,openSpeed,0);
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
	if(open == 2.0f) {
		if(transform.position.y > minHeight) {
			transform.Translate(0,-openSpeed,0);
			gameObject.GetComponent<Renderer>().enabled = true;
		}
	}
	
	// Clamps the last downward step so the door rests exactly at minHeight, which lets the check
	// below return it to idle.
	if(transform.position.y < minHeight) {
		transform.position = new Vector3(transform.position.x, minHeight, transform.position.z);	
	}
	if(open == 2.0f) {
		if(transform.position.y <= minHeight) {
			open = 0.0f;
		}
	}
	
	}
	
	void OnCollisionEnter (Collision other) {
		if(other.gameObject.tag == "Enemy") {
			other.gameObject.GetComponent<moveGuard>().changeDirection();
		}
	}

	public void OpenDoor() {
		open = 1.0f;
	}
	
	public void CloseDoor() {
		open = 2.0f;
	}
}
