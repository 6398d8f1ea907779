using UnityEngine;

//places the bowling in the right starting position, and starts a loop to regularly throw it with a random distance
//this just rounds to 0 or 4000 because i dont have the patience to mess with floats funging up their stuff here
public class IntroBowling : MonoBehaviour {

    Vector3 startingPosition;
	// Use this for initialization
	
	void startFire()
    {
        transform.position = startingPosition;
        GetComponent<Rigidbody>().useGravity = true;
        // Velocity is cleared before the push so every throw starts from rest.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The integer Random.Range excludes 2, so the force along x is either 14000 or 18000.
        GetComponent<Rigidbody>().AddForce(new Vector3(14000 + Random.Range(0, 2)*4000, 0, 0));
        // Re-arms itself, so after the first throw at 6 seconds it repeats every 15 seconds.
        Invoke("startFire", 15);
    }

    void Start () {
        startingPosition = transform.position;
        Invoke("startFire", 6);
	}
    
	
	// Update is called once per frame
	void Update () {
	
	}
}
