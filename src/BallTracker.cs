/*
 * Follows the object named Bowling sideways while it is above height 15 and shows its height past
 * 15; otherwise it is sent far aside.
 */
using UnityEngine;

public class BallTracker : MonoBehaviour 
{
	GameObject goBowling;

	public TextMesh text;

	// Use this for initialization
	void Start () {
		goBowling = GameObject.Find ("Bowling");
	}
	
	// Update is called once per frame
	void Update () {

		if(goBowling.transform.position.y > 15)
		{
			transform.localPosition = new Vector3(goBowling.transform.position.x, transform.localPosition.y, -1);
		
			// E.g. y = 17.6 gives 2.6, rounded to 3.
			text.text = Mathf.Round(goBowling.transform.position.y - 15).ToString();
		}
		else
		{
			transform.position = new Vector3(-5000, transform.localPosition.y, 0);
		}
	}
}
