// Stand-in for the Unity engine's player loop, clock and input. The host (the example or a test)
// steps frames and presses keys; Unity itself would do this from the real clock and devices.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(float time, MonoBehaviour target, string method)> invokes = new();
    internal static readonly List<Object> destroyed = new();
    static int frames;

    /// <summary>The objects of the scene, prefabs left out.</summary>
    public static IEnumerable<GameObject> SceneObjects() => objects.Where(found => found.InScene).ToList();

    internal static List<T> Live<T>() =>
        objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<T>()).ToList();

    /// <summary>
    /// One frame of 0.02 s: Start where due, FixedUpdate, physics and its trigger messages,
    /// Update, due Invoke calls, tweens, then the destruction asked for in this frame.
    /// </summary>
    public static void Frame()
    {
        Time.time = ++frames * Time.deltaTime;
        Input.BeginFrame();
        Each("FixedUpdate");
        Physics.Simulate(Time.fixedDeltaTime);
        Each("Update");
        foreach (var due in invokes.Where(call => call.time <= Time.time + 0.001f).ToList())
        {
            invokes.Remove(due);
            if (!due.target.gameObject.destroyed)
            {
                due.target.Send(due.method);
            }
        }
        Tween.Step(Time.deltaTime);
        foreach (GameObject gone in destroyed.OfType<GameObject>().Where(gone => !gone.destroyed).ToList())
        {
            gone.transform.parent?.children.Remove(gone.transform);
            foreach (GameObject part in gone.Subtree())
            {
                part.destroyed = true;
                objects.Remove(part);
            }
        }
        destroyed.Clear();
    }

    public static void Run(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--)
        {
            Frame();
        }
    }

    /// <summary>Empties the scene and resets the clock, input, physics and audio.</summary>
    public static void Clear()
    {
        objects.Clear();
        invokes.Clear();
        destroyed.Clear();
        Tween.running.Clear();
        frames = 0;
        Time.time = 0f;
        Input.Reset();
        Physics.Reset();
        AudioListener.volume = 1f;
    }

    static void Each(string message)
    {
        List<MonoBehaviour> live = Live<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToList();
        foreach (MonoBehaviour behaviour in live.Where(behaviour => !behaviour.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (MonoBehaviour behaviour in live)
        {
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.Send(message);
            }
        }
    }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime => 0.02f;
    public static float fixedDeltaTime => 0.02f;
}

public enum KeyCode
{
    Tab, E, R, Alpha1, Alpha2, Alpha3, Mouse0
}

public static class Input
{
    static HashSet<KeyCode> pressed = new();
    static HashSet<KeyCode> down = new();
    static readonly Dictionary<string, float> axes = new();

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

    /// <summary>The host presses a key: GetKeyDown answers true for it during the next frame.</summary>
    public static void PressKey(KeyCode key)
    {
        pressed.Add(key);
    }

    /// <summary>The host sets an axis ("Mouse X", "Mouse Y", "Horizontal", "Vertical") until it sets it again.</summary>
    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }

    internal static void BeginFrame()
    {
        down = pressed;
        pressed = new HashSet<KeyCode>();
    }

    internal static void Reset()
    {
        pressed.Clear();
        down.Clear();
        axes.Clear();
    }
}
