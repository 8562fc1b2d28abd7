/*
 * Places the VR player at its spawn point, takes damage from missiles and rides platforms,
 * reporting hits to the game controller.
 */
using UnityEngine;

public class VRPlayerCollider : MonoBehaviour {
	private GameObject gameController;
	void Start () {
		gameController = GameObject.Find("GameController");
		GameObject spawnPoint = GameObject.Find("PlayerSpawn");
		// Without a PlayerSpawn object, the player keeps its scene position.
		if(spawnPoint){
		transform.position = spawnPoint.transform.position;	
		}
	}
	void Update () {
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Missle"){
			gameController.GetComponent<SmashTVGameController>().hurtSound.Play();
			gameController.GetComponent<SmashTVGameController>().blood.SetActive(true);
			gameController.GetComponent<SmashTVGameController>().bloodTimer = 0.5f;
			gameController.GetComponent<SmashTVGameController>().playerHealth = gameController.GetComponent<SmashTVGameController>().playerHealth - 10;
			// Each missile removes 10 health, so at the default of 10 one hit reloads the current
			// scene.
			if(gameController.GetComponent<SmashTVGameController>().playerHealth <= 0){
				Application.LoadLevel(gameController.GetComponent<SmashTVGameController>().level);
			}
			Destroy(other.gameObject);
		}
	}
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "Platform"){
			// Holds the player 0.5 units above the platform's origin while it stays inside the
			// trigger.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, other.gameObject.transform.position.y+0.5f, gameObject.transform.position.z);
		}
	}
}
