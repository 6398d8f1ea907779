using UnityEngine;

public class CheatingBall : MonoBehaviour {

	MainMenu mMenu;

	public int step;

	// Use this for initialization
	void Start () {
		// "Main Camera" must carry a MainMenu component.
		mMenu = GameObject.Find("Main Camera").GetComponent<MainMenu>();
	}

	/// <summary>
	/// OnMouseOver only fires if this object has a collider.
	/// </summary>
	void OnMouseOver()
	{

		if (Input.GetMouseButtonDown(0)) {
						mMenu.cheat (step);
				}
				
	}

	// Update is called once per frame
	void Update () {
	
	}
}
