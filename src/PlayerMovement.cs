/*
 * Moves the player toward the world point of the last Fire1 press. Each physics step it covers a
 * share of the remaining distance, so it slows as it nears the target. Hitting an enemy while the
 * game is running marks the player dead, turns on strong gravity and calls GameOver 3 seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
    private Rigidbody2D rigidBody;
    public AudioClip moveSound;
    public AudioClip explodeSound;

    private Vector2 newPosition = Vector2.zero;
    private float velocity = 2;
    private bool move = false;

    void Start ()
    {
        rigidBody = GetComponent<Rigidbody2D> ();
        transform.position = Vector2.zero;
    }

    void Update ()
    {
        if (!GameManager.instance.IsDied () && Input.GetButtonDown ("Fire1")) 
        {
            SoundManager.instance.PlayEfx (moveSound);
            // The screen point becomes a world point, and its z is dropped when it is stored as a
            // Vector2.
            newPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            move = true;
        }
    }

    void FixedUpdate()
    {
        if (move && rigidBody.position != newPosition) 
        {
            // With velocity 2 and a 0.02 s step, each step covers 4% of the remaining gap.
            rigidBody.MovePosition (Vector2.Lerp (rigidBody.position, newPosition, velocity * Time.deltaTime));
        }
    }

    void OnCollisionEnter2D (Collision2D other) 
    {
        if (other.gameObject.CompareTag (Constants.EnemyTag) && GameManager.instance.IsRunning ()) 
        {
            // A zero lerp factor means later clicks no longer move the player.
            velocity = 0;
            rigidBody.gravityScale = 4;
            StartCoroutine (crash ());
            // Once the state leaves Running, the IsRunning check stops a second hit from starting
            // another crash.
            GameManager.instance.state = States.Died;
        }
    }

    private IEnumerator crash ()
    {
        SoundManager.instance.PlayEfx (explodeSound);
        yield return new WaitForSeconds (3);
        GameManager.instance.GameOver ();
    }
}
