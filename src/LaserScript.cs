/*
 * Handles the player's hitscan gun. On desktop input, Update calls laserFire, which restarts the
 * FireLaser coroutine. FireLaser shows a muzzle flash and plays a sound, casts a ray from the
 * input camera up to size units, and draws a line from the gun's spawn point to the hit point. It
 * then reacts to the hit object's tag: it starts the game, damages cubes, barrels, aliens, enemies
 * and dogs, presses buttons, or puts a decal on level geometry. It reads and updates counters on
 * the SmashTVGameController found by name in Start, and kills spray blood decals through
 * GetSphereDirections.
 */
using UnityEngine;
using System.Collections;

public class LaserScript : MonoBehaviour {

 
	private LineRenderer line;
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
	
	/// <summary>
	/// Sets the length of both the hit ray and the drawn line, and is also the force scale used for
	/// knockback.
	/// </summary>
	public float size = 15;
	public GameObject spawnPoint;
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject inputCamera;
	public float fireTimer;
	/// <summary>
	/// Seconds of held fire before autoFire lets another shot go.
	/// </summary>
	public float maxFireTime = 50.0f;
	
	public bool fireGun;
	public bool mobile = true;
	public bool hasAnimation = true;

	public bool autoFire = false;
	
	//sounds
	public AudioSource[]	sounds;
	public AudioSource gun1;
	//guns
	public GameObject gunObject;
		public GameObject MuzzleFlash;
		public GameObject MuzzleFlash2;
	
	// Use this for initialization
	void Start () {
				
		// The line stays hidden until FireLaser shows it for a shot.
		line = gameObject.GetComponent<LineRenderer>();
		line.enabled = false;
		gameController = GameObject.Find("GameController");
		sounds = GetComponents<AudioSource>();
		// The first AudioSource on this object is used as the gun sound.
		gun1 = sounds[0];
				// Outside VR the second muzzle flash starts hidden; the first is hidden in every
				// mode.
				if(SmashTVGameController.isVR == false){
					MuzzleFlash2.SetActive(false);
				}
				MuzzleFlash.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// All input handling runs only when mobile is false; otherwise shots come only from
		// outside calls to laserFire.
		if(mobile == false){
			// Hides the flash that FireLaser turned on for the current gun and mode, so a flash
			// lasts only until the next Update.
			if(SmashTVGameController.isVR == false && gameController.GetComponent<SmashTVGameController>().playerGun == 1){
							MuzzleFlash2.SetActive(false);
			}else{
				MuzzleFlash.SetActive(false);
			}

			//DesktopControlls
			if (Input.GetButton("Fire1") || Input.GetButton("Jump") || Cardboard.SDK.CardboardTriggered)
			{
				// A fresh press zeroes the timer, so the block below fires one shot.
				if(fireGun == false){
					fireGun = true;
					fireTimer = 0;
				}
			}else{
				// Releasing clears fireGun, so the next press fires again at once.
				fireGun = false;
			}

			if(fireGun == true){
				// A shot fires only when the timer is exactly 0, so each press gives one shot;
				// with autoFire on, resetting the timer after maxFireTime (50 s by default) lets
				// the next frame fire again.
				if(fireTimer == 0){
					gameController.GetComponent<SmashTVGameController>().numberOfBullets++;
					laserFire();
				}
				fireTimer += Time.deltaTime;
				if(fireTimer > maxFireTime && autoFire == true){
					fireTimer = 0;
				}
			}

		}
	}

	public void laserFire(){
		//this will start fireLaser
		StopCoroutine("FireLaser");
		StartCoroutine("FireLaser");
	}

