// A stand-in for the Unity engine, not Unity rebuilt: only the members that the game's scripts and
// the example call, and a frame loop that does the host's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const float FIXED_STEP = 0.02f;
    internal static readonly List<GameObject> Objects = new();
    internal static readonly List<(float due, MonoBehaviour target, string method)> Invokes = new();
    static readonly HashSet<MonoBehaviour> Awoken = new();


    public static void Reset()
    {
        Objects.Clear();
        Invokes.Clear();
        Awoken.Clear();
        Time.time = 0f;
        Time.timeScale = 1f;
    }


    // Awake once before a behaviour's first frame, then Update, then FixedUpdate unless time is
    // paused; the clock advances on scaled time and due Invokes run.
    public static void Frame()
    {
        foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (Awoken.Add(b)) Call(b, "Awake");
        foreach (MonoBehaviour b in Active<MonoBehaviour>()) Call(b, "Update");
        if (Time.timeScale > 0) foreach (MonoBehaviour b in Active<MonoBehaviour>()) Call(b, "FixedUpdate");
        Time.time += FIXED_STEP * Time.timeScale;
        foreach (var due in Invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
        {
            Invokes.Remove(due);
            Call(due.target, due.method);
        }
        Input.KeysDown.Clear();
    }


    internal static List<T> Active<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.Components).OfType<T>().ToList();


    static void Call(MonoBehaviour b, string method) =>
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
}


public class Object
{
    public string name;
    public static T FindObjectOfType<T>() => Engine.Active<T>().FirstOrDefault();
}


public class GameObject : Object
{
    internal readonly List<Component> Components = new();
    public string tag;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.Objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        Components.Add(component);
        return component;
    }

    public void SetActive(bool value) => activeSelf = value;
}


public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.Components.OfType<T>().FirstOrDefault();
}


public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Engine.Invokes.Add((Time.time + time, this, methodName));
}


public class Sprite : Object { }
public class AudioClip : Object { public float length; }


// The sound device: prints each clip it plays.
public class AudioSource : Component
{
    public float volume;
    public void PlayOneShot(AudioClip clip) =>
        Console.WriteLine(FormattableString.Invariant($"sound {gameObject.name} {clip.name} volume={volume:F3} t={Time.time:F2}"));
}


public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}


// Euler angles in degrees, 0..360: x pitches the nose down, y turns right; the axes leave out roll.
public class Transform : Component
{
    Vector3 euler;
    public Vector3 position;

    public Vector3 eulerAngles
    {
        get => euler;
        set => euler = new(Wrap(value.x), Wrap(value.y), Wrap(value.z));
    }

    float X => euler.x * MathF.PI / 180f;
    float Y => euler.y * MathF.PI / 180f;
    public Vector3 forward => new(MathF.Sin(Y) * MathF.Cos(X), -MathF.Sin(X), MathF.Cos(Y) * MathF.Cos(X));
    public Vector3 up => new(MathF.Sin(Y) * MathF.Sin(X), MathF.Cos(X), MathF.Cos(Y) * MathF.Sin(X));
    public Vector3 right => new(MathF.Cos(Y), 0f, -MathF.Sin(Y));
    static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
}


// No momentum, no gravity: force / MASS units a second; torque in degrees a step about right and up.
public class Rigidbody : Component
{
    const float MASS = 100f;

    public void AddForce(Vector3 force) => transform.position += force * (Engine.FIXED_STEP / MASS);

    public void AddTorque(Vector3 torque)
    {
        Vector3 e = transform.eulerAngles;
        transform.eulerAngles = new(e.x + Vector3.Dot(torque, transform.right), e.y + Vector3.Dot(torque, transform.up), e.z);
    }
}


public class Collider : Component { }
public class SphereCollider : Collider { public float radius = 0.5f; }
public record struct Ray(Vector3 origin, Vector3 direction);
public struct RaycastHit { public Collider collider; }


public static class Physics
{
    // The nearest active sphere that the ray enters within maxDistance.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        foreach (SphereCollider sphere in Engine.Active<SphereCollider>())
        {
            Vector3 to = sphere.transform.position - ray.origin;
            float along = Vector3.Dot(to, ray.direction);
            float inside = sphere.radius * sphere.radius - Vector3.Dot(to, to) + along * along;
            float distance = along - MathF.Sqrt(inside);
            if (inside < 0 || distance < 0 || distance > maxDistance) continue;
            maxDistance = distance;
            hitInfo.collider = sphere;
        }
        return hitInfo.collider != null;
    }
}


// Its ray runs from the camera along its forward axis, whatever the screen point.
public class Camera : Component
{
    public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
}


public enum KeyCode { Space }


// Axes and keys that the host sets for a frame.
public static class Input
{
    public static readonly Dictionary<string, float> Axes = new();
    public static readonly HashSet<KeyCode> KeysDown = new();
    public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
}


public static class Time
{
    public static float time, timeScale = 1f;
}


public static class Screen { public static int width, height; }
public static class Cursor { public static bool visible = true; }


public static class Random
{
    static readonly System.Random Source = new();
    public static float Range(float min, float max) => min + (float)Source.NextDouble() * (max - min);
    public static int Range(int min, int max) => Source.Next(min, max);
}
