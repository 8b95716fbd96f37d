// A stand-in for the Unity engine, with only what src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public enum KeyCode { Space }

public enum TouchPhase { Began, Stationary }

public record struct Touch(TouchPhase phase);

public static class Input
{
    public static List<KeyCode> keys = new();
    public static List<Touch> touches = new();
    public static int touchCount => touches.Count;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static Touch GetTouch(int index) => touches[index];
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public static class PlayerPrefs
{
    static Dictionary<string, float> values = new();
    /// <summary>
    /// Values live only in memory for this process, unlike Unity, which saves them between runs.
    /// </summary>
    public static float GetFloat(string key) => values.GetValueOrDefault(key);
    public static void SetFloat(string key, float value) => values[key] = value;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion rotation = default)
    {
        var clone = new GameObject(original.name) { tag = original.tag };
        // Components are shallow copies, so their references to other objects are shared, and the
        // clone keeps the original name, unlike Unity, which remaps references and appends
        // (Clone).
        original.GetComponents<Component>().Skip(1).ToList().ForEach(component => clone.Add((Component)component.MemberwiseClone()));
        clone.transform.position = position ?? original.transform.position;
        return clone;
    }

    /// <summary>
    /// Removes the object at once, unlike Unity, which destroys it at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T component) where T : Component
    {
        (component.gameObject, component.name) = (this, name);
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Inactive objects are found too, unlike Unity, which returns only active ones.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.CompareTag(tag));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
}

public class Transform : Component
{
    public Vector3 eulerAngles;
    Vector3 local;
    Transform parent;

    // A child keeps its world position, then moves with its parent.
    Vector3 origin => parent?.position ?? default;
    public void SetParent(Transform parent) => (this.parent, position) = (parent, position);

    public Vector3 position
    {
        get => origin + local;
        set => local = value + origin * -1;
    }

    public void Translate(Vector3 translation) => position += translation;
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

    // Scripts' messages are private, so they are called by name.
    internal void Send(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Rigidbody : Component;

public class Collider : Component
{
    public bool isTrigger;
}

public record Collision(Collider collider);

public class AudioSource : Component
{
    /// <summary>
    /// Plays nothing, unlike Unity's AudioSource.
    /// </summary>
    public void Play()
    {
    }
}

public class TrailRenderer : Component
{
    public bool emitting;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    public static List<(MonoBehaviour script, string methodName, float time)> invokes = new();
    internal static HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider, Collider)> touching = new();

    static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToList();

    // One frame of the given length, in Unity's order.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.time += seconds;
        var scripts = Active<MonoBehaviour>().Where(s => s.enabled);
        scripts.Where(started.Add).ToList().ForEach(s => s.Send("Start"));
        scripts.Where(started.Contains).ToList().ForEach(s => s.Send("Update"));
        var due = invokes.Where(i => i.time <= Time.time).ToList();
        invokes.RemoveAll(due.Contains);
        due.ForEach(i => i.script.Send(i.methodName));
        // Unit boxes; a pair that starts to touch messages the body's scripts.
        var colliders = Active<Collider>();
        var pairs = colliders.Where(c => c.GetComponent<Rigidbody>() != null)
            .SelectMany(body => colliders.Where(c => c != body && Touching(body, c)).Select(other => (body, other))).ToHashSet();
        foreach (var (body, other) in pairs.Except(touching))
        {
            bool trigger = body.isTrigger || other.isTrigger;
            // Only the body's scripts hear of the contact, unlike Unity, which messages both
            // objects.
            body.GetComponents<MonoBehaviour>().ToList().ForEach(s => s.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision(other)));
        }
        touching = pairs;
        Input.keys.Clear();
        Input.touches.Clear();
    }

    static bool Touching(Collider a, Collider b)
    {
        var d = a.transform.position + b.transform.position * -1;
        return new[] { d.x, d.y, d.z }.Max(MathF.Abs) < 1;
    }
}
