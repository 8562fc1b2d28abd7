using UnityEngine;

public class tractorBeam : MonoBehaviour {

	//gets the gameController for scripts
	GameObject gameController;
	
	// Use this for initialization
	void Start () {
		//searches for game controller
		gameController = GameObject.Find ("GameController");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider otherObj) {
		if (otherObj.gameObject.tag == "Player") {
			// The Player-tagged object must have a CharacterController; disabling it stops the
			// player moving while caught in the beam.
			otherObj.gameObject.GetComponent<CharacterController>().enabled = false;
			// The hunter game's GameController carries a ZombieAlienHunter instead.
			if (gameController.GetComponent<ZombieAlienHunter>()) {
				gameController.GetComponent<ZombieAlienHunter>().caughtInBeam = true;
			} else {
				gameController.GetComponent<SmashTVGameController>().caughtInBeam = true;
			}
			
		}
		
	}
}
