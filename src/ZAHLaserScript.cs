using UnityEngine;
using System.Collections;

/// <summary>
/// Hitscan gun: raycasts from the camera, draws the shot with a LineRenderer from the muzzle, and
/// applies each hit by tag.
/// </summary>
public class ZAHLaserScript : MonoBehaviour {
	private LineRenderer line;
	public float size = 15f;
	public GameObject explosionPreFab;
	public GameObject explosion2PreFab;
	public GameObject gorePreFab;
	public GameObject bloodPreFab;
	public GameObject bloodPreFab2;
	public GameObject decalHitWall;
	public GameObject ragDollPreFab;
	public GameObject player;
	public GameObject gameController;
	private GameObject zombieSpawnPoint;
	public GameObject spawnPoint;
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject inputCamera;
	public float fireTimer;
	public bool mobile = true;
	public bool fireGun;
	public bool autoFire;
	public float maxFireTime = 50.0f;
	public bool hasAnimation = true;
	public AudioSource[] sounds;
	public AudioSource gun1;
	public GameObject gunObject;
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlash2;
	public int DIRECTIONS_COUNT = 4;
	public float MAX_DISTANCE = 2.0f;
	// Use this for initialization
	void Start () {
		line = gameObject.GetComponent<LineRenderer>();
		line.enabled = false;
		gameController = GameObject.Find("GameController");
		sounds = GetComponents<AudioSource>();
		gun1 = sounds[0];
		MuzzleFlash.SetActive(false);
	}
	void Update () {
		if(!mobile){
		MuzzleFlash.SetActive(false);		
		//fire
		if(Input.GetButton("Fire1") || Input.GetButton("Jump") || Cardboard.SDK.CardboardTriggered){
		// fireTimer is reset only on the press, so holding the button fires one shot unless
		// autoFire repeats it.
		if(!fireGun)
		{
		fireGun = true;
		fireTimer = 0.0f;
		}
		}
		else{
		fireGun = false;	
		}
		if(fireGun){
		//always fire first bullet , then wait for next bullet by using fireTimer - fire rate
			if(fireTimer == 0)
			{
				gameController.GetComponent<ZombieAlienHunter>().numberOfBullets++;
				laserFire(); 
			}
			fireTimer += Time.deltaTime;
			//for sustained fire over time, set autofire to true
			//fire rate - use lower numbers for faster fire rate
			if(fireTimer > maxFireTime && autoFire)
			{
				fireTimer = 0.0f;
			}
		}
		}
	}
	public void laserFire() {
		// Stopping first means a new shot cuts off a line still being drawn by the last one.
		StopCoroutine("FireLaser");
		StartCoroutine("FireLaser");
	}
	//used a coroutine to ignore the length of time taken by the linerenderer and at the end it draws a line as set on the renderer
	 IEnumerator FireLaser() {
		 	line.enabled = true;
		 	// The amount to move the position of the line in front of a wall  - the bullet decal prefucab
		 	float floatInFrontOfWall = 0.001f;
		 //if weapon useing animation (as in shot gun) then disable sound and firing effects until animation finishes - the pump state needs to finish before next shot
			if(gameController.GetComponent<ZombieAlienHunter>().playerGun == 0 && !gunObject.animation.isPlaying || gameController.GetComponent<ZombieAlienHunter>().playerGun == 1){
				if(gameController.GetComponent<ZombieAlienHunter>().playerGun == 0){
			MuzzleFlash.SetActive(true);
			gun1.Play();
			gunObject.animation.Play();
			}
			if(gameController.GetComponent<ZombieAlienHunter>().playerGun == 1){
			gun1.Play();
			MuzzleFlash.SetActive(true);
				}
		// The hit test uses the camera ray so shots land on the crosshair, while the drawn line
		// starts at the gun's muzzle.
		Ray collisionray = new Ray(inputCamera.transform.position, inputCamera.transform.forward);
		Ray drawray = new Ray(spawnPoint.transform.position, spawnPoint.transform.forward);
		line.SetPosition(0, drawray.origin);
		RaycastHit hit;
		 if (Physics.Raycast (collisionray, out hit, size)){
		 	line.SetPosition(1, hit.point);

		 	//used to position blood on floor
		 	Vector3 bloodPosition = hit.point;
			// Floor height for blood is taken as one unit below the object that was hit.
			bloodPosition.y = hit.transform.gameObject.transform.position.y - 1.0f;	
			
			//starter
		 	if(hit.rigidbody && hit.rigidbody.tag == "Starter")
		 	{
		 	gameController.GetComponent<ZombieAlienHunter>().StartGame();
		 	Destroy(hit.rigidbody.gameObject);
		 	}
			//cube - used to test power for explosion
			if(hit.rigidbody && hit.rigidbody.tag == "CubeTarget")
		 	{
		 	GameObject clone1 = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
			Destroy(clone1, 0.5f);
		 	hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
		 	hit.transform.gameObject.GetComponent<cubeScript>().health--;
		 	if(hit.transform.gameObject.GetComponent<cubeScript>().health < 0)
		 	{
		 	GameObject clone = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
		 	Destroy(hit.transform.gameObject);
			Destroy(clone, 0.5f);
		 	}
		 	}
		 	
		 		if(hit.transform.gameObject.tag == "Level" ){
		 		GameObject clone1 = Instantiate(explosion2PreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
		 		Destroy(clone1, 0.5f);
			GameObject clonebh = Instantiate(decalHitWall, hit.point + hit.normal * floatInFrontOfWall, Quaternion.LookRotation(hit.normal)) as GameObject;
			// The wall mark is parented to what was hit so it moves with it, and it is removed
			// after 5 seconds.
			clonebh.transform.parent = hit.transform;
			Destroy(clonebh, 5);
		 		}
		 			//bomb barrel
		 	if(hit.rigidbody && hit.rigidbody.tag == "Barrel"){
			GameObject clone1 = Instantiate(explosion2PreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
		 	Destroy(clone1, 0.5f);
		 	hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
		 	hit.transform.gameObject.GetComponent<explosion>().health -= gameController.GetComponent<ZombieAlienHunter>().bulletStrength;
		}
			//open button
			if(hit.rigidbody && hit.rigidbody.tag == "Button"){
		 	hit.transform.gameObject.GetComponent<buttonScript>().openFromButton();
		 	}
		 	
		 	///ALIEN
		 	if(hit.rigidbody && hit.rigidbody.tag == "Alien"){
			hit.transform.gameObject.GetComponent<ZAHautoAlienWalk>().health -= gameController.GetComponent<ZombieAlienHunter>().bulletStrength;
			if(hit.transform.gameObject.GetComponent<ZAHautoAlienWalk>().health < 0){
		 		hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
				GameObject clone = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
				GameObject cloneGore = Instantiate(gorePreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
				Destroy(cloneGore, 10);
				Destroy(hit.transform.gameObject);
				Destroy(clone, 0.5f);
				gameController.GetComponent<ZombieAlienHunter>().alienCount--;
				gameController.GetComponent<ZombieAlienHunter>().kills++;
			}
			// Alien blood is always placed at the fixed floor height -0.029, replacing the earlier
			// estimate.
			bloodPosition.y = -0.029f;
			Quaternion rot = Quaternion.Euler(90, Random.Range(0, 360), 0);				
			GameObject clone2 = Instantiate(bloodPreFab, bloodPosition, rot) as GameObject;
			Destroy(clone2, 15);
			}
			
			//ENEMY
		 	//if enemy and active - so only working if nor dying i.e. - mesh off
		 	if(hit.rigidbody && hit.rigidbody.tag == "Enemy" && hit.transform.gameObject.transform.Find("MainMesh").gameObject.activeSelf){
			hit.transform.gameObject.GetComponent<ZAHautoWalk>().health -= gameController.GetComponent<ZombieAlienHunter>().bulletStrength;
			// Setting lookAngle to 360 on the enemy after a hit affects how it reacts.
			hit.transform.gameObject.GetComponent<ZAHautoWalk>().lookAngle = 360;
			GameObject cloneBlood = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
			Destroy(cloneBlood, 0.5f);
			//is the bullet hits the zombie then create a blood decal on the floor below it
			GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("Bip01").transform.Find("Bip01 Pelvis").transform.position);
			//if the bullet hits the zombie and has no more health then kill the zombie
			if(hit.transform.gameObject.GetComponent<ZAHautoWalk>().health <= 0)
		 		{
		 					//power throws zombie back
			hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
			//get blood spots
			GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("Bip01").transform.Find("Bip01 Pelvis").transform.position);
				GameObject cloneGore = Instantiate(gorePreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
				Destroy(cloneGore, 10);
				gameController.GetComponent<ZombieAlienHunter>().kills++;
				gameController.GetComponent<ZombieAlienHunter>().zombieCount--;
				
				
				
				
				Destroy(hit.transform.gameObject);
				// Each zombie killed adds two to zombieCount and spawns up to two more while the
				// count stays below maxZombies; a blocked spawn still raises the count.
				for(int i = 0; i < 2; i++){
				gameController.GetComponent<ZombieAlienHunter>().zombieCount++;
				if(gameController.GetComponent<ZombieAlienHunter>().zombieCount < gameController.GetComponent<ZombieAlienHunter>().maxZombies){	
				//spawnpoints 1 to 16 but you can increase
				GameObject zsp = GameObject.Find("ZombieSpawn"+ Random.Range(1, 17) );			
				// A replacement zombie appears at a random point within 5 units on x and z of a
				// random ZombieSpawn1 to ZombieSpawn16.
				Vector3 position = new Vector3(Random.Range((zsp.transform.position.x-5), (zsp.transform.position.x + 5)), zsp.transform.position.y, Random.Range((zsp.transform.position.z - 5), (zsp.transform.position.z + 5)));
				Instantiate(gameController.GetComponent<ZombieAlienHunter>().femaleAlienPreFab, position , Quaternion.identity);
				}
			}
		 	}
		 	}
		 		//ZOMBIE DOG
		 	if(hit.rigidbody && hit.rigidbody.tag == "ZombieDog" && hit.transform.gameObject.transform.Find("MainMesh").gameObject.activeSelf){
			hit.transform.gameObject.GetComponent<ZombieDogScript>().health -= gameController.GetComponent<ZombieAlienHunter>().bulletStrength;
			GameObject cloneBlood = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
			Destroy(cloneBlood, 0.5f);
			//is the bullet hits the zombie then create a blood decal on the floor below it
			GetDistanceToGround(hit.point);
			if(hit.transform.gameObject.GetComponent<ZombieDogScript>().health <= 0)
		 		{
		 		hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
				GameObject clone = Instantiate(explosionPreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
		 		
			GetDistanceToGround(hit.point);
				GameObject cloneGore = Instantiate(gorePreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
				Destroy(cloneGore, 0.7f);
				gameController.GetComponent<ZombieAlienHunter>().kills++;
				gameController.GetComponent<ZombieAlienHunter>().zombieCount--;
				
				
				Destroy(clone, 0.5f);
				Destroy(hit.transform.gameObject);
				
			}
		 	}
			}
			else {
		 	// A miss draws the line to full range along the muzzle direction.
		 	line.SetPosition(1, drawray.GetPoint(size));
}			
		 	// The line stays visible for one frame before it is turned off.
		 	yield return null;
		 }
		 line.enabled = false;
	}
	
	//** THIS IS UNUSED
	void UpdateLightMap(Vector2 lightmapCoord) {
		Texture2D lightmap = LightmapSettings.lightmaps[0].lightmapFar;
		Color mapLight = lightmap.GetPixelBilinear(lightmapCoord.x, lightmapCoord.y);
		Debug.Log(mapLight);
		lightmap.SetPixel((int)(lightmapCoord.x * lightmap.width), (int)(lightmapCoord.y * lightmap.height), Color.red);
		lightmap.Apply();
	}
	public void GetDistanceToGround (Vector3 hitT) {
    GetSphereDirections (hitT, DIRECTIONS_COUNT);
    }
    
    //creates casts in random directions for detecting ground - and then puts blood spots on floor
    private void GetSphereDirections(Vector3 hitT, int numDirections) {
    	//used to make it fast for building blood and stop after inital call
    	//numDirections is how many random lines cast
    	//maxdistance is max distance for blood decal below characters
    	int count = 0;
    	// The numDirections argument is replaced with a random 5 to 29, so DIRECTIONS_COUNT has no
    	// effect.
    	numDirections = Random.Range(5, 30);
    	Vector3[] listOfDirections = new Vector3[numDirections];
    	// This is the golden angle, about 2.4 radians, which spreads the chosen points evenly over
    	// a sphere in a spiral.
    	float inc = Mathf.PI * (3 - Mathf.Sqrt(5));
    	float off = 2.0f / numDirections;
    	while(count < 30){
    		count++;
    		// k runs from 1 to numDirections-1, so index 0 is never used and each ray's direction
    		// is fixed for its k.
    		int k = Random.Range (1, numDirections);
		// The height runs from -1 to 1: with numDirections 10, off is 0.2 and k 1 gives y -0.7.
		float y = (k * off) - 1 + (off / 2);
		float r = Mathf.Sqrt(1 - y * y);
		float phi = k * inc;
		var x = Mathf.Cos (phi) * r;
		var z = Mathf.Sin (phi) * r;
		
		listOfDirections[k] = new Vector3(x, y, z);
		RaycastHit hit;
		//only hit layer 8
		if (Physics.Raycast (hitT, listOfDirections[k], out hit, MAX_DISTANCE, 256))  {		
							//check the point at the part of mesh then create decal at ground with rotation along normal
							float floatInFrontOfWall = 0.01f;
							GameObject clonebh;
							// One time in three the first blood prefab is used, otherwise the
							// second; one mark in three is removed after 20 seconds and the rest
							// stay.
							if(Random.Range(0, 3) >= 2){
							clonebh = Instantiate(bloodPreFab, hit.point + hit.normal * floatInFrontOfWall, Quaternion.LookRotation(-hit.normal)) as GameObject;
							}
							else {
							clonebh = Instantiate(bloodPreFab2, hit.point + hit.normal * floatInFrontOfWall, Quaternion.LookRotation(-hit.normal)) as GameObject;
							}
							clonebh.transform.parent = hit.transform;
							if(Random.Range(0, 3) >= 2){
							Destroy(clonebh, 20);
							}
							// After the first decal hit the loop ends, so at most one mark is made
							// per call in up to 30 tries.
							count = 30;
    }
		
    	}
    }
}
