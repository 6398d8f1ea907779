using UnityEngine;

public class ObstacleRotator : MonoBehaviour
{
    float angle;
    public float torqueRotationSpeed = 0.5f;
    // Use this for initialization
    void Start()
    {
        // The int overload gives a whole starting angle from 0 to 359.
        angle = Random.Range(0, 360);
    }

    // Update is called once per frame
    void Update()
    {
        // Per frame, not per second.
        angle += torqueRotationSpeed * Time.timeScale;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
    }
}
