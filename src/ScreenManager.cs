/*
 * One ScreenManager, reached through the static instance, tests whether a collider's box has left
 * the main camera's view.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour 
{
    public static ScreenManager instance = null;

    void Awake ()
    {
        if (instance == null) 
        {
            instance = this;
        } 
        else 
        {
            Destroy (gameObject);
        }

        DontDestroyOnLoad (gameObject);
    }

    /// <summary>
    /// True when the collider lies wholly outside the main camera's view.
    /// </summary>
    public bool isOutOfScreen (Collider2D collider)
    {
        // These are the screen corners in world units: with the example's camera at the origin, x
        // runs from -8.9 to 8.9 and y from -5 to 5.
        Vector3 min = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0));
        Vector3 max = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
        Bounds bounds = collider.bounds;
        return bounds.max.x < min.x || bounds.min.x > max.x || bounds.max.y < min.y || bounds.min.y > max.y;
    }
}
