/*
 * Acts as the game controller that other scripts reach through the GameController object. It holds
 * the shared counters for player health, kills, and live zombies, aliens and UFOs, and it hides
 * the UI screens at load. Play starts at once in any scene other than 0. Each frame it fades the
 * blood overlay, lifts the player while caughtInBeam is set, shows the end screens when GameOver
 * is raised, randomly spawns UFOs and returns to scene 0 after enough kills. OnGUI draws the kill
 * counter and crosshair twice, once per screen half.
 */
using UnityEngine;

public class ZombieAlienHunter : MonoBehaviour
{



	// Game Controller
	public GameObject femaleAlienPreFab;

	public GameObject player;
	public GameObject bloodPreFab;
	public GameObject bloodPreFab2;
	public GameObject gorePreFab;
	public GameObject ragDollPreFab;
	public GameObject UFOPreFab;
	
	public int score=0;
	public int startposx = 0;

	public int startposy = 0;

	public int startposz = 0;

	private GameObject zombieSpawnPoint;
	private GameObject UFOposition;

	public int zombieCount=0;

	public int ufoCount=0;
	public int alienCount=0;
	public int totalalienCount=0;
	public bool playerHasKey=false;

	public int ZombieNumber=20;
	public int ufoTimer=400;
	public int maxZombies=10;
	public int maxAliens=6;
	public GameObject blood;
	
	public GameObject startGameObject;
	public GameObject DiveFPSCam;
	
	public int playerGun=0;
	public GameObject Gun1;


	public int playerHealth=10;
	
	public int bulletStrength=10;
	
	public int kills=0;

	public int levelKills=10;

	private int setUFO=0;
	
	public int level=0;

	private bool started=false;

	public static bool isVR=false;

	public static bool isPaid=false;

	public static int difficultyLevel=0;

	public static bool isDemo=false;
	
	public static int showCrossHair=0;
	
	public int numberOfBullets=0;
	public bool GameOver=false;
	private float GameOverTimer=0;
	public float bloodTimer=0.0f;

	// beam related
	public bool caughtInBeam=false;

	public float beamSpeed=0.001f;

	public GameObject playerMain;
	public float levitatePower=650.0f;

	private float beamUp=0.0f;
	public AudioSource[] sounds;
	public AudioSource explodeSound;
	public AudioSource hurtSound;
	public AudioSource pickupGunSound;
	public bool testing=false;
	public GameObject adMobObject;

	// restart menu screen
	public GameObject restartScreen; 
	public GameObject exitScreen;
	public GameObject deathScreen;

	private float adTimer;
	private bool showAd;

	void Awake() {

		// GameObject.Find only finds active objects, so these screens must be active in the scene
		// when Awake runs; each is hidden right after being found.
		restartScreen=GameObject.Find("restartScreen");
		restartScreen.SetActive(false);
		exitScreen=GameObject.Find("exitScreen");
		exitScreen.SetActive(false);
		deathScreen=GameObject.Find("DeathScreen");
		deathScreen.SetActive(false);
		showAd=true;
		adTimer=0;


		// sounds attached to Game Controller
			sounds=GetComponents<AudioSource>();
	                // The three AudioSource components are picked by order, and zombie scripts
	                // rely on hurtSound being the second.
	                explodeSound=sounds[0];
	                hurtSound=sounds[1];
	                pickupGunSound=sounds[2];

		// blood attached to Game controller
	    	blood=GameObject.Find("BloodScreen");
	    	blood.SetActive(false);

	    	// player attached to game controller as visually mesh used by beam
	    	playerMain=GameObject.Find("Player");

		// Gun attached to player
		Gun1=GameObject.Find("Gun");
		Gun1.SetActive(true);

		playerHasKey=false;
	
		level=Application.loadedLevel;

	// Scene 0 waits for StartGame to be called; any other scene starts immediately.
	if(level == 0) {
		started=false;
	} else {
		StartGame();
	}
	
	}

	public void StartGame() {

		playerGun=0;
		if(playerGun==0) {
			Gun1.SetActive(true);
		}
		
		started=true;

		// Integer Random.Range gives 1 to 16, and one female alien is spawned at that point.
		zombieSpawnPoint=GameObject.Find("ZombieSpawn" + Random.Range(1,17));
		
		Instantiate(femaleAlienPreFab, zombieSpawnPoint.transform.position, Quaternion.identity);
		zombieCount++;

	}

	void Update() {

		if(blood.activeSelf==true) {
			if(bloodTimer<=0.0f) {
				blood.SetActive(false);
			} else {
				bloodTimer-=Time.deltaTime;
			}
		}

		if(caughtInBeam==true) {
			beamUp=beamSpeed;
					
			// The lift is per frame, not scaled by deltaTime: at 60 fps a beamSpeed of 0.001
			// raises the player 0.06 units a second.
			playerMain.transform.Translate(Vector3.up * beamUp);

		}

		numberOfBullets=0;

		if(numberOfBullets>=1000) {
			GameOver=true;
		}

		if(GameOver==true) {
		    deathScreen.SetActive(true);
		    restartScreen.SetActive(true);
		    exitScreen.SetActive(true);
		    // Clearing the flag makes GameOver a one-shot trigger; the screens stay active after
		    // it.
		    GameOver=false;
		}
		
		
		if(started==true) {

		
		setUFO=Random.Range(1,ufoTimer);

		 // The random draw spans 1 to ufoTimer-1, so with ufoTimer 400 one specific value comes up
		 // about once every 399 frames. At most three UFOs fly at once, and none launch while
		 // aliens are at maxAliens.
		 if(setUFO==54 && ufoCount < 3 && alienCount < maxAliens) {

			UFOposition=GameObject.Find("UFOSpawnPoint" + Random.Range(1,11));
			
			
			Quaternion rotation = Quaternion.Euler(270.0f, 0.0f, 0.0f);
			
			Instantiate(UFOPreFab, UFOposition.transform.position, rotation);
			ufoCount++;
			setUFO=Random.Range(1,ufoTimer+2);
		} 
		

				if(level == 0 && kills >= levelKills) {
					Application.LoadLevel(0);
				}

				if(level == 1 && kills >= levelKills) {
					Application.LoadLevel(0);
				}
			} 
	}
	
	 private void OnGUI() {

		if(kills>=levelKills || numberOfBullets>=1000) {
		// Each message is drawn twice, placed in the left and right halves at one quarter and
		// three quarters of the screen width.
		GUI.TextArea(new Rect(Screen.width/4+10,Screen.height/2,140,60), "  Level Complete\n\nLoading Next Level...");
		GUI.TextArea(new Rect(3*Screen.width/4+10,Screen.height/2,140,60), "  Level Complete\n\nLoading Next Level...");
		} else {
		GUI.TextField(new Rect(10, 40, 100, 20), "kills:" + kills);
		GUI.TextField(new Rect(Screen.width/2+10, 40, 100, 20), "kills:" + kills);

		// cross hair
		GUI.Box(new Rect(Screen.width/4+5,Screen.height/2, 10,10),string.Empty);
		GUI.Box(new Rect(3*Screen.width/4+5,Screen.height/2, 10,10),string.Empty);
		}

	}
	

	
}
