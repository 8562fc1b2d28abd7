using UnityEngine;

public class fishingStartMenuScript : MonoBehaviour {
	//0 is start, 1 is start vr, 2 is throw bait
	public int typeOfButton;
	//gets the gameController for scripts
	GameObject gameController;
	
	GameObject playerController;

	// Use this for initialization
	void Start () {
		//searches for game controller
		gameController = GameObject.Find ("GameController");
		// The player object must be named Player and active when Start runs, because Find skips
		// inactive objects.
		playerController = GameObject.Find("Player"); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Types 3 and 4 are also handled beyond the three listed above; any other value does nothing.
	/// </summary>
	void OnMouseDown(){
		if (typeOfButton == 0) {
			gameController.GetComponent<fishingGameMainScript> ().newGameText.SetActive (false);
			gameController.GetComponent<fishingGameMainScript> ().vrText.SetActive (false);
			fishingGameMainScript.isVR = false;
			fishingGameMainScript.isStarted = true;
			// The flags are static, so they survive this reload, and fishingGameMainScript.Awake
			// reads them.
			Application.LoadLevel(0);
		}

		if (typeOfButton == 1) {
			gameController.GetComponent<fishingGameMainScript> ().newGameText.SetActive (false);
			gameController.GetComponent<fishingGameMainScript> ().vrText.SetActive (false);
			fishingGameMainScript.isVR = true;
			fishingGameMainScript.isStarted = true;
			Application.LoadLevel(0);
		}
		// Same as type 1, but loads scene 1.
		if (typeOfButton == 3) {
			gameController.GetComponent<fishingGameMainScript> ().newGameText.SetActive (false);
			gameController.GetComponent<fishingGameMainScript> ().vrText.SetActive (false);
			fishingGameMainScript.isVR = true;
			fishingGameMainScript.isStarted = true;
			Application.LoadLevel(1);
		}
		//starts throw bait animation
		if (typeOfButton == 2) {
				playerController.GetComponent<fishingScript>().throwBait();
		}

		
		if (typeOfButton == 4) {
			playerController.GetComponent<fishingScript>().CarryOutActions();
		}
	}
}
