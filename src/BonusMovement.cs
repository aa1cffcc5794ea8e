/*
 * Drives a bonus pickup that appears at x 15 at a random height between -2 and 4, drifts left and
 * bounces up and down between those heights. While it exists it sets the spawner's bonusInGame
 * flag, so the spawner creates no second bonus, and it clears that flag when it removes itself.
 * When the player touches it, it plays its clip and has the spawner clear all enemies.
 */
using UnityEngine;

public class BonusMovement : MonoBehaviour 
{
    public AudioClip clip;
    private Rigidbody2D rigidBody;
    private Collider2D collider;
    private float speed = 0.05f;
    private Spawn spawn;
    private float maxY = 4;
    private float minY = -2;
    private Vector2 pos = Vector2.zero;
    private int direction = 1;
    private bool canBeDestroyed;

    void Start () 
    {
        rigidBody = GetComponent<Rigidbody2D> ();
        collider = GetComponent<Collider2D> ();
        transform.position = new Vector2 (15, Random.Range (minY, maxY));
        spawn = GameObject.Find (Constants.SpawnName).GetComponent<Spawn> ();
        spawn.bonusInGame = true;
    }

    void FixedUpdate () 
    {
        pos = rigidBody.position;
        // Direction flips only at a bound, so the height swings between -2 and 4 and back.
        if (pos.y >= maxY)
        {
            direction = -1;
        } 
        else if (pos.y <= minY) 
        {
            direction = 1;
        }
        // The horizontal step is a fixed 0.05 units per physics step and is not scaled by time.
        pos.x -= speed;
        // Inside FixedUpdate this moves 1 unit per second of game time, up or down.
        pos.y += Time.deltaTime * direction;
        rigidBody.MovePosition (pos);
        // The bonus spawns off screen, so it must first enter the screen and then leave before it
        // is destroyed; the flag marks that it has been seen on screen.
        if (!ScreenManager.instance.isOutOfScreen (collider)) 
        {
            canBeDestroyed = true;
        } 
        else if (canBeDestroyed) 
        {
            DestroyBonus ();
        } 
        else 
        {
            canBeDestroyed = false;
        }
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        // Touches after the player has died are ignored.
        if (!GameManager.instance.IsDied () && other.CompareTag (Constants.PlayerTag)) 
        {
            SoundManager.instance.PlayEfx (clip);
            DestroyBonus ();
            spawn.DestroyAllEnemies ();
        }
    }

    void DestroyBonus ()
    {
        spawn.bonusInGame = false;
        Destroy (gameObject);
    }
}
