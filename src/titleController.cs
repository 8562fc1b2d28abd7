/*
 * Slides four title lines along x in turn, and each line starts only once the previous line's x
 * reaches endPoint. After the fourth line arrives, it hides the title, sets start and scrolls
 * screen1 until its z falls below -10, then loads scene 1.
 */
using UnityEngine;

public class titleController : MonoBehaviour {

	public GameObject title;

	public GameObject titleline1;

	public GameObject titleline2;

	public GameObject titleline3;

	public GameObject titleline4;

	public GameObject screen1;

	public bool start;

	public float speed = 0.01f;

	public float speed2 = 0.1f;

	public float endPoint = 1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		titleline1.transform.Translate (speed,0,0);
		
		if (titleline1.transform.position.x >= endPoint) {
			titleline2.transform.Translate (speed,0,0);
		}
		if (titleline2.transform.position.x >= endPoint) {
			titleline3.transform.Translate (speed,0,0);
		}
		if (titleline3.transform.position.x >= endPoint) {
			titleline4.transform.Translate (speed,0,0);
		}

		if (titleline4.transform.position.x >= endPoint) {
			title.SetActive(false);
			// The screenshot movers poll this flag to begin scrolling.
			start = true;

			screen1.transform.Translate(3*speed2,0,0);

			if(screen1.transform.position.z < -10f){

				Application.LoadLevel (1); 

			}
		}

	}
}
