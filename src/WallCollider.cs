/*
 * Destroys any object tagged Missle that enters this object's trigger.
 */
using UnityEngine;
public class WallCollider : MonoBehaviour {
	void Start(){
	}
	void Update(){
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Missle"){			
			Destroy(other.gameObject);
		}
	}
}
