/*
 * Decides which camera and player rig stay active when the scene loads. It reads static flags,
 * which keep their values across scene reloads. Before a game starts, both player rigs are
 * disabled, leaving the main camera and menu texts.
 */
using UnityEngine;

public class fishingGameMainScript : MonoBehaviour {

	public static bool isStarted;

	public static bool isVR;

	public GameObject newGameText;

	public GameObject vrText;

	// Use this for initialization
	void Awake () {
		if (isStarted == true) {
			GameObject.Find ("MainCamera").SetActive (false);
			newGameText.SetActive(false);
			vrText.SetActive(false);
			if (isVR == true) {
				GameObject.Find ("FirstPersonPlayer").SetActive (false);
			} else {
				GameObject.Find ("PlayerVR").SetActive (false);
			}
		} else {
			GameObject.Find ("FirstPersonPlayer").SetActive (false);
			GameObject.Find ("PlayerVR").SetActive (false);
		}

	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
