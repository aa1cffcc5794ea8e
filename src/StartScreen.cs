/*
 * Shows the start screen with the last score and the high score, and pauses the game. The first
 * Fire1 press while no ad plays resumes the game and hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour 
{
    private Text scoreText;

    void Start () 
    {
        GameManager.instance.Pause ();
        transform.position = new Vector3 (0,0,0);
        scoreText = GetComponentInChildren<Text> ();
        // The score is read before ClearScore so the last round still shows.
        scoreText.text = ScoreManager.instance.FormatedScore();
        ScoreManager.instance.ClearScore ();
    }

    void Update () 
    {
        if(!AdManager.instance.IsShowing() && Input.GetButtonDown ("Fire1"))
        {
            GameManager.instance.Resume ();
            gameObject.SetActive (false);
        }
    }
}
