// Stand-in for the Unity engine, the host that is not rebuilt here: the members that src/ calls, and the
// Unity player's frame loop (Engine). No rendering, physics or audio.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroys at once, while Unity delays destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object o)
    {
        o.destroyed = true;
        if (o is not GameObject g) return;
        g.components.ForEach(c => { if (c is MonoBehaviour { awake: true } b) Engine.Call(b, "OnDestroy"); c.destroyed = true; });
        g.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
        Engine.Objects.Remove(g);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = [];
    internal bool activeSelf = true;
    public readonly Transform transform;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        components.AddRange(types.Select(t => (Component)Activator.CreateInstance(t)));
        if ((transform = GetComponent<Transform>()) == null) components.Add(transform = new Transform());
        components.ForEach(c => c.gameObject = this);
        Engine.Objects.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only sets the flag, so Awake and OnEnable run in the next Engine.Step, while Unity calls
    /// them during SetActive.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    public void SendMessage(string method, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, method, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { internal bool awake, started; }
public class RectTransform : Transform { }

public class Transform : Component
{
    internal readonly List<Transform> children = [];
    public Vector3 localPosition, localEulerAngles, localScale = new(1, 1, 1);
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

    /// <summary>
    /// Keeps local position, rotation and scale, while Unity's parent setter keeps the world
    /// transform.
    /// </summary>
    public Transform parent { get; set { field?.children.Remove(this); field = value; value?.children.Add(this); } }
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public static class Mathf { public static float Sin(float f) => (float)Math.Sin(f); }
public static class Time { public static float timeSinceLevelLoad { get; internal set; } }

/// <summary>
/// The maximum is never returned here, since NextDouble stays below 1, while Unity's float Range
/// includes it.
/// </summary>
public static class Random { public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min); }

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = [];
    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void DeleteAll() => ints.Clear();
}

public struct Color { public float a; }
public class Shader : Object { }
public class Material : Object { public Shader shader; public Color color = new() { a = 1 }; }
/// <summary>
/// materials is the stored array itself, while Unity's Renderer.materials getter returns a copy of
/// the array.
/// </summary>
public class MeshRenderer : Component { public Material[] materials = []; public Material material { set => materials = [value]; } }
public class Collider : Component { public bool enabled = true; }
public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }
public class AudioClip : Object { }
public class AudioSource : Component { }
public class HideInInspector : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public static class Engine
{
    public static readonly List<GameObject> Objects = [];
    static List<(Object owner, IEnumerator steps, float until)> routines = [];

    // A frame: Time, new Awake and OnEnable, Start, Update, then the earlier coroutines now due
    // (a hair early, for float frame times).
    public static void Step(float delta)
    {
        var waiting = routines;
        routines = [];
        Time.timeSinceLevelLoad += delta;
        foreach (var b in Running().Where(b => !b.awake))
        {
            b.awake = true;
            Call(b, "Awake");
            Call(b, "OnEnable");
        }
        foreach (var b in Running().Where(b => !b.started))
        {
            b.started = true;
            if (Call(b, "Start") is IEnumerator steps) Run(b, steps);
        }
        Running().ForEach(b => Call(b, "Update"));
        foreach (var r in waiting) if (Time.timeSinceLevelLoad + 1e-4f < r.until) routines.Add(r); else Run(r.owner, r.steps);
    }

    static List<MonoBehaviour> Running() => Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

    // Runs script code; what it throws is printed and the run goes on.
    static object Guard(Func<object> code)
    {
        try { return code(); }
        catch (Exception e) { Console.WriteLine(e.InnerException ?? e); }
        return null;
    }

    public static object Call(MonoBehaviour b, string method, params object[] args) =>
        Guard(() => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args));

    // Runs a coroutine to its next yield; it stops when its owner is gone.
    public static void Run(Object owner, IEnumerator steps)
    {
        if (Guard(() => owner != null && steps.MoveNext()) is true)
            routines.Add((owner, steps, Time.timeSinceLevelLoad + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
    }
}
