/*
 * Moves a bird toward a random waypoint at its own height and loops an animation picked by
 * BirdType (0 plays "swim", 1 plays "fly"). It picks a new waypoint on start and whenever the bird
 * comes within 3 units of the current one.
 */
using UnityEngine;

public class animationPlay : MonoBehaviour {
	public float Speed = 20.0f;
	public float Range = 10.0f;
	private Vector3 wayPoint;
	public int BirdType;

	void Start() {
		Wander();
	}
	
	void Update() {
		//gull
		if(BirdType == 0) {
			
			if(!animation.IsPlaying("swim")) {
					animation.Play("swim");
				}
			
			// Half of Speed is used as units per second; for example, Speed 20 moves 10 units each
			// second.
			float step = (Speed/2) * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, wayPoint, step);
			Quaternion targetRotation = Quaternion.LookRotation(transform.position - wayPoint);
			// The Slerp factor is deltaTime, so the bird turns gradually over many frames instead
			// of snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime *1);
		}
		//pelican
		if(BirdType == 1) {
			
			if(!animation.IsPlaying("fly")) {
				animation.Play("fly");
			}
			
			float step = (Speed/2) * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, wayPoint, step);
			Quaternion targetRotation = Quaternion.LookRotation(wayPoint - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime *1);
		}
		 
		 
			// Runs for every BirdType. A bird whose type matches neither branch never moves, so it
			// only re-picks a waypoint if the current one already lies within 3 units.
			float distance = Vector3.Distance(wayPoint,transform.position);
			if(distance <3 ) {
				Wander();
			}
		 
	}
	
	void Wander() {
		// With x at 100 and Range 10, the new x falls in 90 to 110; z works the same way, and y
		// stays unchanged.
		wayPoint = new Vector3(Random.Range(transform.position.x - Range, transform.position.x + Range), transform.position.y, Random.Range(transform.position.z -Range, transform.position.z + Range));
	
	}

}
