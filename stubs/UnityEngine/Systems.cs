// Stand-in for the Unity engine, not the engine: sounds go to the console, PlayerPrefs to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Random
{
    static System.Random random = new ();

    /// <summary>
    /// The maximum is never returned here, while Unity's float Range includes it.
    /// </summary>
    public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
}

public static class Time
{
    public const float deltaTime = 0.02f;
    public static float time;
}

public static class Input
{
    public static Vector3 mousePosition;
    internal static bool down;

    public static bool GetButtonDown (string buttonName) => down && buttonName == "Fire1";
}

public static class Screen
{
    public const int width = 800, height = 450;
}

// Orthographic, size 5: the screen is 10 world units high.
public class Camera : Component
{
    /// <summary>
    /// With no MainCamera tag this throws a NullReferenceException, unlike Unity, which gives null.
    /// </summary>
    public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();

    public Vector3 ScreenToWorldPoint (Vector3 point)
    {
        float unit = 10f / Screen.height;
        return new Vector3 (transform.position.x + (point.x - Screen.width / 2f) * unit, transform.position.y + (point.y - Screen.height / 2f) * unit, 0);
    }
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
}

public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";

    public static int GetInt (string key, int defaultValue) => Read ().TryGetValue (key, out string value) ? int.Parse (value) : defaultValue;

    public static void SetInt (string key, int value)
    {
        Dictionary<string, string> prefs = Read ();
        prefs[key] = value.ToString ();
        File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
    }

    static Dictionary<string, string> Read ()
    {
        return File.Exists (path) ? File.ReadAllLines (path).Select (line => line.Split ('=')).ToDictionary (p => p[0], p => p[1]) : new ();
    }
}
