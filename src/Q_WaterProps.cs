/*
 * Stops moving rigidbodies tagged "Missle" the moment they enter this trigger, freezing them at
 * this object's height. It also raises the drag of non-kinematic rigidbodies tagged "dirt" to
 * waterDrag.
 */
using UnityEngine;

public class Q_WaterProps : MonoBehaviour {


	public bool canBeFished;
	public float waterDrag = 5.0F;

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Missle" && !other.gameObject.GetComponent<Rigidbody>().isKinematic) {
			Debug.Log("Water Hit");	
			
			other.gameObject.rigidbody.velocity = Vector3.zero;
			other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			// Keeps the missile's x and z but sets its height to this object's y.
			other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, transform.position.y, other.gameObject.transform.position.z);
		}
		
		if(other.gameObject.tag == "dirt" && !other.gameObject.GetComponent<Rigidbody>().isKinematic) {
			other.gameObject.GetComponent<Rigidbody>().drag = waterDrag;
		}
	}
}
