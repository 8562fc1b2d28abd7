/*
 * Fires a hitscan laser from the player's camera and applies its effects to whatever it hits.
 * Update turns fire-button or Cardboard trigger input into shots and adds each one to the game
 * controller's bullet count. laserFire restarts the FireLaser coroutine, which raycasts along the
 * camera's view and draws a one-frame beam from the muzzle point. It then acts on the tag of the
 * hit rigidbody: it collects valuables, starts the game, damages cubes, barrels and enemies, or
 * presses buttons. A killed enemy leaves gore and a ragdoll, and GetDistanceToGround splashes
 * blood decals onto nearby layer-8 surfaces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SneakPlayerScript : MonoBehaviour
{
	public GameObject explosionPreFab;
	public GameObject explosion2PreFab;
	public GameObject gorePreFab;
	public GameObject targetPreFab;	
	public GameObject bloodPreFab;
	public GameObject bloodPreFab2;
	public GameObject decalHitWall;
	public GameObject ragDollPreFab;
	public GameObject player;
	public GameObject gameController;

	LineRenderer line;
	public float size = 15f;
	public float maxFireTime = 50f;
	GameObject zombieSpawnPoint;
	public GameObject spawnPoint;
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject inputCamera;
	public float fireTimer;
	public bool fireGun;
	public bool autoFire;
	public bool mobile=true;
	public bool hasAnimation = true;

	public AudioSource [] sounds;
	public AudioSource gun1;

	public GameObject gunObject;
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlash2;

	/// <summary>
	/// Requires a LineRenderer and at least one AudioSource on this object; the first AudioSource
	/// becomes the gun sound.
	/// </summary>
	void Start()
	{
		line = gameObject.GetComponent<LineRenderer>();
		line.enabled = false;
		gameController = GameObject.Find("GameController");
		
		sounds = GetComponents<AudioSource>();
		gun1 = sounds[0];

	}
	
	void Update()
	{

		// With mobile set, Update does nothing and shots come only from outside calls to
		// laserFire.
		if(!mobile){
		if  (Input.GetButton("Fire1")||Input.GetButton("Jump")||Cardboard.SDK.CardboardTriggered)
		{
			// Only the first frame of a press resets the timer, so holding the button does not
			// restart it every frame.
			if(!fireGun)
			{
				fireGun = true;
				fireTimer = 0f;
			}
		
		}
		else
		{
			fireGun = false;
		}

		if(fireGun)
		{
			// A shot goes off only when the timer is exactly zero: once on press, and again after
			// each autoFire reset.
			if(fireTimer==0)
			{
				gameController.GetComponent<TheSneakGameController>().numberOfBullets++;
				laserFire();
			}

			fireTimer += Time.deltaTime;
			// With autoFire the timer returns to zero after passing maxFireTime, so the next frame
			// fires again; with maxFireTime 50 a held button fires about every 50 seconds of frame
			// time, and without autoFire a press fires once.
			if(fireTimer>maxFireTime&&autoFire)
			{
				fireTimer = 0;
			}

		}
	}
		
	}
	
	public void laserFire()
	{
		// Stopping by name first keeps at most one FireLaser running, so a new shot replaces an
		// unfinished one.
		StopCoroutine("FireLaser");
		StartCoroutine("FireLaser");
	}

	
	 IEnumerator FireLaser()
	{
			
		line.enabled = true;
		// Aim comes from the camera while the beam is drawn from the muzzle spawn point, so the
		// two rays differ.
		Ray ray = new Ray(inputCamera.transform.position, inputCamera.transform.forward);
		Ray ray1 = new Ray(spawnPoint.transform.position, spawnPoint.transform.forward);
		line.SetPosition(0, ray1.origin);
		
		RaycastHit hit;
		
		// Only hits within size units count; a hit object without a rigidbody just ends the beam
		// there.
		if  (Physics.Raycast(ray, out hit, size))
		{
			line.SetPosition(1, hit.point);
			
			if((hit.rigidbody)&&(hit.rigidbody.tag == "Valuable"))
			{
				gameController.GetComponent<TheSneakGameController>().cashValue+=1;
				Destroy(hit.transform.gameObject);
			}	
			
			if((hit.rigidbody)&&(hit.rigidbody.tag == "Starter"))
			{
			gameController.GetComponent<TheSneakGameController>().StartGame();
			}	
			
		if((hit.rigidbody)&&(hit.rigidbody.tag == "CubeTarget"))
			{
				GameObject explosion = Instantiate(explosionPreFab,hit.point,spawnPoint.transform.rotation) as GameObject;
				Destroy(explosion, 0.5f);	
			
				hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
			
				hit.transform.gameObject.GetComponent<cubeScript>().health-=1;
	
				// The test is strictly below zero, so a cube at health 0 survives one more hit.
				if ( hit.transform.gameObject.GetComponent<cubeScript>().health<0)
				{
				GameObject explosion2 = Instantiate(explosionPreFab,hit.point,spawnPoint.transform.rotation) as GameObject;
				Destroy(hit.transform.gameObject);
				Destroy(explosion2, 0.5f);
			}
		
		}
			
		if((hit.rigidbody)&&(hit.rigidbody.tag == "Barrel"))
			{
				GameObject explosion = Instantiate(explosion2PreFab,hit.point,spawnPoint.transform.rotation) as GameObject;
				Destroy(explosion, 0.5f);			
				
				hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
			
				// Barrels lose the controller's bulletStrength; the explosion component decides
				// what happens at zero.
				hit.transform.gameObject.GetComponent<global::explosion>().health-=(gameController.GetComponent<TheSneakGameController>().bulletStrength);
			
			}
		
						if((hit.rigidbody)&&(hit.rigidbody.tag == "Button"))
			{
				hit.transform.gameObject.GetComponent<buttonScript>().openFromButton();		
			
			}
	
	// Enemies whose MainMesh child is inactive, hidden by their own distance and sight checks,
	// cannot be hit.
	if((hit.rigidbody)&&( hit.rigidbody.tag == "Enemy" )&& hit.transform.gameObject.transform.Find("MainMesh").gameObject.activeSelf)
			{
				 sneakautoWalk scriptWitness = hit.transform.gameObject.GetComponent<sneakautoWalk>();
					scriptWitness.health-=(gameController.GetComponent<TheSneakGameController>().bulletStrength);	
				
				GameObject explosion1 = Instantiate(explosionPreFab,hit.point,spawnPoint.transform.rotation) as GameObject;
				Destroy(explosion1, 0.5f);		
				// Each hit splashes blood from the enemy's hips bone onto nearby surfaces.
				GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").transform.position);
					
					if (hit.transform.gameObject.GetComponent<sneakautoWalk>().health<=0)
					{
				hit.rigidbody.AddForceAtPosition(spawnPoint.transform.forward * size, hit.point);
				GetDistanceToGround(hit.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").transform.position);
		
				GameObject gore = Instantiate(gorePreFab,hit.point,spawnPoint.transform.rotation) as GameObject;
				Destroy(gore, 10f);	
						
						gameController.GetComponent<TheSneakGameController>().kills+=1;
						gameController.GetComponent<TheSneakGameController>().zombieCount-=1;
						// The ragdoll takes the enemy's pose and is pushed with force 2500 along
						// this player's forward at the enemy position.
						GameObject ragDoll= Instantiate(ragDollPreFab,hit.transform.gameObject.transform.position,hit.transform.gameObject.transform.rotation) as GameObject;
						
						ragDoll.transform.Find("MainMesh").transform.Find("python").transform.Find("hips").rigidbody.AddForceAtPosition(transform.forward*2500,hit.transform.gameObject.transform.position);
						Destroy (ragDoll,15f);
						
				Destroy(hit.transform.gameObject);
					}
			
			}
	
	}
	
		else
		{
			// On a miss the beam runs its full length along the muzzle's direction, not the
			// camera's.
			line.SetPosition(1, ray1.GetPoint(size));
		
		}
		
		// The beam stays visible for one frame.
		yield return null;
		line.enabled = false;
		
	}
	
	
	/// <summary>
	/// Samples the far texture of the first lightmap at the given UV, logs the colour and paints
	/// that texel red; UV (0.5, 0.5) on a 512-wide texture marks texel (256, 256).
	/// </summary>
	void UpdateLightMap(Vector2 lightmapCoord)
	{
		Texture2D ShadowMap = LightmapSettings.lightmaps[0].lightmapFar;
		Color sample = ShadowMap.GetPixelBilinear(lightmapCoord.x, lightmapCoord.y);
		
		Debug.Log(sample);
		ShadowMap.SetPixel((int)(lightmapCoord.x * ShadowMap.width), (int)(lightmapCoord.y * ShadowMap.height), Color.red);
		ShadowMap.Apply();
	}
	
	public int DIRECTIONS_COUNT = 4;
	public float MAX_DISTANCE = 2;
	
	public void GetDistanceToGround(Vector3 hitT)
	{
			GetSphereDirections(hitT, DIRECTIONS_COUNT);
	}


	void GetSphereDirections(Vector3 hitT, int numDirections){
		
		int count=0;
		// The numDirections argument is replaced by a random count from 5 to 29, since int
		// Random.Range excludes its maximum.
		numDirections = Random.Range(5,30);
		
	
	// Up to 30 random directions are tried; the first that reaches a surface places one decal and
	// ends the loop.
	while(count<30)
	{
			count++;
		
				Vector3 [] directions = new Vector3[numDirections];
		
		// Fibonacci sphere with a golden-angle phi: with 10 points step is 0.2, and i = 5 gives y
		// = 0.1 and r ≈ 0.995, so every direction has unit length.
		float phi = Mathf.PI * (3f - Mathf.Sqrt(5));
		
		float step = 2f / numDirections;
		
		int i = Random.Range(1,numDirections);
			float y = (i * step) - 1 + (step/2);
			float r = Mathf.Sqrt(1 - y*y);
			float theta = i*phi;
			float x = Mathf.Cos(theta) * r;
			float z = Mathf.Sin(theta) * r;
			directions[i] = new Vector3(x, y, z);
			
		RaycastHit hit;
		// Only colliders on layer 8 within MAX_DISTANCE receive blood.
		if (Physics.Raycast(hitT, directions[i], out hit, MAX_DISTANCE,1<<8)){
			
			float offset = 0.01f;
			GameObject blood; 	
					int random = Random.Range(0,3);
				// One roll in three (value 2) uses bloodPreFab; the other two use bloodPreFab2.
				if (random>=2)
				{
			// The offset lifts the decal slightly off the surface along the normal, and the decal
			// faces into the surface.
			blood=Instantiate (bloodPreFab,hit.point+hit.normal*offset,Quaternion.LookRotation(-hit.normal)) as GameObject;
				}	
				else
				{
						blood=Instantiate (bloodPreFab2,hit.point+hit.normal*offset,Quaternion.LookRotation(-hit.normal)) as GameObject;
				}
			// Parenting makes the decal follow the surface it landed on.
			blood.transform.parent = hit.transform;
				random = Random.Range(0,3);
				// Only one decal in three is removed after 20 seconds; the rest stay.
				if (random>=2)
				{
				 Destroy (blood,20);
				}
				 count = 30;
	
				}
			
			}
			
		}

}
