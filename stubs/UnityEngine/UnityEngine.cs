// Stand-in for the Unity engine: what src/Assets calls, and the frames, messages, contacts, keys and level loads of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

    /// <summary>
    /// Destroys at once, and only GameObjects, since the cast fails for a component; Unity delays
    /// destruction until after the current Update loop and also destroys components.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        GameObject.all.Remove((GameObject)obj);
    }

    /// <summary>
    /// Takes only components here; Unity also accepts a GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((Component)target).gameObject.kept = true;
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool kept;
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);

    public static GameObject FindWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 eulerAngles;

    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// Writes to standard error here; Unity's print logs through Debug.Log.
    /// </summary>
    public static void print(object message) => Console.Error.WriteLine(message);

    public void Invoke(string methodName, float time) => Host.Later(time, () => Host.Send(new[] { this }, methodName, null));

    /// <summary>
    /// Only WaitForSeconds yields are handled here, and any other value fails the cast; Unity also
    /// accepts null and other yield instructions, and returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Host.Later(((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
        }
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HideInInspector : Attribute
{
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

/// <summary>
/// No gravity or motion is simulated here: velocity changes only when set or through AddForce, and
/// positions never follow it.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
    public float gravityScale = 1;

    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new Vector2(1, 1);
}

public class BoxCollider2D : Collider2D
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public struct LayerMask
{
    public int value;

    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics2D
{
    public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
    {
        return Host.All<Collider2D>().FirstOrDefault(c =>
        {
            float dx = Math.Max(Math.Abs(point.x - c.transform.position.x) - c.size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - c.transform.position.y) - c.size.y / 2, 0);
            return (layerMask.value & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
        });
    }
}

public enum KeyCode
{
    A, C, D, Space
}

public static class Input
{
    internal static KeyCode[] held = { }, last = { };

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyUp(KeyCode key) => last.Contains(key) && !held.Contains(key);
}

public class AudioClip : Object
{
}

public class Sprite : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public static class Random
{
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + System.Random.Shared.NextSingle() * (maxInclusive - minInclusive);
}

public static class Application
{
    public static int loadedLevel { get; internal set; }
    public static event Action quitting;

    public static void LoadLevel(int index) => SceneManager.LoadScene(index);

    public static void Quit() => quitting?.Invoke();
}

// Unity's player: one call runs a frame with the keys held in it.
public static class Host
{
    public static bool physicsStep = true;
    static int frame;
    static List<(int due, Action action)> later = new List<(int, Action)>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public static void Frame(params KeyCode[] keys)
    {
        Input.last = Input.held;
        Input.held = keys;
        var fresh = All<MonoBehaviour>().Where(b => !b.started).ToList();
        fresh.ForEach(b => b.started = true);
        Send(fresh, "Start", null);
        if (physicsStep)
        {
            Send(All<MonoBehaviour>(), "FixedUpdate", null);
            Contacts();
        }
        Send(All<MonoBehaviour>(), "Update", null);
        frame++;
        foreach (var due in later.Where(l => l.due <= frame).ToList())
        {
            later.Remove(due);
            due.action();
        }
    }

    public static void Clear()
    {
        GameObject.all.Clear();
        later.Clear();
        touching.Clear();
        Input.held = Input.last = new KeyCode[0];
    }

    internal static void Later(float seconds, Action action) => later.Add((frame + (int)Math.Round(seconds / 0.02f), action));

    internal static List<T> All<T>() => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

    internal static void Send(IEnumerable<MonoBehaviour> targets, string message, object argument)
    {
        foreach (var target in targets.ToList())
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && target.gameObject.activeSelf && !target.gameObject.destroyed)
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
        }
    }

    /// <summary>
    /// Any two boxes touch here, with no Rigidbody2D needed, and triggers get no exit message;
    /// Unity needs a Rigidbody2D in the pair and sends OnTriggerExit2D.
    /// </summary>
    static void Contacts()
    {
        var colliders = All<Collider2D>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector3 apart = a.transform.position - b.transform.position;
                bool overlap = Math.Abs(apart.x) * 2 < a.size.x + b.size.x && Math.Abs(apart.y) * 2 < a.size.y + b.size.y;
                bool trigger = a.isTrigger || b.isTrigger;
                if (overlap && touching.Add((a, b)))
                {
                    Touch(a, b, trigger, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                else if (!overlap && touching.Remove((a, b)) && !trigger)
                {
                    Touch(a, b, false, "OnCollisionExit2D");
                }
            }
        }
    }

    static void Touch(Collider2D a, Collider2D b, bool trigger, string message)
    {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
        {
            object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
            Send(self.gameObject.components.OfType<MonoBehaviour>(), message, argument);
        }
    }
}
