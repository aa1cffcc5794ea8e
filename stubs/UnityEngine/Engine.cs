// Stand-in for the Unity engine, not the engine: objects, components, messages, the player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy (GameObject obj) => PlayerLoop.destroying.Add (obj);

    // A prefab template is kept inactive, out of the scene; its copy is active.
    public static GameObject Instantiate (GameObject original)
    {
        // The copy keeps the original's name and is always active, unlike Unity, which appends
        // "(Clone)" to the name and gives an inactive original an inactive copy.
        var copy = new GameObject (original.name) { tag = original.tag };
        copy.transform.position = original.transform.position;
        foreach (Component component in original.components.Skip (1))
        {
            var clone = (Component) component.MemberwiseClone ();
            clone.gameObject = copy;
            copy.components.Add (clone);
        }
        copy.Send ("Awake");
        return copy;
    }

    public static void DontDestroyOnLoad (GameObject target) => target.keep = true;

    public static T[] FindObjectsOfType<T> () => PlayerLoop.Live ().SelectMany (o => o.components.OfType<T> ()).ToArray ();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new ();
    internal bool active = true, keep;

    public GameObject (string name)
    {
        this.name = name;
        transform = AddComponent<Transform> ();
        PlayerLoop.objects.Add (this);
    }

    public T AddComponent<T> () where T : Component, new ()
    {
        var component = new T { gameObject = this };
        components.Add (component);
        return component;
    }

    public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

    public bool CompareTag (string tag) => this.tag == tag;

    /// <summary>
    /// Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on first
    /// activation.
    /// </summary>
    public void SetActive (bool value) => active = value;

    public static GameObject Find (string name) => PlayerLoop.Live ().FirstOrDefault (o => o.name == name);

    public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

    /// <summary>
    /// Unity throws for a tag never defined in its tag manager; here such a tag simply finds
    /// nothing.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag (string tag) => PlayerLoop.Live ().Where (o => o.tag == tag).ToArray ();

    internal void Send (string message, object argument = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
            behaviour.Send (message, argument);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public new string name => gameObject.name;

    public T GetComponent<T> () => gameObject.GetComponent<T> ();

    // The start builds no child objects: the object's own component is found first, as in the engine.
    public T GetComponentInChildren<T> () => GetComponent<T> ();

    public bool CompareTag (string tag) => gameObject.CompareTag (tag);
}

public class Transform : Component
{
    public Vector3 position;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine (IEnumerator routine) => PlayerLoop.Resume (this, routine);

    internal void Send (string message, object argument = null)
    {
        GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds (float seconds) => this.seconds = seconds;
}

// Driven by the host (the start, the tests); a frame is one fixed step.
public static class PlayerLoop
{
    internal static List<GameObject> objects = new (), destroying = new ();
    static List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new ();

    public static void Frame ()
    {
        if (SceneManager.queued >= 0)
            Load ();
        Call ("FixedUpdate");
        Physics2D.Simulate ();
        Call ("Update");
        foreach (var c in coroutines.Where (c => Time.time >= c.wake).ToArray ())
        {
            coroutines.Remove (c);
            // A coroutine here stops only when its owner is destroyed, unlike Unity, where
            // deactivating the owner's object also stops it.
            if (objects.Contains (c.owner.gameObject))
                Resume (c.owner, c.routine);
        }
        destroying.ForEach (DestroyNow);
        destroying.Clear ();
        Input.down = false;
        Time.time += Time.deltaTime;
    }

    public static void Run (float seconds)
    {
        for (int i = 0; i < System.Math.Round (seconds / Time.deltaTime); i++)
            Frame ();
    }

    public static void Tap (float x, float y)
    {
        Input.mousePosition = new Vector3 (x, y, 0);
        Input.down = true;
        Frame ();
    }

    public static void Quit ()
    {
        objects.ToList ().ForEach (DestroyNow);
        Advertisement.until = 0;
    }

    internal static IEnumerable<GameObject> Live () => objects.Where (o => o.active);

    internal static void Resume (MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext ())
            coroutines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    static void Load ()
    {
        objects.Where (o => !o.keep).ToList ().ForEach (DestroyNow);
        int index = SceneManager.queued, kept = objects.Count;
        SceneManager.queued = -1;
        SceneManager.scenes[index] ();
        foreach (GameObject o in objects.Skip (kept).Where (o => o.active).ToArray ())
            o.Send ("Awake");
    }

    static void DestroyNow (GameObject o)
    {
        if (objects.Remove (o))
            o.Send ("OnDestroy");
    }

    static void Call (string message)
    {
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour> ())
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Send ("Start");
            }
            behaviour.Send (message);
        }
    }
}
