using UnityEngine;

/// <summary>
/// An exploding barrel. The guns take bulletStrength off health; at 0 or below it bursts.
/// </summary>
public class explosion : MonoBehaviour {

	public int health = 10;

	//the burst left where the barrel stood
	public GameObject explosionPreFab;

	// Update is called once per frame
	void Update () {
		if(health <= 0){
			Instantiate(explosionPreFab, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
