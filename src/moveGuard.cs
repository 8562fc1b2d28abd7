using UnityEngine;

/// <summary>
/// A guard that walks forward; doorGuardCollide turns it round when it walks into a door.
/// </summary>
public class moveGuard : MonoBehaviour {

	public float speed = 1.0f;

	// Update is called once per frame
	void Update () {
		transform.Translate(0, 0, speed * Time.deltaTime);
	}

	public void changeDirection(){
		transform.Rotate(0, 180, 0);
	}
}
