// A plain stand-in for the Unity engine: input, time, logs, gizmos, blank sprites and the frame loop the host runs.
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class PlayerLoop
{
    public static List<GameObject> objects = new List<GameObject>();
    public static string[] scenes = new string[0];
    public static bool quit;
    internal static HashSet<Object> destroyed = new HashSet<Object>();
    private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

    public static void Reset(params string[] buildList)
    {
        scenes = buildList;
        quit = false;
        objects.Clear();
        destroyed.Clear();
        contacts.Clear();
        SceneManager.Reset();
    }

    public static void Frame(string[] keys, Vector3? click)
    {
        Input.Set(keys, click);
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake))
        {
            behaviour.awake = true;
            behaviour.Call("Awake");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled))
        {
            behaviour.Call("Update");
        }

        List<Collider> colliders = Colliders().ToList();
        HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                {
                    touching.Add((colliders[i], colliders[j]));
                }
            }
        }
        foreach ((Collider a, Collider b) in touching)
        {
            Contact(a, b, contacts.Contains((a, b)) ? "Stay" : "Enter");
        }
        foreach ((Collider a, Collider b) in contacts.Except(touching))
        {
            Contact(a, b, "Exit");
        }
        contacts = touching;

        objects.RemoveAll(o => o.Ancestry().Any(destroyed.Contains));
        destroyed.Clear();
        SceneManager.LoadPending();
    }

    internal static IEnumerable<Collider> Colliders() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>());

    public static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());

    private static void Contact(Collider a, Collider b, string phase)
    {
        if (a.isTrigger || b.isTrigger)
        {
            a.gameObject.SendMessage("OnTrigger" + phase, b);
            b.gameObject.SendMessage("OnTrigger" + phase, a);
        }
        else
        {
            a.gameObject.SendMessage("OnCollision" + phase, new Collision { gameObject = b.gameObject });
            b.gameObject.SendMessage("OnCollision" + phase, new Collision { gameObject = a.gameObject });
        }
    }
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

    // An orthographic view: a screen unit is a world unit from the camera's position, looking along +z.
    public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + new Vector3(pos.x, pos.y, 0), Vector3.forward);
}

public static class Input
{
    private static string[] held = new string[0], heldBefore = new string[0];
    private static bool clicked;

    public static Vector3 mousePosition { get; private set; }

    internal static void Set(string[] keys, Vector3? click)
    {
        heldBefore = held;
        held = keys;
        clicked = click != null;
        mousePosition = click ?? mousePosition;
    }

    public static bool GetKey(string name) => held.Contains(name);

    public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);

    public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
}

public static class Time
{
    public static float deltaTime => 0.1f;

    public static float fixedDeltaTime => 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class Application
{
    public static void Quit() => PlayerLoop.quit = true;
}

// This stand-in's renderer: each gizmo is a printed line.
public static class Gizmos
{
    public static Color color;

    public static void DrawLine(Vector3 from, Vector3 to) => Debug.Log($"Gizmo line {from} to {to} in {color}");

    public static void DrawWireSphere(Vector3 center, float radius) => Debug.Log($"Gizmo sphere at {center} radius {radius} in {color}");
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class MeshRenderer : Component
{
    public Material material = new Material();
}

public class Material : Object
{
    public Color color;
}

public class SerializeField : Attribute
{
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}
