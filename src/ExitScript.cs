/*
 * Handles the exit trigger. A player entering it while the controller reports a held key advances
 * the level, wraps or resets it, saves it and loads that scene. For example, level 5 becomes 6,
 * then 0 when the game is not paid. Level 8 wraps to 1.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour {
	GameObject gameController;
	/// <summary>
	/// -1 means leave the static difficulty unchanged.
	/// </summary>
	public int difficulty = -1;
	// Use this for initialization
	void Start () {
		// Must run before any trigger, or gameController is unset.
		gameController = GameObject.Find("GameController");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" && gameController.GetComponent<SmashTVGameController>().playerHasKey){
			if (difficulty > -1)
			{
				SmashTVGameController.difficultyLevel = difficulty;
			}
			gameController.GetComponent<SmashTVGameController>().level++;
			if (gameController.GetComponent<SmashTVGameController>().level > 8)
			{
				gameController.GetComponent<SmashTVGameController>().level = 1;
			}
			// A reset to 0 sends the player to scene index 0.
			if (!SmashTVGameController.isPaid && gameController.GetComponent<SmashTVGameController>().level > 5)
			{
				gameController.GetComponent<SmashTVGameController>().level = 0;
			}
			if (SmashTVGameController.isDemo && gameController.GetComponent<SmashTVGameController>().level > 2)
			{
				gameController.GetComponent<SmashTVGameController>().level = 0;
			}
			// Saved before loading so that the level survives a restart.
			PlayerPrefs.SetInt("currentLevel", gameController.GetComponent<SmashTVGameController>().level);
			PlayerPrefs.Save();
			
			// The level number is used directly as the scene build index.
			Application.LoadLevel(gameController.GetComponent<SmashTVGameController>().level);
		}
	}
}
