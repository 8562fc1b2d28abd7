/*
 * Runs one game scene: on load it sets up the screens, the player rig, the guns and the sounds,
 * then it spawns the first enemies, drops UFOs at random and tracks health, kills and the exit
 * key. Other scripts read and change its public fields directly, such as ufoCount, alienCount,
 * totalalienCount, playerHealth, bloodTimer and level. The static flags are set before the scene
 * loads and choose VR or flat play, ads and the crosshair layout. On scene 0 nothing spawns until
 * StartGame is called; on other scenes Awake calls it at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmashTVGameController : MonoBehaviour {

	//for Pro or Lite
	public static bool isVR;
	public static bool isPaid;
	public static int difficultyLevel;
	public static bool isDemo;
	public static int showCrossHair;
	public int ZombieNumber = 20;
	public GameObject femaleAlienPreFab;
	public GameObject player;
	public GameObject bloodPreFab;
 	public GameObject bloodPreFab2;
	public GameObject gorePreFab;
	public GameObject ragDollPreFab;
	public GameObject UFOPreFab;
	private GameObject zombieSpawnPoint;
	private GameObject UFOposition;	
	public GameObject blood;
	public GameObject startGameObject;
	public GameObject DiveFPSCam;
	public int score;
	public int startposx;
	public int startposy;
	public int startposz;
	public int zombieCount;
	public int maxZombies = 10;
	public int ufoCount;
	public int ufoTimer = 400;
	public int alienCount;
	public int maxAliens = 6;
	public int totalalienCount;
	public int playerHealth = 10;
	public bool playerHasKey;
	public int playerGun;
	public GameObject Gun1;
	public GameObject Gun2;
	public int bulletStrength = 10;
	public int kills;
	public int levelKills = 10;
	private int setUFO;
	public int level;
	private bool started;
	public int numberOfBullets;
	public bool GameOver;
	private float GameOverTimer;
	public float bloodTimer;
	public bool caughtInBeam;
	public GameObject playerMain;
	public float beamSpeed = 0.001f;
	private float beamUp;
	public float levitatePower = 650f;
	public AudioSource[] sounds;
	public AudioSource explodeSound;
	public AudioSource hurtSound;
	public AudioSource pickupGunSound;
	public bool testing;
	public GameObject adMobObject;
	public GameObject restartScreen;
	public GameObject exitScreen;
	public GameObject deathScreen;
	private float adTimer;
	private bool showAd;
	void Awake () {
		// GameObject.Find only returns active objects, so each screen is looked up before it is
		// hidden; the reference is kept for showing it later.
		restartScreen = GameObject.Find("restartScreen");
		restartScreen.SetActive(false);
		exitScreen = GameObject.Find("exitScreen");
		exitScreen.SetActive(false);
		deathScreen = GameObject.Find("DeathScreen");
		deathScreen.SetActive(false);
		// Only one player rig stays active: VR disables the flat first-person rig, and flat play
		// disables the VR rig.
		if(isVR){
			GameObject.Find("FirstPersonPlayer").SetActive(false);		
		}
		else{
			GameObject.Find("PlayerVR").SetActive(false);						
		}
		adMobObject = GameObject.Find("adMobObject");
		if(!isPaid)
		{
			adMobObject.GetComponent<adMobScript>().RequestInterstitial();
		}
		showAd = true;
		adTimer = 0;	
		 // Roles come from component order: the first three AudioSources are explosion, hurt and
		 // gun pickup, so fewer than three throws an index error.
		 sounds = GetComponents<AudioSource>();
		explodeSound = sounds[0];
		hurtSound = sounds[1];
		pickupGunSound = sounds[2];

		blood = GameObject.Find("BloodScreen");
		blood.SetActive(false);
		playerMain = GameObject.Find("Player");
		
		Gun1 = GameObject.Find("Gun");
		Gun2 = GameObject.Find("AssaultGun");
		Gun1.SetActive(true);
		Gun2.SetActive(false);
		playerHasKey = false;
		level = Application.loadedLevel;
		if(level == 0){
			started = false;
		}
		else {
			StartGame();
		}
	}
	
	public void StartGame () {
		//some to darken sombies appearance - only needed with skybox
		if(!isVR){
			Color ambient = new Color(0.2f, 0.2f, 0.2f, 1);  
			RenderSettings.ambientLight = ambient; 
		}
		playerGun = 0;
		if(playerGun == 0){
			Gun1.SetActive(true);
			Gun2.SetActive(false);
		}
		if(playerGun == 1){
			Gun1.SetActive(false);
			Gun2.SetActive(true);
		}
		started = true;
		// Needs ZombieSpawn1 up to ZombieSpawn{ZombieNumber}; with the default 20 that is
		// ZombieSpawn1 to ZombieSpawn20.
		for (int i = 1; i <= ZombieNumber; i++){
			zombieSpawnPoint = GameObject.Find("ZombieSpawn"+ i );			
			Instantiate(femaleAlienPreFab, zombieSpawnPoint.transform.position, Quaternion.identity);
		}
	}
	

	void Update () {
		if(!isPaid && !isVR)
		{
		if(showAd)
		{
			adTimer += Time.deltaTime;
			if(adTimer > 5)
			{
				showAd = false;
			}
		}		
		}
		if(blood.activeSelf){
			// The missile hit handler sets bloodTimer to 0.5, so the overlay hides once half a
			// second has run down.
			if(bloodTimer<=0){
				blood.SetActive(false);
			}
			else {
				bloodTimer-=Time.deltaTime;
			}
		}
		if(caughtInBeam){
			beamUp = beamSpeed;
			// The lift is beamSpeed units per frame and is not scaled by deltaTime.
			playerMain.transform.Translate(Vector3.up * beamUp);
		}
		numberOfBullets = 0;
			if(numberOfBullets >= 1000){
			GameOver = true;
		}
		if(GameOver){		
			// Random.Range(1,4) returns 1, 2 or 3, so a loaded interstitial shows on two of three
			// game overs.
			if(!isPaid && Random.Range(1,4)>=2 && adMobObject.GetComponent<adMobScript>().interstitial.IsLoaded())
			{
				adMobObject.GetComponent<adMobScript>().interstitial.Show();
			}
		deathScreen.SetActive(true);
		restartScreen.SetActive(true);
		exitScreen.SetActive(true);
		GameOver = false;
		}
		if(started){
			// Integer Random.Range excludes the upper bound, so with ufoTimer 400 the draw is 1 to
			// 399 and hits the fixed value about once in 399 frames.
			setUFO = Random.Range(1, ufoTimer);
			//host aliens
			if(setUFO == 54){
				// At most three UFOs exist at once; UFOMove decrements ufoCount when one leaves.
				if(ufoCount < 3 && alienCount < maxAliens){
				UFOposition = GameObject.Find("UFOSpawnPoint"+ Random.Range(1, 11) );
				Instantiate(UFOPreFab, UFOposition.transform.position, Quaternion.Euler(270, 0, 0));
				ufoCount++;
				setUFO = Random.Range(1, ufoTimer + 2);
				}
			}
			//check to see if the level is completed; that gives the player the exit's key
			if(kills >= levelKills){
				playerHasKey = true;
			}
			if(level == 0 && kills >= levelKills){
				Application.LoadLevel(0);
			}
			if(level == 1 && kills >= levelKills){
				Application.LoadLevel(0);
			}
		}
	}
	void OnGUI(){
		if(isVR){
			if(kills >= levelKills || numberOfBullets >= 1000){
			GUI.TextArea(new Rect(Screen.width/4 + 10, Screen.height/2, 140 ,	60 ),"  Level Complete\n\nLoading Next Level...");			
			GUI.TextArea(new Rect(3*Screen.width/4 + 10, Screen.height/2, 140 ,	60 ),"  Level Complete\n\nLoading Next Level...");			
			}
		else {
		GUI.TextField(new Rect(20,100,(100),20),"hp:"+playerHealth);
		GUI.TextField(new Rect(Screen.width/2 + 10,100,(100),20),"hp:"+playerHealth);
			//crosshair options
			if(showCrossHair == 0 || showCrossHair == 2){
		GUI.Box(new Rect(Screen.width/4 + 5, Screen.height/2,10,10), string.Empty);
		}
			if(showCrossHair == 0 || showCrossHair == 3)
			{
		GUI.Box(new Rect(3*Screen.width/4 + 5, Screen.height/2,10,10), string.Empty);
		}
		}
		}
		//not vr
		else {
		GUI.Box(new Rect(Screen.width/2 + 5, Screen.height/2,10,10), string.Empty);
		GUI.TextField(new Rect(20,20,(100),20),"hp:"+playerHealth);
		}
	}
}
