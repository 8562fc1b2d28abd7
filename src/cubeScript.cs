using UnityEngine;

/// <summary>
/// Holds only a health value starting at 5; this class never changes it.
/// </summary>
public class cubeScript : MonoBehaviour {

	//the health of the cube
	public int health = 5;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
