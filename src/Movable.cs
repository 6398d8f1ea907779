using UnityEngine;

//releases all position and rotation constraints once the player hits this object
public class Movable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            // When hit by an object tagged Player, the body is freed on every axis and stays free.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
