/*
 * Moves an object in local space toward a point offset by xMove and yMove, stepping each axis by
 * speed scaled by Time.timeScale; with repeat on, it goes back and forth between the start and end
 * points.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float xMove;
    public float yMove;
    Vector3 startingPosition;
    Vector3 endingPosition;
    float xSpeed;
    float ySpeed;
    bool returning;
    public bool repeat = true;
    public float speed = 0.5f;
    // Use this for initialization
    void Start()
    {
        startingPosition = transform.localPosition;
        // Z is kept, so only x and y ever change.
        endingPosition = new Vector3(transform.localPosition.x + xMove, transform.localPosition.y + yMove, transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        var position = transform.localPosition;
        Vector3 dest;

        if (repeat && returning)
        {
            dest = startingPosition;
        }
        else
        {
            dest = endingPosition;
        }
        if (dest.x > transform.localPosition.x)
        {
            position.x += speed * Time.timeScale;
        }
        if (dest.x < transform.localPosition.x)
        {
            position.x -= speed * Time.timeScale;
        }
        if (dest.y > transform.localPosition.y)
        {
            position.y += speed * Time.timeScale;
        }
        if (dest.y < transform.localPosition.y)
        {
            position.y -= speed * Time.timeScale;
        }

        transform.localPosition = position;

        var distance = Mathf.Abs(dest.x - position.x) + Mathf.Abs(dest.y - position.y) + Mathf.Abs(dest.z - position.z);
        // Direction flips once the summed per-axis gap is under one step; with speed 0.5, a gap of
        // 0.3 flips returning. Without repeat, dest stays the end point, so the flip has no
        // effect.
        if (distance < speed)
        {
            returning = !returning;
        }
    }
}
