/*
 * Spawns a 5×5 grid of targets, shows the score on a TextMesh every frame, and draws two small
 * boxes on screen.
 */
using UnityEngine;

public class ShooterGamecs : MonoBehaviour {
		public GameObject targetPreFab;
		public TextMesh scoretext;
		public int score;

	// Use this for initialization
	void Start () {
		for( int x = 0; x < 5; x++){
			for( int z = 0; z < 5; z++){
				// Targets sit at height 10 on a grid with 10-unit spacing, with x and z from 0 to
				// 40.
				Instantiate (targetPreFab,new Vector3 (10*z,10,10*x), Quaternion.identity);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	scoretext.text = "Score: " + score;
	}

	void OnGUI(){
		// Draws two 10-pixel boxes at mid-height, one at a quarter and one at three quarters of
		// the screen width, each shifted 10 pixels right.
		GUI.Box (new Rect(Screen.width/4+10,Screen.height/2,10,10),string.Empty);
		GUI.Box (new Rect(3*Screen.width/4+10,Screen.height/2,10,10),string.Empty);
	}



}
