using UnityEngine;

//warps this object back to the other end of the level if it rolls off
public class Mirrored : MonoBehaviour {

    public float leftEdge = -24, rightEdge = 24;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Only x below leftEdge is checked; the object reappears at rightEdge with y and z kept.
        if (transform.position.x < leftEdge)
        {
            transform.position = new Vector3(rightEdge, transform.position.y, transform.position.z);
        }
	}
}
