/*
 * Raises the game controller's sound level when this object touches something tagged noisyObject:
 * once per controller hit or trigger entry, and on every physics step inside a trigger when
 * objectExtraNoisy is set. Nothing here lowers it.
 */
using UnityEngine;

public class noisyObjectScript : MonoBehaviour 
{
	
	public GameObject gameController;
	public bool objectExtraNoisy;
	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("GameController");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {

		if (hit.gameObject.tag == "noisyObject")
		{
			gameController.GetComponent<TheSneakGameController>().soundLevel+=1;
		}
	
	}
	
	void OnTriggerEnter (Collider other) {
	
	if (other.gameObject.tag == "noisyObject")
		{
			gameController.GetComponent<TheSneakGameController>().soundLevel+=1;
		}
	}
	
	void OnTriggerStay (Collider other) {
	
	if (other.gameObject.tag == "noisyObject" && objectExtraNoisy)
		{
			gameController.GetComponent<TheSneakGameController>().soundLevel+=1;
	
		}
	}
}
