/*
 * Holds the shared game state that the player, enemy and noise scripts read and change: cash,
 * sound level, kills, zombie count, player health, bullet strength and game-over. Awake sets up
 * the ad banner and sounds, then starts the game. Update turns a raised GameOver flag into showing
 * the banner and the restart screen. OnGUI draws the cash and sound readouts in both halves of the
 * screen.
 */
using UnityEngine;

public class TheSneakGameController : MonoBehaviour 
{
	/// <summary>
	/// Awake sets this to true, so the non-VR branches run only if something changes it afterwards.
	/// </summary>
	public static bool isVR;
	public static int difficultyLevel;
	
	public int soundLevel;
	public float cashValue;
	
	public GameObject targetPreFab;	
	public GameObject fatZombiePreFab;
	public GameObject copZombiePreFab;
	public GameObject femaleZombiePreFab;
	public GameObject silentZombiePreFab;	
	public GameObject femaleAlienPreFab;
	public GameObject player;
	public GameObject bloodPreFab;
	public GameObject bloodPreFab2;
	public GameObject gorePreFab;
	public GameObject ragDollPreFab;
	public GameObject UFOPreFab;
	GameObject zombieSpawnPoint;
	GameObject UFOposition;
	
	public GameObject blood;
	
		public GameObject startGameObject;
	
public GameObject DiveFPSCam;
	

public int ZombieNumber = 20;
public int score;
	
	public int startposx;
	public int startposy;
	public int startposz;
	
	public int zombieCount;
	public int ufoCount;
	public int alienCount;
	public int totalalienCount ;
	public int ufoTimer = 400;
	public int maxZombies = 10;
	public int maxAliens = 6;
	
	public bool playerHasKey;
	public int playerGun ;
	public GameObject Gun1;
	public GameObject Gun2 ;
	
	public int kills ;
	int setUFO;
	public int level;
	
	
	bool started;
	
	
	/// <summary>
	/// Enemies subtract 1 per frame while in attack range; at zero, VR reloads the scene and non-VR
	/// raises GameOver.
	/// </summary>
	public int playerHealth = 10; 
	public int bulletStrength = 10;
	public int levelKills = 10;

	public int numberOfBullets;
	
	public bool GameOver;
	float GameOverTimer;
	
	public float bloodTimer;
	
	public bool caughtInBeam;
	public GameObject playerMain;
	float beamUp;
	public float beamSpeed = 0.001f;
	
	public AudioSource [] sounds;
	public AudioSource explodeSound;
	public AudioSource hurtSound;
	
	//Gun audio
	public AudioSource pickupGunSound;
	
	public GameObject gunObject;
	public float levitatePower = 650f;
	
	public bool testing;
	
	
	//Admob
	public GameObject adMobObject;
	public GameObject restartScreen;
	float adTimer;
	bool showAd;
		
	void Awake()
	{
		isVR = true;
		
		adMobObject = GameObject.Find("adMobObject");
		adMobObject.GetComponent<adMobScript>().RequestBanner();
		if(isVR)
		{
		adMobObject.GetComponent<adMobScript>().bannerView.Hide();
		}
		else
		{
		adMobObject.GetComponent<adMobScript>().bannerView.Show();
		}
		
		showAd = true;
		adTimer = 0;
		
		// Needs at least three AudioSources on this object, in the order explode, hurt, pickup.
		sounds = GetComponents<AudioSource>();
		explodeSound = sounds[0];
		hurtSound = sounds[1];
		pickupGunSound = sounds[2];
	
				playerMain = GameObject.Find("Player");
		
		playerHasKey = false;
		
		// Kept so enemies can reload the current scene when the player dies in VR.
		level = Application.loadedLevel;
		
		StartGame();
	}
	
	/// <summary>
	/// Also called when the player shoots an object tagged Starter.
	/// </summary>
	public void StartGame()
	{
		if(!isVR)
		{
		Color ambientLight = new Color(0.2f,0.2f,0.2f,1);
		RenderSettings.ambientLight = ambientLight;
		}
		started = true;
	}
	

	
	void Update () 
	{
		
		
		if(!isVR && showAd)
		{
		adTimer+=Time.deltaTime;
		// Outside VR the banner is hidden 5 seconds after load and is not timed again.
		if (adTimer>5)
		{
		adMobObject.GetComponent<adMobScript>().bannerView.Hide();
			showAd = false;
		}
		}
		numberOfBullets=0;
		if(numberOfBullets>=1000)
		{
			GameOver = true;

		}

		if(GameOver)
		{
		adMobObject.GetComponent<adMobScript>().bannerView.Show();
			restartScreen.SetActive(true);
			// Clearing the flag shows the restart screen once rather than every frame.
			GameOver = false;
		
		}
	
	}
	
	void OnGUI()
	{
		// Each readout is drawn at the left edge and again just right of the screen centre, one
		// per half.
		GUI.TextField(new Rect (10,60,100,20), "Value:"+cashValue);
		
					GUI.TextField(new Rect (Screen.width/2+10,60,100,20), "Value:"+cashValue);
		
		GUI.TextField(new Rect (20,100,100,20), "sound:"+soundLevel);
		
					GUI.TextField(new Rect (Screen.width/2+10,100,100,20), "sound:"+soundLevel);
		
		// left
		GUI.Box(new Rect(Screen.width/4+5,Screen.height/2,10,10),"");
		//right
		GUI.Box(new Rect(3*Screen.width/4+5,Screen.height/2,10,10),"");
		
	}

}
