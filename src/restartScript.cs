using UnityEngine;

public class restartScript : MonoBehaviour {

	//gets the gameController for scripts
	GameObject gameController;

	//0 or 1
	public int buttonType;

	int count;

	// Use this for initialization
	void Start () {
		//searches for game controller
		gameController = GameObject.Find ("GameController");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown(){
		count = count + 1;
		if(count>0){
			if(buttonType == 0){
				// Type 0 reloads the level number held by SmashTVGameController; type 1 returns to
				// scene 0.
				Application.LoadLevel (gameController.GetComponent<SmashTVGameController>().level);
				
			}
			if(buttonType == 1){
				Application.LoadLevel (0);
			}
		}
	}
}
