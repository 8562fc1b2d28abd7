using UnityEngine;

public class fishingZoneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	//when the player enters the zone, disable fishing
	void OnTriggerEnter(Collider other) {
		// Fishing is blocked and the pole hidden only while inside the zone. The script used
		// belongs to the object named Player, not necessarily the one that entered.
		if (other.gameObject.tag == "Player"){
				GameObject.Find("Player").GetComponent<fishingScript>().canFish = false;
				GameObject.Find ("Player").GetComponent<fishingScript>().pole.SetActive(false);
		}
	}

	//when the player leaves the zone, enable fishing
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Player"){
				GameObject.Find("Player").GetComponent<fishingScript>().canFish = true;
				GameObject.Find ("Player").GetComponent<fishingScript>().pole.SetActive(true);
		}
	}

}
