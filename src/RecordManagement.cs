using UnityEngine;

/// <summary>
/// Both callbacks are empty; this component does nothing.
/// </summary>
public class RecordManagement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
