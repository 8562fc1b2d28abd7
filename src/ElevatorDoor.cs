/*
 * Slides both pairs of elevator doors apart once a player enters the trigger. The doors move a
 * fixed step every frame, not scaled by frame time, for maxDistance frames: with the defaults, 80
 * frames × 0.05 moves each outer door 4 units. Because distance stays at maxDistance afterwards,
 * the doors open only once, though the sound replays on every entry.
 */
using UnityEngine;

public class ElevatorDoor : MonoBehaviour {
	public GameObject elevatorDoorLeft;
	public GameObject elevatorDoorRight;
	public GameObject elevatorInternalDoorLeft;
	public GameObject elevatorInternalDoorRight;
	/// <summary>
	/// Set by the trigger and cleared in Update when the frame count reaches maxDistance.
	/// </summary>
	bool openDoor = false;
	/// <summary>
	/// Counts frames of opening, not world units.
	/// </summary>
	float distance = 0;
	public float openSpeed = 0.05f;
	public float openInternalSpeed = 0.03f;
	public float maxDistance = 80;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (openDoor)
		{
			// Translate uses the door's local axes, so the left and right doors move in opposite
			// local directions.
			elevatorDoorLeft.transform.Translate(Vector2.right * openSpeed);
			elevatorDoorRight.transform.Translate(Vector2.right * -openSpeed);
			 
			elevatorInternalDoorLeft.transform.Translate(Vector2.right * openInternalSpeed);
			elevatorInternalDoorRight.transform.Translate(Vector2.right * -openInternalSpeed);
			distance++;
			if (distance >= maxDistance)
			{
				openDoor = false;
			}
		} 
	}
	
	void OnTriggerEnter(Collider otherObj) {
		if(otherObj.gameObject.tag == "Player")
		{
			AudioSource.PlayClipAtPoint(elevatorInternalDoorRight.audio.clip, elevatorInternalDoorRight.transform.position);
			// After a full opening distance equals maxDistance, so later entries never restart the
			// doors.
			if (!openDoor && distance < maxDistance)
			{
				openDoor = true;
				distance = 0;
			}
		}
	}
}
