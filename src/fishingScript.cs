using UnityEngine;

/// <summary>
/// The fishing player's rod, on the object named Player: it casts the bobber, throws bait and reels
/// the line back in.
/// </summary>
public class fishingScript : MonoBehaviour {

	//the bobber and the hook, each with bobberScript
	public GameObject newBobber;
	public GameObject newHook;

	public GameObject baitPreFab;

	//the rod tip, where the line starts
	public Transform lineStart;

	//where a landed fish is put
	public Transform fishDropZone;

	public GameObject pole;

	public bool canFish = true;
	public bool fishOnHook;

	public float castSpeed = 10f;
	public float baitSpeed = 5f;

	bool lineOut;
	Color bobberColor;

	// Use this for initialization
	void Start () {
		// fishSwim tints the bobber, so its own colour is kept for the reel in.
		bobberColor = newBobber.renderer.material.color;
	}

	/// <summary>
	/// Called every frame the cast pad is held; only a line that is in gets cast.
	/// </summary>
	public void castLine(){
		if(lineOut){
			return;
		}
		lineOut = true;
		newBobber.transform.position = lineStart.position;
		newBobber.GetComponent<Rigidbody>().isKinematic = false;
		newBobber.rigidbody.velocity = (lineStart.forward + lineStart.up) * castSpeed;
		// The hook follows once the bobber lies on the water.
		newHook.GetComponent<bobberScript>().hookMover = true;
	}

	public void throwBait(){
		GameObject bait = Instantiate(baitPreFab, lineStart.position, lineStart.rotation) as GameObject;
		bait.rigidbody.velocity = lineStart.forward * baitSpeed;
	}

	/// <summary>
	/// Reels bobber and hook back to the rod tip. A fish on the hook comes up with it, and fishSwim
	/// lands it.
	/// </summary>
	public void CarryOutActions(){
		newBobber.GetComponent<Rigidbody>().isKinematic = true;
		newBobber.rigidbody.velocity = Vector3.zero;
		newBobber.transform.position = lineStart.position;
		newBobber.renderer.material.color = bobberColor;

		newHook.GetComponent<Rigidbody>().isKinematic = true;
		newHook.rigidbody.velocity = Vector3.zero;
		newHook.transform.position = lineStart.position;

		lineOut = false;
	}
}
