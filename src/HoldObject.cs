using UnityEngine;

public class HoldObject : MonoBehaviour {

	public GameObject weapon;
	public Transform weaponBone;

	// Use this for initialization
	void Start () {
		Transform clone;
		// Spawns a copy of weapon on the bone and parents it, so it follows the bone's animation.
		clone = (Instantiate(weapon, weaponBone.position, weaponBone.rotation) as GameObject).transform;
		clone.parent = weaponBone;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
