/*
 * xUnit tests that play the game through the stub engine, driving time and taps with PlayerLoop's
 * Frame, Run and Tap at 0.02 s a frame. Before each test, the constructor quits the last run,
 * deletes the prefs file and reloads. It clears the managers' static instances first, so that
 * GameManager's Awake does not see a stale one and destroy the new Managers object. Console output
 * goes to a StringWriter for the sound and ad checks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Constants;
using static UnityEngine.PlayerLoop;

public class GameTests
{
    StringWriter output = new ();

    public GameTests ()
    {
        Quit ();
        File.Delete (PlayerPrefs.path);
        Load ();
    }

    void Load ()
    {
        GameManager.instance = null;
        ScoreManager.instance = null;
        SoundManager.instance = null;
        AdManager.instance = null;
        ScreenManager.instance = null;
        // Output is redirected before loading so that the first frame's output is caught.
        Console.SetOut (output);
        Program.Load ();
    }

    static string StartText () => GameObject.Find ("StartScreen").GetComponent<Text> ().text.Trim ();

    static GameObject[] Tagged (string tag) => GameObject.FindGameObjectsWithTag (tag);

    int Ads () => output.ToString ().Split ('\n').Count (line => line == "ad");

    [Fact]
    public void StartScreenShowsScoresAndATapStartsUnlessAnAdShows ()
    {
        Assert.Equal ("Score: 0\nHighScore: 1", StartText ());
        Assert.Equal (States.Paused, GameManager.instance.state);
        for (int i = 0; i < 3; i++)
            AdManager.instance.ShowAd ();
        // With the ad from these calls still showing, the tap leaves the game Paused; Run(6)
        // outlasts the stub's 5-second ad.
        Tap (400, 225);
        Assert.Equal (States.Paused, GameManager.instance.state);
        Run (6);
        Tap (400, 225);
        Assert.Equal (States.Running, GameManager.instance.state);
        Assert.Null (GameObject.Find ("StartScreen"));
    }

    [Fact]
    public void TapEasesTheCraftTowardThePoint ()
    {
        // At 10/450 world units per pixel, (600, 337.5) is world (4.4, 2.5); after 0.5 s the craft
        // is partway there.
        Tap (600, 337.5f);
        Run (0.5f);
        Vector3 craft = Tagged (PlayerTag)[0].transform.position;
        Assert.InRange (craft.x, 1, 4);
        Assert.Contains ("sound: move", output.ToString ());
    }

    [Fact]
    public void EnemiesComeWhileRunningAndScoreWhenTheyPass ()
    {
        Assert.Equal (6, Tagged (EnemyTag).Length);
        Transform enemy = Tagged (EnemyTag)[0].transform;
        float x = enemy.position.x;
        Assert.InRange (x, 10, 20);
        Run (1);
        Assert.Equal (x, enemy.position.x);
        Tap (400, 225);
        Run (1);
        Assert.True (enemy.position.x < x);
        // x -20 is past the Spawn area's left edge at -11.
        enemy.position = new Vector3 (-20, 0, 0);
        Frame ();
        Assert.InRange (enemy.position.x, 10, 20);
        Assert.Equal ("1", ScoreManager.instance.GetComponentInChildren<Text> ().text);
    }

    [Fact]
    public void CrashEndsTheGameWithItsScoresOnTheStartScreen ()
    {
        Tap (400, 225);
        ScoreManager.instance.AddPoint ();
        ScoreManager.instance.AddPoint ();
        Tagged (EnemyTag)[0].transform.position = new Vector3 (0, 0, 0);
        Frame ();
        Assert.Equal (States.Died, GameManager.instance.state);
        Assert.Contains ("sound: explode", output.ToString ());
        // Once the craft has died, taps no longer steer it: it keeps x 0 and falls below the
        // view's bottom at -5.
        Tap (600, 400);
        Run (1);
        Vector3 craft = Tagged (PlayerTag)[0].transform.position;
        Assert.Equal (0, craft.x);
        Assert.True (craft.y < -5);
        // About 3 s after the crash, the start screen is back with this game's scores.
        Run (2.1f);
        Assert.Equal ("Score: 2\nHighScore: 2", StartText ());
        Assert.Equal (0, ScoreManager.instance.score);
    }

    [Fact]
    public void HighScoreIsKeptAcrossARestart ()
    {
        for (int i = 0; i < 3; i++)
            ScoreManager.instance.AddPoint ();
        // Quit then Load, keeping the prefs file, acts as a restart.
        Quit ();
        Load ();
        Assert.Equal ("Score: 0\nHighScore: 3", StartText ());
    }

    [Fact]
    public void TenLevelsPerEnemyAboveTheCountAddOne ()
    {
        // Level 70 gives 7 enemies, against the 6 at the start.
        ScoreManager.instance.level = 70;
        Run (0.1f);
        Assert.Equal (7, Tagged (EnemyTag).Length);
    }

    [Fact]
    public void BonusKnocksAllTenEnemiesOutAndALargerWaveFollows ()
    {
        Tap (400, 225);
        ScoreManager.instance.level = 100;
        Run (0.1f);
        Assert.Equal (10, Tagged (EnemyTag).Length);
        // Each of the ten enemies the bonus knocks out scores a point.
        Tagged (BonusTag)[0].transform.position = new Vector3 (0, 0, 0);
        Frame ();
        Assert.Empty (Tagged (BonusTag));
        Assert.Contains ("sound: bonus", output.ToString ());
        Assert.Equal (10, ScoreManager.instance.score);
        Run (2.5f);
        Assert.Equal (8, Tagged (EnemyTag).Length);
    }

    [Fact]
    public void EveryThirdGameOverShowsAnAdOrTheNextOneWithAnAdReady ()
    {
        GameManager.instance.GameOver ();
        GameManager.instance.GameOver ();
        Assert.Equal (0, Ads ());
        // The third game over shows an ad. The sixth comes while that ad still shows, so it shows
        // none. After 6 s the seventh, with an ad ready, shows one.
        for (int i = 0; i < 4; i++)
            GameManager.instance.GameOver ();
        Assert.Equal (1, Ads ());
        Run (6);
        GameManager.instance.GameOver ();
        Assert.Equal (2, Ads ());
    }

    [Fact]
    public void EffectsOverlapOnTheEffectsSource ()
    {
        SoundManager.instance.PlayEfx (new AudioClip { name = "a" });
        SoundManager.instance.PlayEfx (new AudioClip { name = "b" });
        // The second effect does not cut off the first.
        Assert.Contains ("sound: a\nsound: b\n", output.ToString ());
    }

    [Fact]
    public void BonusCrossesTheScreenAndGoesOnceItLeaves ()
    {
        // With the craft at y -4, the bonus crosses uncollected.
        Tagged (PlayerTag)[0].transform.position = new Vector3 (0, -4, 0);
        ScoreManager.instance.level = 100;
        Run (0.1f);
        GameObject bonus = Tagged (BonusTag)[0];
        Run (5);
        Assert.Contains (bonus, Tagged (BonusTag));
        Run (6);
        Assert.DoesNotContain (bonus, Tagged (BonusTag));
    }
}
