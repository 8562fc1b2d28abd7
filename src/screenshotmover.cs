/*
 * Moves this object along its local x axis each frame once the title controller sets start. It
 * snaps back to its starting position when its world z falls below endPos.
 */
using UnityEngine;

public class screenshotmover : MonoBehaviour {
	
	GameObject gameController;

	public float speed2 = 0.15f;

	Vector3 startpos;
	public float endPos = -5f;

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find ("titleController");
		startpos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameController.GetComponent<titleController>().start){
			transform.Translate (speed2, 0, 0);
			if(transform.position.z < endPos){
				transform.position = startpos;
			}
		}
	}
}
