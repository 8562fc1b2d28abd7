/*
 * Loads the scene at build index 1 when an object tagged "Player" enters this object's trigger.
 */
using UnityEngine;

public class boatMove : MonoBehaviour {
	
	public float Speed = 20.0f;
	public float Range = 10.0f;
	private Vector3 wayPoint;

	void Start () {
	
	}
	

	void Update () {
	
	}
	
	void Wander() {
		// Picks a point within Range of the current x and z, at the same height.
		wayPoint = new Vector3(Random.Range(transform.position.x - Range, transform.position.x + Range), transform.position.y, Random.Range(transform.position.z -Range, transform.position.z + Range));
	}
		
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player") {
			Application.LoadLevel(1);
		}
	}
}
