/*
 * Flies a UFO to a random AlienSpawn point, beams down, drops one alien, then leaves for a random
 * UFOSpawnPoint and destroys itself. The fields beam and aliencounter mark the phase: with both
 * clear it is approaching, with beam set it is beaming, and with aliencounter at 1 it is
 * departing. It updates the controller's alien and UFO counters, which the controller uses to cap
 * spawning.
 */
using UnityEngine;

public class UFOMove : MonoBehaviour {
	private GameObject target;
	private GameObject endposition;
	public float rocketTurnSpeed = 90f;
	public float rocketSpeed = 10f;
	public float turbulence = 10f;
	public GameObject alienPreFab;
	public GameObject beamPreFab;
	private GameObject gameController;
	private bool beam;
	private int beamcount;
	private int aliencounter;
	private GameObject clonebeam;

	void Start () {
		target = GameObject.Find("AlienSpawn" + Random.Range(1, 11) );		
		endposition = GameObject.Find("UFOSpawnPoint" + Random.Range(1, 11) );
		gameController = GameObject.Find("GameController");
		beam = false;
		beamcount = 0;
		aliencounter = 0;
	}
	
	void Update () {
		// MoveTowards lands exactly on the target, so arrival switches the UFO to the beam phase
		// on the next frame.
		if(target.transform.position !=  transform.position && beam == false && aliencounter == 0){
		transform.Rotate(0,0,2);
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, rocketSpeed * Time.deltaTime);

		}
		else if(beam == false && aliencounter == 0) {
			Vector3 positionToStart = new Vector3(transform.position.x, -4, transform.position.z);
			Quaternion rotation = Quaternion.Euler(270, 0, 0);
			 // The beam starts at y -4, under the UFO.
			 clonebeam = Instantiate(beamPreFab, positionToStart, rotation) as GameObject;
			beam = true;
			beamcount = 0;
		}
			//spawn alien and go down - spawn more than one with count
			//then delete beam and move
		else if (beam == true && aliencounter == 0){
			beamcount++;
			// The beam holds for at least 20 frames; while totalalienCount is at maxAliens, the
			// UFO keeps hovering with the beam on.
			if(beamcount >= 20 && gameController.GetComponent<SmashTVGameController>().totalalienCount < gameController.GetComponent<SmashTVGameController>().maxAliens){
				aliencounter = 1;
				Destroy(clonebeam);
				beam = false;
				transform.Rotate(0,0,2);
				Vector3 positionToSpawnAt = new Vector3(transform.position.x, 0, transform.position.z);
				Instantiate (alienPreFab, positionToSpawnAt, Quaternion.identity);
				gameController.GetComponent<SmashTVGameController>().alienCount++;
				gameController.GetComponent<SmashTVGameController>().totalalienCount++;
			}
		}
		//destroy
		else {
		transform.Rotate(0,0,2);
		// The UFO departs at three times its approach speed.
		transform.position = Vector3.MoveTowards(transform.position, endposition.transform.position, 3 * rocketSpeed * Time.deltaTime);
		}
		if(transform.position == endposition.transform.position){
			Destroy(gameObject);
			gameController.GetComponent<SmashTVGameController>().ufoCount--;
		}
	}
	Vector3 Wiggle(){
		return Random.insideUnitSphere * turbulence;
	}
}
