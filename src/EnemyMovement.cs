/*
 * Moves one enemy that starts at a random point with x from 10 to 20 and y from -2.6 to 5, and is
 * pushed left with a random force from 0.5 to 6. Each time it leaves the Spawn trigger it is sent
 * back to a new random start and scores a point. If DestroyEnemy has flagged it, it is removed
 * instead.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour 
{
    public float speed;
    private Rigidbody2D rigidBody;
    private Collider2D collider;

    public static float minX = 10f;
    public static float maxX = 20f;
    public static float maxY = 5f;
    public static float minY = -2.6f;
    public static float minVel = .5f;
    public static float maxVel = 6f;
    public static float minWait = .5f;
    public static float maxWait = 1.5f;
    private bool canBeDestroyed = false;

    void Start () 
    {
        rigidBody = GetComponent<Rigidbody2D> ();
        collider = GetComponent<Collider2D> ();
        RestartPosition ();
    }

    void FixedUpdate () 
    {
        if (!GameManager.instance.IsRunning ())
            return;
        // Force is added every running step, so speed keeps building until RestartPosition zeroes
        // it.
        rigidBody.AddForce (Vector2.left * speed);
    }

    public void DestroyEnemy()
    {
        // The enemy then falls under gravity, and its next exit from the Spawn trigger removes it.
        canBeDestroyed = true;
        rigidBody.velocity = Vector2.zero;
        rigidBody.gravityScale = 1;
    }

    public void RestartPosition ()
    {
        rigidBody.velocity = Vector2.zero;
        Vector2 pos = new Vector2 (Random.Range (minX, maxX), Random.Range (minY, maxY));
        this.transform.position = pos;
        speed = Random.Range (minVel, maxVel);
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (other.name == Constants.SpawnName)
        {
            if (canBeDestroyed == true)
            {
                Destroy (gameObject);
            }
            else if (GameManager.instance.IsRunning ()) 
            {
                RestartPosition ();
                ScoreManager.instance.AddPoint ();
            }
        }
    }
}
