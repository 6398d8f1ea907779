using UnityEngine;

[ExecuteInEditMode]
public class ScaleParticles : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Works in the editor too; unit scale gives √3 × 3 ≈ 5.2.
		GetComponent<ParticleSystem> ().startSize = transform.lossyScale.magnitude * 3;
	
	}
}
