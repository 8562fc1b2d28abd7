using UnityEngine;

public class buttonScript : MonoBehaviour {

	public GameObject door;

	 //height of door when closed
	float minHeight;

	//highest point of which door can open
	float maxHeight;

	//0 = closed, 1 = open, 2 = closing
	float open;

	//the speed at which door opens
	public float openSpeed = 1f;

	//the distance that button movesw when pressed
	public float distance = 4f;

	//the sounds for box
	public AudioSource[] sounds;
	public AudioSource noise1;

	// Use this for initialization
	void Start () {
		//set the initial door height
		minHeight = door.transform.position.y;

		//set the maximum door height
		maxHeight = door.transform.position.y + distance;

		//initially closed
		open = 0;

		//get all audio sources
		sounds = GetComponents<AudioSource>();
		// Replaces any sounds assigned in the inspector; the first AudioSource on this object is
		// the opening sound, so at least one must exist.
		noise1 = sounds[0];

	}
	
	// Update is called once per frame
	void Update () {
		//if closed, do nothing
		if(open == 0){
			return;
		}

		//if door is open
		if(open == 1){
			// The check comes before the move, so the door can overshoot: openSpeed 1.5 with
			// distance 4 stops at 4.5 above the start.
			if(door.transform.position.y < maxHeight){
				door.transform.Translate(0,openSpeed,0);
			}
		}
		
		//if door is closing
		if(open == 2){
			if(door.transform.position.y > minHeight){
				door.transform.Translate(0,-openSpeed,0);
			}
		}
		
		//if door is bellow minimum height
		if(door.transform.position.y < minHeight){
			// Snaps a closing door back to minHeight when a step carries it below.
			door.transform.position = new Vector3(door.transform.position.x,minHeight,door.transform.position.z);
		}
		
		//if door is closing and is now at minHeight, door is closed
		if(open == 2){
			if(door.transform.position.y <= minHeight){
				open = 0;
			}
		}

	}
	
	//opens door
	public void openFromButton(){
		// Presses while the door is opening or closing are ignored.
		if(open == 0){
			open = 1;
			noise1.Play();
			renderer.material.color = Color.green;
		}
	}
}
