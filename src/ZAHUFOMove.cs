/*
 * Drives one UFO through three phases in Update. It spins and flies to a random AlienSpawn point,
 * then holds a beam there for 20 frames. When the GameController's ZombieAlienHunter is under
 * maxAliens, it drops an alien. It then spins off at triple speed to a random UFOSpawnPoint and
 * destroys itself. The beam and aliencounter flags select the phase, and the alien and UFO totals
 * on the controller are kept in step.
 */
using UnityEngine;

public class ZAHUFOMove : MonoBehaviour
{
	private GameObject target;
	private GameObject endposition;
	public GameObject alienPreFab;
	public GameObject beamPreFab;
	private GameObject gameController;
	private bool beam;
	private int beamcount;
	private int aliencounter;
	private GameObject clonebeam;

	public float rocketTurnSpeed = 90.0f;
	public float rocketSpeed = 10.0f;
	public float turbulence = 10.0f;
	
	void Start ()
	{
		// Integer Random.Range excludes its upper bound, so points 1 through 10 are chosen from.
		target = GameObject.Find("AlienSpawn" + Random.Range(1, 11));
		endposition = GameObject.Find("UFOSpawnPoint" + Random.Range(1, 11));
		gameController=GameObject.Find("GameController");
	
		beam = false;
		beamcount = 0;
		aliencounter = 0;
		
	}
	
	void Update () 
	{	
		
		if(target.transform.position != transform.position && !beam && aliencounter ==0) {
		
		
		    transform.Rotate(0,0,2);
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, rocketSpeed * Time.deltaTime);
		} else if(!beam && aliencounter == 0) {
			Vector3 positionToStart = new Vector3(transform.position.x, -4, transform.position.z);
			Quaternion positionInRot = Quaternion.Euler(270f, 0f, 0f);
			clonebeam=Instantiate(beamPreFab, positionToStart, positionInRot) as GameObject;
			beam=true;
			beamcount=0;
		} else if(beam && aliencounter == 0) {
			// The beam counts frames, not seconds: at 60 fps twenty frames hold it for about a
			// third of a second. While the controller is at maxAliens, it keeps counting and
			// waits.
			beamcount=beamcount+1;
			if(beamcount >= 20 && gameController.GetComponent<ZombieAlienHunter>().alienCount<gameController.GetComponent<ZombieAlienHunter>().maxAliens) {
				aliencounter=1;
				Destroy(clonebeam);
				beam=false;
				transform.Rotate(0,0,2);
			
				Vector3 positionToSpawnAt = new Vector3(transform.position.x, 0, transform.position.z);
				Instantiate(alienPreFab, positionToSpawnAt, Quaternion.identity);
				gameController.GetComponent<ZombieAlienHunter>().alienCount=gameController.GetComponent<ZombieAlienHunter>().alienCount+1;
				gameController.GetComponent<ZombieAlienHunter>().totalalienCount=gameController.GetComponent<ZombieAlienHunter>().totalalienCount+1;
				
			}		
		} else {
			transform.Rotate(0,0,2);
						
			transform.position = Vector3.MoveTowards(transform.position, endposition.transform.position, 3.0f*rocketSpeed * Time.deltaTime);
				}		
		if(transform.position==endposition.transform.position) {
			Destroy(this.gameObject);
			gameController.GetComponent<ZombieAlienHunter>().ufoCount--;
		}
	}
	
    private Vector3 Wiggle()
    {
        return Random.insideUnitSphere * turbulence;
    }
}
