using UnityEngine;

public class TriggerLocker : MonoBehaviour {
	public GameObject lockerPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every Player entry replays the sound and the "Open" animation. Nothing here blocks repeats.
	/// </summary>
	void OnTriggerEnter(Collider otherObj) {
		if(otherObj.gameObject.tag == "Player"){
			AudioSource.PlayClipAtPoint(lockerPosition.audio.clip,lockerPosition.transform.position);
			lockerPosition.animation.Play("Open");
	}
}
}
