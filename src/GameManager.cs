/*
 * Holds the play state, starting Paused, in one GameManager reached through the static instance.
 * Awake keeps the first instance and destroys the object of any later one. GameOver saves the high
 * score, asks for an ad and reloads scene 0, leaving state as it was.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{
    public static GameManager instance = null;
    public States state = States.Paused;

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

    public bool IsRunning ()
    {
        return state == States.Running;
    }

    public bool IsDied ()
    {
        return state == States.Died;
    }

    public void Pause ()
    {
        state = States.Paused;
    }

    public void Resume ()
    {
        state = States.Running;
    }

    public void GameOver ()
    {
        ScoreManager.instance.SaveHighScore ();
        AdManager.instance.ShowAd ();
        SceneManager.LoadScene (0);
    }
}
