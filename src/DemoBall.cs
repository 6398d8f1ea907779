/*
 * Starts shrinking the ball 13 seconds after start and destroys it at 15.
 */
using UnityEngine;

public class DemoBall : MonoBehaviour
{
	private bool diminish;
	Vector3 mScale = new Vector3 (5, 5, 5);

	void Start ()
	{
		Invoke ("startDiminishing", 13);
		Invoke ("destroySelf", 15);
	}

	void destroySelf ()
	{
		Destroy (gameObject);
	}

	void startDiminishing ()
	{
		diminish = true;
	}

	void FixedUpdate ()
	{
		if (diminish && mScale != Vector3.zero) {
			// Each fixed step takes 0.1 off every axis, starting from 5.
			mScale = new Vector3 (mScale.x - 0.1f, mScale.y - 0.1f, mScale.z - 0.1f);
			transform.localScale = mScale;
		}
	}
}
