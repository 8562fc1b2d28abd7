using UnityEngine;

public class DeadBodyMove : MonoBehaviour {

	private GameObject shine;
	private float Timer;
	private bool setter;
	private GameObject gameController;
	private float size = 1000f;

	//Number of seconds this object will be allowed to live after being spawned.
	public int dieTime = 5;

	//Enter how many seconds the character should levitate in the air before being destroyed.
	public int levitateTime = 3;

	//Turn on holy shine when the next timer runs out.
	public int shineTime = 2;
	
	// Use this for initialization
	void Start () {
		gameController = GameObject.Find ("GameController");
		// This overwrites the 1000 default. Start throws if no GameController object exists.
		size = gameController.GetComponent<SmashTVGameController>().levitatePower;

		shine = transform.Find ("HolyShine").gameObject;
		shine.SetActive (false);
		setter = true;
	}
	
	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;

		//Used to wait for body to get caught up on ground before applying forces
		if (Timer >= shineTime) {
			// Once shown, the glow is moved to the spine every frame, so it follows the body as it
			// rises.
			shine.transform.position = transform.Find ("MainMesh").transform.Find ("python").transform.Find ("hips").transform.Find ("spine").transform.position;
			shine.SetActive (true);
		}

		// Force is added every frame from here until destruction. With the defaults (2, 3, 5) the
		// body glows for one second before lifting, then rises for two. If levitateTime is not
		// below dieTime, it never lifts.
		if (Timer >= levitateTime) {
			//Apply upward force to lift the body into the air.
			transform.Find ("MainMesh").transform.Find ("python").transform.Find ("hips").transform.Find ("spine").rigidbody.AddForceAtPosition(Vector3.up * size, transform.position);
		
			//Set dead corpse ragdoll to the ragdoll layer so it can no longer interact with zombies or the player.
			//This fixes the "once they're dead, you can push them around" syndrome for both zombies and the player.
			if(setter == true){
				Collider[] cols = transform.Find("MainMesh").transform.GetComponentsInChildren<Collider>();
				foreach (Collider col in cols) {
					col.gameObject.layer = 10;
					setter = false;
				}
			}
		}

		if (Timer >= dieTime) {
			Destroy (gameObject);
		}
	}
}
