// The start, the engine host's part: builds the scene as the editor sets it up, loads it, then runs
// the lines "tap X Y" (screen pixels, origin bottom left) and "wait SECONDS", showing the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Constants;

public static class Program
{
    public static void Main ()
    {
        // Invariant culture lets float.TryParse take a dot as the decimal mark and makes Show
        // print a dot, whatever the locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load ();
        Show ();
        string line;
        while ((line = Console.ReadLine ()) != null)
        {
            string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            // A word that is not a number becomes NaN, which Contains matches, so the whole line
            // is refused.
            float[] numbers = words.Skip (1).Select (word => float.TryParse (word, out float n) ? n : float.NaN).ToArray ();
            // "tap 400 225" gives "tap2", "wait 2" gives "wait1", and an empty line gives "0",
            // since FirstOrDefault is null.
            string command = numbers.Contains (float.NaN) ? "" : words.FirstOrDefault () + numbers.Length;
            if (command == "tap2")
                PlayerLoop.Tap (numbers[0], numbers[1]);
            else if (command == "wait1")
                PlayerLoop.Run (numbers[0]);
            else
                Console.WriteLine ("Type tap X Y or wait SECONDS.");
            Show ();
        }
        PlayerLoop.Quit ();
    }

    public static void Load ()
    {
        // LoadScene only queues scene 0. The Frame below builds it, wakes the new objects and runs
        // their first updates, so GameManager.instance exists before Show reads it.
        SceneManager.scenes[0] = Build;
        SceneManager.LoadScene (0);
        PlayerLoop.Frame ();
    }

    static void Build ()
    {
        // Camera.main finds the camera by this tag, and ScreenManager uses it.
        new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
        var managers = new GameObject ("Managers");
        managers.AddComponent<GameManager> ();
        managers.AddComponent<ScreenManager> ();
        managers.AddComponent<AdManager> ();
        managers.AddComponent<ScoreManager> ();
        managers.AddComponent<SoundManager> ().efxSource = managers.AddComponent<AudioSource> ();
        // The tests read the score from this Text through
        // ScoreManager.instance.GetComponentInChildren.
        managers.AddComponent<Text> ();

        var craft = Body ("Player", PlayerTag).AddComponent<PlayerMovement> ();
        craft.moveSound = new AudioClip { name = "move" };
        craft.explodeSound = new AudioClip { name = "explode" };
        // Prefabs: inactive, off screen.
        GameObject enemy = Body ("Enemy", EnemyTag), bonus = Body ("Bonus", BonusTag);
        enemy.AddComponent<EnemyMovement> ();
        bonus.AddComponent<BonusMovement> ().clip = new AudioClip { name = "bonus" };
        // As a trigger, the bonus sends OnTriggerEnter2D instead of a collision.
        bonus.GetComponent<Collider2D> ().isTrigger = true;
        foreach (GameObject prefab in new[] { enemy, bonus })
        {
            // Inactive templates are left out of lookups, physics and updates; only their
            // Instantiate copies take part.
            prefab.transform.position = new Vector3 (15, 0, 0);
            prefab.SetActive (false);
        }

        // The Spawn trigger lies around the play field: x -11 to 22, y -7 to 9.
        var area = new GameObject (SpawnName);
        // Centre 5.5 ± 16.5 gives x -11 to 22, and 1 ± 8 gives y -7 to 9.
        area.transform.position = new Vector3 (5.5f, 1, 0);
        var box = area.AddComponent<BoxCollider2D> ();
        box.isTrigger = true;
        box.size = new Vector2 (33, 16);
        var spawn = area.AddComponent<Spawn> ();
        spawn.enemyPrefab = enemy;
        spawn.bonusPrefab = bonus;

        var startScreen = new GameObject ("StartScreen");
        startScreen.AddComponent<StartScreen> ();
        startScreen.AddComponent<Text> ();
    }

    static GameObject Body (string name, string tag)
    {
        var body = new GameObject (name) { tag = tag };
        // With no gravity, a body moves only as its scripts drive it.
        body.AddComponent<Rigidbody2D> ().gravityScale = 0;
        body.AddComponent<BoxCollider2D> ();
        return body;
    }

    static void Show ()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ())
            Console.WriteLine ("text: " + text.text.Trim ().Replace ("\n", " / "));
        Console.WriteLine ($"{GameManager.instance.state}, craft{Where (PlayerTag)}, enemies{Where (EnemyTag)}, bonus{Where (BonusTag)}");
    }

    static string Where (string tag)
    {
        string places = string.Concat (GameObject.FindGameObjectsWithTag (tag).Select (o => $" ({o.transform.position.x:0.0}, {o.transform.position.y:0.0})"));
        // A tag with no active object prints as " none".
        return places == "" ? " none" : places;
    }
}