	IEnumerator FireLaser () {
		// If gun 0's animation is still playing, the check below fails and the line is turned off
		// again in the same frame, so no shot happens.
		line.enabled = true;
		float floatInFrontOfWall = 0.001f;
		
		//if this is player1
		if((gameController.GetComponent<SmashTVGameController>().playerGun == 0 && gunObject.animation.isPlaying == false) ||
			gameController.GetComponent<SmashTVGameController>().playerGun == 1){
		
			//if this is and animated gun, play animation
			if(gameController.GetComponent<SmashTVGameController>().playerGun == 0){
				MuzzleFlash.SetActive(true);
										if(SmashTVGameController.isVR == false){
											// Outside VR, gun 0 draws from spawnPoint1; in VR the
											// assigned spawnPoint is kept.
											spawnPoint = spawnPoint1;
										}
				gun1.Play();
				//make a noise
				gunObject.animation.Play();
			}
			
			if(gameController.GetComponent<SmashTVGameController>().playerGun == 1){
				gun1.Play();
												if(SmashTVGameController.isVR == false){
													MuzzleFlash2.SetActive(true);
													spawnPoint = spawnPoint2;
												}else{
													MuzzleFlash.SetActive(true);
												}
			}

			// Hits are taken along the camera's view while the line is drawn from the muzzle, so
			// the beam runs from the gun to where the player looks.
			Ray collisionray = new Ray(inputCamera.transform.position, inputCamera.transform.forward);
			Ray drawray = new Ray(spawnPoint.transform.position, spawnPoint.transform.forward);
			line.SetPosition(0, drawray.origin);		
			RaycastHit hit;
			
		// The tag checks below are separate ifs. Each reads the tag from the hit rigidbody, except
		// Level, which uses the hit object's own tag.
		if (Physics.Raycast (collisionray, out hit, size)){
				line.SetPosition(1, hit.point);
				Vector3 bloodPosition = hit.point;
				// By default blood sits one unit below the hit object's origin; the Alien branch
				// overrides this with a fixed floor height.
				bloodPosition.y = hit.transform.gameObject.transform.position.y - 1;
			//starter
			if (hit.rigidbody != null && hit.rigidbody.tag == "Starter"){
					gameController.GetComponent<SmashTVGameController>().StartGame();
			}
		
			//cube target
			if (hit.rigidbody != null && hit.rigidbody.tag == "CubeTarget"){
					// Each hit shows a half-second explosion, pushes the cube and takes one health
					// point; the cube is destroyed once health drops below zero, so health 2 takes
					// three hits.
					GameObject clone1 = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
					Destroy(clone1, 0.5f);
					//add force
					hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward*size, hit.point);
					//add damage
					hit.transform.gameObject.GetComponent<cubeScript>().health --;
					//check health
					if(hit.transform.gameObject.GetComponent<cubeScript>().health < 0){
						GameObject clone = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
						Destroy(hit.transform.gameObject);
						Destroy(clone, 0.5f);
					}
			}
			//level
			if (hit.transform.gameObject.tag == "Level"){
				GameObject clone1 = Instantiate (explosion2PreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
				Destroy(clone1, 0.5f);
				
				// The decal is offset 0.001 along the surface normal so it sits in front of the
				// wall. It is parented to the wall so it moves with it, and is removed after 5
				// seconds.
				GameObject clonebh = Instantiate(decalHitWall, hit.point+(hit.normal*floatInFrontOfWall),Quaternion.LookRotation(hit.normal) ) as GameObject;
				clonebh.transform.parent = hit.transform;
				Destroy(clonebh,5.0f);
				
			}
			
			//Barrel
			if (hit.rigidbody != null && hit.rigidbody.tag == "Barrel"){
					//explosion
					GameObject clone1 = Instantiate (explosion2PreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
					// Barrels lose the controller's bulletStrength per hit rather than a single
					// point.
					Destroy(clone1, 0.5f);
					//knockback
					hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward*size, hit.point);
					//damage
					hit.transform.gameObject.GetComponent<explosion>().health -= gameController.GetComponent<SmashTVGameController>().bulletStrength;
			}
			
			//Button
			if (hit.rigidbody != null && hit.rigidbody.tag == "Button"){
					hit.transform.gameObject.GetComponent<buttonScript>().openFromButton();
			}
			
			//Alien
			if (hit.rigidbody != null && hit.rigidbody.tag == "Alien"){
					// An alien dies once its health falls below zero. Its death decrements
					// alienCount and counts a kill, while blood is spawned on every hit.
					hit.transform.gameObject.GetComponent<autoAlienWalk>().health -= gameController.GetComponent<SmashTVGameController>().bulletStrength;
					if(hit.transform.gameObject.GetComponent<autoAlienWalk>().health < 0){
						//knockback
						hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward*size, hit.point);
						GameObject clone = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
						Destroy(hit.transform.gameObject);
						Destroy(clone, 0.5f);
						gameController.GetComponent<SmashTVGameController>().alienCount--;
						gameController.GetComponent<SmashTVGameController>().kills++;
					}
					
					//add blood
					bloodPosition.y = -0.029f;
				// The blood decal lies flat (90 degrees about X) with a random spin about Y, at
				// the fixed height set above, and lasts 15 seconds.
				Quaternion rot = Quaternion.Euler(90,Random.Range(0,360),0);
				GameObject clone2 = Instantiate(bloodPreFab, bloodPosition, rot) as GameObject;
				Destroy(clone2,15.0f);
			}
			
			//Enemy
			if (hit.rigidbody != null && hit.rigidbody.tag == "Enemy" && hit.transform.gameObject.transform.Find("MainMesh").gameObject.activeSelf == true){
					//bullet hit
					hit.transform.gameObject.GetComponent<autoWalk>().health -= gameController.GetComponent<SmashTVGameController>().bulletStrength;
					GameObject cloneBlood = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
					Destroy(cloneBlood, 0.5f);
					// Every hit sprays blood decals from the hip bone's position.
					GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").transform.position);
					//kill
					if(hit.transform.gameObject.GetComponent<autoWalk>().health <= 0){
						//knockback
						hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward*size, hit.point);
						//Gore
						
						GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").transform.position);
						// On death, a gore effect, a kill and zombieCount update, and a ragdoll
						// copy in the enemy's pose replace the enemy.
						GameObject cloneGore = Instantiate(gorePreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
						Destroy(cloneGore, 10.0f);
						gameController.GetComponent<SmashTVGameController>().kills++;
						gameController.GetComponent<SmashTVGameController>().zombieCount--;
						//add a corpse
						GameObject cloneRagDoll = Instantiate (ragDollPreFab,hit.transform.gameObject.transform.position, hit.transform.gameObject.transform.rotation) as GameObject;
						// The ragdoll's hips are pushed with force 2500 along this object's
						// forward, at the enemy's position; the ragdoll is removed after 15
						// seconds.
						cloneRagDoll.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").rigidbody.AddForceAtPosition(transform.forward*2500, hit.transform.gameObject.transform.position);
						
						
						//destroy parent
						Destroy(cloneRagDoll, 15.0f);
						//destroy main
						Destroy(hit.transform.gameObject);
						
					}
					
					
			}//enemy

			//zombieDog
			if (hit.rigidbody != null && hit.rigidbody.tag == "ZombieDog" && hit.transform.gameObject.transform.Find("MainMesh").gameObject.activeSelf == true){
					//bullet hit
					hit.transform.gameObject.GetComponent<ZombieDogScript>().health -= gameController.GetComponent<SmashTVGameController>().bulletStrength;
					// Dogs follow the enemy pattern, but blood sprays from the hit point, gore
					// lasts only 0.7 seconds and no ragdoll is left.
					GameObject cloneBlood = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
					Destroy(cloneBlood, 0.5f);
					GetDistanceToGround(hit.point);
					//kill
				if(hit.transform.gameObject.GetComponent<ZombieDogScript>().health <= 0){
						//knockback
						hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward*size, hit.point);
						//Gore
						
						GameObject clone = Instantiate (explosionPreFab,hit.point, spawnPoint.transform.rotation) as GameObject;
						GetDistanceToGround(hit.point);
						GameObject cloneGore = Instantiate(gorePreFab, hit.point, spawnPoint.transform.rotation) as GameObject;
						Destroy(cloneGore, 0.7f);
						gameController.GetComponent<SmashTVGameController>().kills++;
						gameController.GetComponent<SmashTVGameController>().zombieCount--;
						//destroy main
						Destroy(clone, 0.5f);
						Destroy(hit.transform.gameObject);
						
					}
					
					
			}
	
		}else{ //no one hit
			// When nothing lies within size units, the line ends at full range along the muzzle
			// direction.
			line.SetPosition(1, drawray.GetPoint(size));
		}
		// Waiting one frame keeps the line visible for a single frame before it is hidden.
		yield return null;
		}
			line.enabled = false;

	} // fire laser coroutine
	
	//decal stuff
	void UpdateLightMap(Vector2 lightmapCoord){
		// Reads the bilinear colour of the first lightmap at the UV, logs it, then paints one
		// pixel red; for example, (0.5, 0.25) on a 1024-square texture marks pixel (512, 256).
		Texture2D tex = LightmapSettings.lightmaps[0].lightmapFar;
		Color projectedColor = tex.GetPixelBilinear (lightmapCoord.x,lightmapCoord.y);
		Debug.Log (projectedColor);
		tex.SetPixel((int)(lightmapCoord.x * tex.width),(int)(lightmapCoord.y * tex.height),Color.red);
		// Apply uploads the edited pixel so the change shows in rendering.
		tex.Apply ();
	}

	public void GetDistanceToGround(Vector3 hitT){
		// DIRECTIONS_COUNT is passed in, but GetSphereDirections replaces the count with a random
		// one.
		GetSphereDirections(hitT, DIRECTIONS_COUNT);
	}

	public int DIRECTIONS_COUNT = 4;
	
	/// <summary>
	/// Blood decals are placed only on surfaces within this many units of the source point.
	/// </summary>
	public float MAX_DISTANCE = 2;

	void GetSphereDirections(Vector3 hitT, int numDirections) {
		int count = 0;
		// Points follow a golden-angle spiral on the unit sphere. With numDirections 10, offset is
		// 0.2, and index 3 gives y = 0.6 - 1 + 0.1 = -0.3, radius sqrt(0.91) ≈ 0.954 and angle 3 ×
		// 2.39996 rad.
		numDirections = Random.Range(5,30);
		Vector3[] points = new Vector3[numDirections];
		// This is the golden angle, about 2.39996 radians.
		float increment = Mathf.PI * (3 - Mathf.Sqrt(5));
		float offset = 2.0f / numDirections;
		// Up to 30 random directions are tried; the first ray that hits sets count to 30, so each
		// call places at most one decal.
		while(count < 30){
			count++;
		// Index 0 is never picked because the upper bound is exclusive.
		int i = Random.Range(1,numDirections);
		float y = ((i * offset) - 1) + (offset / 2);
		float r = Mathf.Sqrt(1 - y*y);
		float phi = i * increment;
		float x = Mathf.Cos(phi) * r;
		float z = Mathf.Sin(phi) * r;
		points[i] = new Vector3(x,y,z);

			RaycastHit hit;
			// Layer mask 256 limits the ray to layer 8.
			if (Physics.Raycast(hitT, points[i], out hit, MAX_DISTANCE, 256))
			{
				float floatInFrontOfWall = 0.01f;
				GameObject clonebh;
				// Range(0,3) gives 0, 1 or 2, so about a third of decals use bloodPreFab and the
				// rest bloodPreFab2. Likewise only about a third are destroyed after 20 seconds;
				// the rest last as long as their parent.
				if(Random.Range(0,3) >= 2){
					clonebh = Instantiate(bloodPreFab, hit.point+(hit.normal*floatInFrontOfWall),Quaternion.LookRotation(-hit.normal) ) as GameObject;
				}else{
					clonebh = Instantiate(bloodPreFab2, hit.point+(hit.normal*floatInFrontOfWall),Quaternion.LookRotation(-hit.normal) ) as GameObject;
				}
				clonebh.transform.parent = hit.transform;
				if(Random.Range(0,3) >= 2){
					Destroy(clonebh,20.0f);
				}

				// An object was hit within the max distance,
				// and its distance to the hit point is hit.distance.
				count = 30;
			}//hit 

			}
		
	}
}
