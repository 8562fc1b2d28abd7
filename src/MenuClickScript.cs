/*
 * Handles clicks on main-menu buttons, with each button's typeOfButton value choosing what a click
 * does: switching menu panels, starting or continuing play, toggling VR, quitting, opening store
 * pages and cycling the crosshair setting. Every panel object is reached through the MenuScript
 * component on the object found in Start, so Start must have run and that object must exist before
 * any click. State is shared through static fields on SmashTVGameController and the "currentLevel"
 * PlayerPrefs key.
 */
using UnityEngine;

public class MenuClickScript : MonoBehaviour {

	/// <summary>
	/// Set per button instance. Each value from 0 to 8 has its own independent if block, and any
	/// other value makes a click do nothing.
	/// </summary>
	public int typeOfButton;
	private GameObject menuscript;

	/// <summary>
	/// Both play buttons overwrite this before loading, so the default of 1 matters only as their
	/// starting value.
	/// </summary>
	public int level=1;

	// Use this for initialization
	void Start () {
		// The lookup is by name, and done once. If no object is named "MenuScreen", menuscript
		// stays null and every branch that uses it fails.
		menuscript = GameObject.Find ("MenuScreen");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Unity calls this only when the object has a collider.
	/// </summary>
	void OnMouseDown(){
		if (typeOfButton == 0) {
			menuscript.GetComponent<MenuScript>().MainTitle.SetActive(false);
			menuscript.GetComponent<MenuScript>().newGame.SetActive(true);
			// Continue appears only past the first level. A saved value of 3 shows it, while a
			// saved value of 1 or no key hides it.
			if(PlayerPrefs.HasKey("currentLevel") && PlayerPrefs.GetInt("currentLevel")>1){
			menuscript.GetComponent<MenuScript>().continueGame.SetActive(true);}
			// The VR toggle and settings entry are shown only when isPaid is true. The On/Off pair
			// always reflects isVR, so exactly one of them is visible.
			if(SmashTVGameController.isPaid){
			menuscript.GetComponent<MenuScript>().VRmode.SetActive(true);
			menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(SmashTVGameController.isVR);
			menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(!SmashTVGameController.isVR);
			menuscript.GetComponent<MenuScript>().settings.SetActive(true);
			}
				menuscript.GetComponent<MenuScript>().noise1.Play();
			
		}
		if (typeOfButton == 1) {
			menuscript.GetComponent<MenuScript>().noise1.Play();
			level=1;
			// A new game resets saved progress to 1, which hides Continue until a higher level is
			// saved.
			PlayerPrefs.SetInt("currentLevel",level);
			SmashTVGameController.difficultyLevel=0;
			if(!SmashTVGameController.isPaid){
			// In unpaid builds the ad banner is hidden before the scene changes.
			menuscript.GetComponent<MenuScript>().adMobObject.GetComponent<adMobScript>().bannerView.Hide();
			}
			Application.LoadLevel(level);
			
		}
		if (typeOfButton == 2) {
			menuscript.GetComponent<MenuScript>().noise1.Play();
			// Continue resumes from the saved level, falling back to 1 when no key exists.
			if(PlayerPrefs.HasKey("currentLevel")){
				level=PlayerPrefs.GetInt("currentLevel");
			}
			else{
				level=1;
			}
			SmashTVGameController.difficultyLevel=0;
			if(!SmashTVGameController.isPaid){
			menuscript.GetComponent<MenuScript>().adMobObject.GetComponent<adMobScript>().bannerView.Hide();
			}
			Application.LoadLevel(level);
		}
		if (typeOfButton == 3) {
			// When unpaid, this button opens a store page instead of toggling VR.
			if(!SmashTVGameController.isPaid){
			Application.OpenURL("http://play.google.com/store/apps/details?id=syrara");
			}
			else{
				if(SmashTVGameController.isVR){
					SmashTVGameController.isVR=false;
				}
				else{
					SmashTVGameController.isVR=true;
				}
				// After the flip, the indicators are set from the new value so that only one of
				// On/Off is active.
				if(SmashTVGameController.isVR){
				menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(true);
		     	menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(false);
				}
				else{
				menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(false);
		     	menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(true);
				}
			}
		}
		if (typeOfButton == 4) {
			Application.Quit();			
		}
		if (typeOfButton == 5) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=calvevel.killerabducted");
		}
		if (typeOfButton == 6) {
			// Opens the settings view by hiding the main options and then showing the one
			// crosshair indicator that matches the current showCrossHair value, from 0 to 3.
			menuscript.GetComponent<MenuScript>().newGame.SetActive(false);
			if(PlayerPrefs.HasKey("currentLevel") && PlayerPrefs.GetInt("currentLevel")>1){
			menuscript.GetComponent<MenuScript>().continueGame.SetActive(false);}
			menuscript.GetComponent<MenuScript>().VRmode.SetActive(false);
			menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(false);
			menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(false);
			menuscript.GetComponent<MenuScript>().settings.SetActive(false);
		    menuscript.GetComponent<MenuScript>().back.SetActive(true);
			menuscript.GetComponent<MenuScript>().showCrosshair.SetActive(true);
			if(SmashTVGameController.showCrossHair==0){
				menuscript.GetComponent<MenuScript>().showCrosshairYes.SetActive(true);
			}
			if(SmashTVGameController.showCrossHair==1){
				menuscript.GetComponent<MenuScript>().showCrosshairNo.SetActive(true);
			}
			if(SmashTVGameController.showCrossHair==2){
				menuscript.GetComponent<MenuScript>().showCrosshairLeft.SetActive(true);
			}
			if(SmashTVGameController.showCrossHair==3){
				menuscript.GetComponent<MenuScript>().showCrosshairRight.SetActive(true);
			}

			}
		if (typeOfButton == 7) {
			// Cycles 0→1→2→3→0 and swaps which indicator is visible. For example, 2 becomes 3,
			// hiding Left and showing Right. A value outside 0–3 is left unchanged.
			if(SmashTVGameController.showCrossHair==0){
			SmashTVGameController.showCrossHair=1;
				menuscript.GetComponent<MenuScript>().showCrosshairYes.SetActive(false);
				menuscript.GetComponent<MenuScript>().showCrosshairNo.SetActive(true);
			}
			else if(SmashTVGameController.showCrossHair==1){
				SmashTVGameController.showCrossHair=2;
				menuscript.GetComponent<MenuScript>().showCrosshairNo.SetActive(false);
				menuscript.GetComponent<MenuScript>().showCrosshairLeft.SetActive(true);
			}
			else if(SmashTVGameController.showCrossHair==2){
				SmashTVGameController.showCrossHair=3;
				menuscript.GetComponent<MenuScript>().showCrosshairLeft.SetActive(false);
				menuscript.GetComponent<MenuScript>().showCrosshairRight.SetActive(true);
			}
			else if(SmashTVGameController.showCrossHair==3){
				SmashTVGameController.showCrossHair=0;
				menuscript.GetComponent<MenuScript>().showCrosshairRight.SetActive(false);
				menuscript.GetComponent<MenuScript>().showCrosshairYes.SetActive(true);
			}
		}if (typeOfButton == 8) {
			// Back reverses button 6 by hiding all crosshair objects and restoring the main
			// options. Unlike button 0, the settings entry here is shown whatever isPaid holds.
			menuscript.GetComponent<MenuScript>().settings.SetActive(true);
		    menuscript.GetComponent<MenuScript>().back.SetActive(false);
			menuscript.GetComponent<MenuScript>().showCrosshair.SetActive(false);
			menuscript.GetComponent<MenuScript>().showCrosshairYes.SetActive(false);
			menuscript.GetComponent<MenuScript>().showCrosshairNo.SetActive(false);
			menuscript.GetComponent<MenuScript>().showCrosshairLeft.SetActive(false);
			menuscript.GetComponent<MenuScript>().showCrosshairRight.SetActive(false);
			menuscript.GetComponent<MenuScript>().newGame.SetActive(true);
			if(PlayerPrefs.HasKey("currentLevel") && PlayerPrefs.GetInt("currentLevel")>1){
			menuscript.GetComponent<MenuScript>().continueGame.SetActive(true);}
			if(SmashTVGameController.isPaid){
			menuscript.GetComponent<MenuScript>().VRmode.SetActive(true);
			if(SmashTVGameController.isVR){
			menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(true);
			menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(false);
			}
			else{
				menuscript.GetComponent<MenuScript>().VRmodeOn.SetActive(false);
			menuscript.GetComponent<MenuScript>().VRmodeOff.SetActive(true);
			}
			}

			}
	}
}
