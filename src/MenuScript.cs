/*
 * Prepares the title menu when it starts. It copies the paid and demo flags into static
 * SmashTVGameController fields and sets the crosshair setting to 0. It then finds the named menu
 * objects, hides every one except the main title, requests and shows a banner unless the build is
 * paid, and picks up two audio sources. Update quits on Escape only while level is 1.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

	public bool testing;
	public bool isVR;
	public int level = 1;
	public int difficulty;

	public Joystick startVRTouchPad;
	public Joystick startNormalTouchPad;
	public Joystick startExtremeTouchPad;

	public GameObject adMobObject;

	public GameObject MainTitle, newGame, continueGame, VRmode, VRmodeOn, VRmodeOff, settings, back, showCrosshair, showCrosshairYes, showCrosshairNo, showCrosshairLeft, showCrosshairRight;
	public AudioSource[] sounds;
	public AudioSource noise1;
	public AudioSource noise2;

	public GameObject mainTitlePrefab;

	public bool isPaid;
	public bool isDemo;

	void Start () {

		// Start has no return after LoadLevel, so the menu setup below still runs in testing mode.
		if (testing) {
			SmashTVGameController.isVR = isVR;
			SmashTVGameController.difficultyLevel = difficulty;
			Application.LoadLevel (level);
		}

		SmashTVGameController.isPaid = isPaid;
		SmashTVGameController.isDemo = isDemo;

		SmashTVGameController.showCrossHair = 0;
		// GameObject.Find only returns active objects, so each named object must be active here,
		// or SetActive below throws on null.
		MainTitle = GameObject.Find ("MainTitle");
		newGame = GameObject.Find ("newGame");
		continueGame = GameObject.Find ("continueGame");
		VRmode = GameObject.Find ("VRMode");
		VRmodeOn = GameObject.Find ("VRModeOn");
		VRmodeOff = GameObject.Find ("VRModeOff");
		settings = GameObject.Find ("Settings");
		back = GameObject.Find ("Back");
		showCrosshair = GameObject.Find ("ShowCrossHair");
		showCrosshairYes = GameObject.Find ("ShowCrossHairYes");
		showCrosshairNo = GameObject.Find ("ShowCrossHairNo");
		showCrosshairLeft = GameObject.Find ("ShowCrossHairLeft");
		showCrosshairRight = GameObject.Find ("ShowCrossHairRight");
		MainTitle.SetActive (true);
		newGame.SetActive (false);
		continueGame.SetActive (false);
		VRmode.SetActive (false);
		VRmodeOn.SetActive (false);
		VRmodeOff.SetActive (false);
		settings.SetActive (false);
		back.SetActive (false);
		showCrosshair.SetActive (false);
		showCrosshairYes.SetActive (false);
		showCrosshairNo.SetActive (false);
		showCrosshairLeft.SetActive (false);
		showCrosshairRight.SetActive (false);

		adMobObject = GameObject.Find ("adMobObject");

		if (!isPaid) {
			adMobObject.GetComponent<adMobScript>().RequestBanner();
			adMobObject.GetComponent<adMobScript>().bannerView.Show ();
		}

		// This object needs at least two AudioSource components, or indexing [1] throws.
		sounds = GetComponents<AudioSource> ();
		noise1 = sounds [0];
		noise2 = sounds [1];
		}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape) && level == 1)
		{
			Application.Quit ();
		}
	}
}
