using UnityEngine;

public class Important : MonoBehaviour {

	// Use this for initialization
    private GameManager mGameManager;

	void Start () 
    {
        // Needs a camera named "Main Camera" that has a GameManager; this ball registers itself in
        // that manager's list.
        mGameManager = GameObject.Find("Main Camera").GetComponent<GameManager>();
        mGameManager.lBalls.Add(gameObject);
	}
	// Update is called once per frame
	void Update () 
    {
        // Below y -10 the ball counts as fallen; it leaves the list before it is destroyed.
        if (transform.position.y < -10)
        {
            mGameManager.lBalls.Remove(gameObject);
    	    Destroy(gameObject);
        }
    }
}
