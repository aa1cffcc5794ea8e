/*
 * Keeps one score keeper across scene loads that counts points, tracks the best score and shows
 * the score in its child Text. The high score is read from PlayerPrefs, defaulting to 1, and
 * written back when the object is destroyed. level rises with score but is a separate counter that
 * Spawn reads and resets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour 
{
    public static ScoreManager instance = null;
    public int score = 0;
    public int highScore;
    public int level = 0;
    private Text scoreTextUi;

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
        highScore = PlayerPrefs.GetInt (Constants.highScorePrefs, 1);
        scoreTextUi = GetComponentInChildren<Text> ();
    }

    void Start ()
    {
        scoreTextUi.text = score.ToString ();      
    }

    void OnDestroy ()
    {
        SaveHighScore ();
    }

    public void SaveHighScore ()
    {
        PlayerPrefs.SetInt (Constants.highScorePrefs, highScore);
    }

    public void AddPoint ()
    {
        score++;
        level++;
        if (score > highScore)
            highScore = score;
        scoreTextUi.text = score.ToString ();
    }

    public void ClearScore ()
    {
        score = 0;
        level = 0;
        scoreTextUi.text = score.ToString ();
    }

    public string FormatedScore ()
    {
        // For score 3 and high score 7 this gives two lines: "Score: 3" after the padding, then
        // "HighScore: 7".
        return "       Score: " + score.ToString () + "\nHighScore: " + highScore.ToString ();
    }
}
