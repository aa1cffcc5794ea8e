// Stand-in for the Unity engine, not the engine: vectors and plain 2D physics of boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public static readonly Vector2 zero = new Vector2 (0, 0), left = new Vector2 (-1, 0);

    public Vector2 (float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 Lerp (Vector2 a, Vector2 b, float t) => a * (1 - t) + b * t;

    public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);

    public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

    /// <summary>
    /// The comparison here is exact, unlike Unity, whose == treats vectors within a tiny distance
    /// as equal.
    /// </summary>
    public static bool operator == (Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

    public static bool operator != (Vector2 a, Vector2 b) => !(a == b);

    public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

    public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public struct Bounds
{
    public Vector3 min, max;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    Vector2 force;

    public Vector2 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public void AddForce (Vector2 force) => this.force = this.force + force;

    /// <summary>
    /// The move is immediate here, while Unity applies MovePosition during the next physics step.
    /// </summary>
    public void MovePosition (Vector2 position) => this.position = position;

    internal void Step ()
    {
        velocity = velocity + (force + new Vector2 (0, -9.81f * gravityScale)) * Time.deltaTime;
        force = Vector2.zero;
        position = position + velocity * Time.deltaTime;
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new Vector2 (1, 1);

    public Bounds bounds => new Bounds { min = (Vector2) transform.position + size * -0.5f, max = (Vector2) transform.position + size * 0.5f };
}

public class BoxCollider2D : Collider2D
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    static HashSet<(Collider2D, Collider2D)> contacts = new (), ignored = new ();

    public static void IgnoreCollision (Collider2D a, Collider2D b)
    {
        ignored.Add ((a, b));
        ignored.Add ((b, a));
    }

    // Moves the bodies, then sends the overlaps that began or ended; no collision response.
    internal static void Simulate ()
    {
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ())
            body.Step ();
        Collider2D[] colliders = Object.FindObjectsOfType<Collider2D> ();
        HashSet<(Collider2D, Collider2D)> touching = new ();
        foreach (Collider2D a in colliders)
            foreach (Collider2D b in colliders)
                if (a != b && !ignored.Contains ((a, b)) && Overlap (a.bounds, b.bounds))
                    touching.Add ((a, b));
        foreach (var (a, b) in touching.Except (contacts))
        {
            if (a.isTrigger || b.isTrigger)
                a.gameObject.Send ("OnTriggerEnter2D", b);
            else
                a.gameObject.Send ("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
        }
        foreach (var (a, b) in contacts.Except (touching))
            if ((a.isTrigger || b.isTrigger) && colliders.Contains (a) && colliders.Contains (b))
                a.gameObject.Send ("OnTriggerExit2D", b);
        contacts = touching;
    }

    static bool Overlap (Bounds a, Bounds b) => a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
}
