/*
 * Occasionally plays a collision sound at a random pitch, and once the ball falls below y -15 it
 * adds one to the win slider, leaves the game manager's ball list and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
    public Slider slWinBar;
    public AudioClip collisionSound;
    public GameManager mGameManager;
    AudioSource source; 
    void OnCollisionEnter(Collision col)
    {
        // The integer overload yields 0 to 99, so only 0 passes: about one collision in a hundred
        // plays the sound.
        if (Random.Range(0, 100) < 0.001f)
        {
            source.clip = collisionSound;
            source.volume = 1f;
            source.pitch = Random.Range(0.75f, 1.5f);
            source.Play();
        }
    }
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.y < -15)
        {
            slWinBar.value++;
            mGameManager.lBalls.Remove(gameObject);
            Destroy(this.gameObject);
        }

    }
}
