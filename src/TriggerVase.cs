/*
 * When a player enters the trigger, plays the vase's clip at the vase and launches its rigidbody
 * along this object's up and right axes.
 */
using UnityEngine;

public class TriggerVase : MonoBehaviour {
	public GameObject vasePosition;
	public float upSpeed = 15f;
	public float rightSpeed = 10f;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider otherObj) {
		if(otherObj.gameObject.tag == "Player")
		{	
			AudioSource.PlayClipAtPoint(vasePosition.audio.clip, vasePosition.transform.position);
			// Assignment replaces any existing motion before the rightward push is added.
			vasePosition.rigidbody.velocity = transform.up*upSpeed;
			vasePosition.rigidbody.velocity += transform.right*rightSpeed;
		}
	}
}
