// Stand-in for the Unity engine: objects, components, their lifecycle messages and Instantiate,
// as far as the game's scripts use them. It is not the engine: no renderer, no editor, no assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class ExecuteInEditMode : Attribute { }
public class RequireComponent : Attribute
{
    /// <summary>
    /// The type argument is ignored, so AddComponent never adds the required component, unlike
    /// Unity, which adds it along with the component that asks for it.
    /// </summary>
    public RequireComponent(Type type) { }
}

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Clones the whole hierarchy of the original and points references inside it at the clones,
    /// as Unity does: public and [SerializeField] fields are copied, the rest keep their initial
    /// values. The clone is active and in the scene, and gets Awake and OnEnable at once.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject clone = source.Clone(null, map);
        foreach (var pair in map.Where(pair => pair.Key is Component))
        {
            ((Component)pair.Value).CopyFields((Component)pair.Key, map);
        }
        clone.name = source.name + "(Clone)";
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        foreach (GameObject part in clone.Subtree().Where(part => part.activeInHierarchy).ToList())
        {
            part.Switch(true);
        }
        return (T)map[original];
    }

    /// <summary>Removes a GameObject from the scene at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        Engine.destroyed.Add(obj);
    }
}

/// <summary>
/// A new GameObject is in the scene. A prefab is one whose isPrefab is set as it is made, before
/// any component is added: it and what is parented under it stay out of the loop, and
/// Instantiate makes live copies of it.
/// </summary>
public class GameObject : Object
{
    public int layer;
    public bool isPrefab;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    internal bool destroyed;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy =>
        activeSelf && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

    internal bool InScene => transform.parent == null ? !isPrefab : transform.parent.gameObject.InScene;

    internal IEnumerable<GameObject> Subtree() =>
        new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Subtree()));

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (activeInHierarchy && component is MonoBehaviour behaviour)
        {
            Switch(behaviour, true);
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T GetComponentInChildren<T>() =>
        Subtree().Where(part => part == this || part.activeInHierarchy)
            .SelectMany(part => part.components.OfType<T>()).FirstOrDefault();

    public void SetActive(bool value)
    {
        var wasActive = Subtree().Where(part => part.activeInHierarchy).ToList();
        activeSelf = value;
        foreach (GameObject part in Subtree().Where(part => wasActive.Contains(part) != part.activeInHierarchy))
        {
            part.Switch(!wasActive.Contains(part));
        }
    }

    /// <summary>Calls the named method on every script of this object, as Unity's messages do.</summary>
    public void SendMessage(string methodName, object value = null)
    {
        // Every script gets the call whether or not its object is active, and a missing method is
        // passed over silently, unlike Unity, which sends no messages to inactive objects and by
        // default logs an error when no script has the method.
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            behaviour.Send(methodName, value);
        }
    }

    internal void Switch(bool on)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            Switch(behaviour, on);
        }
    }

    static void Switch(MonoBehaviour behaviour, bool on)
    {
        if (on && !behaviour.awoken)
        {
            behaviour.awoken = true;
            behaviour.Send("Awake");
        }
        if (behaviour.enabled)
        {
            behaviour.Send(on ? "OnEnable" : "OnDisable");
        }
    }

    internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
    {
        // The root copy is active even where the original is not, unlike Unity, whose clone keeps
        // the original's activeSelf.
        var copy = new GameObject(name) { layer = layer, activeSelf = parent == null || activeSelf };
        copy.transform.SetParent(parent);
        map[this] = copy;
        map[transform] = copy.transform;
        foreach (Component component in components.Where(component => component != transform))
        {
            var twin = (Component)Activator.CreateInstance(component.GetType());
            twin.gameObject = copy;
            copy.components.Add(twin);
            map[component] = twin;
        }
        foreach (Transform child in transform.children)
        {
            child.gameObject.Clone(copy.transform, map);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    internal void CopyFields(Component original, Dictionary<Object, Object> map)
    {
        for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                       BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                {
                    // Values are assigned as they stand, so a list or plain class held in a field
                    // is shared by original and clone and is not remapped, and a public field
                    // marked NonSerialized is copied too; Unity gives the clone its own copies and
                    // skips NonSerialized fields.
                    field.SetValue(this, Remap(field.GetValue(original), map));
                }
            }
        }
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object[] array)
        {
            var copy = (Object[])array.Clone();
            for (int i = 0; i < copy.Length; i++)
            {
                copy[i] = (Object)Remap(copy[i], map);
            }
            return copy;
        }
        return value is Object obj && map.TryGetValue(obj, out Object twin) ? twin : value;
    }
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (value == m_Enabled)
            {
                return;
            }
            m_Enabled = value;
            if (gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
            {
                behaviour.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>Calls the named method of this script after the given seconds of game time.</summary>
    public void Invoke(string methodName, float time)
    {
        Engine.invokes.Add((Time.time + time, this, methodName));
    }

    internal void Send(string methodName, object argument = null)
    {
        MethodInfo method = GetType().GetMethod(methodName,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
            method.GetParameters().Length == 0 ? null : new[] { argument }, null);
    }
}

public class ScriptableObject : Object
{
    /// <summary>
    /// The instance is made with new alone and gets no Awake or OnEnable, unlike Unity's
    /// CreateInstance, which sends both.
    /// </summary>
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    internal readonly List<Transform> children = new();

    public Transform parent { get; private set; }

    /// <summary>Moves this transform under the new parent, keeping its place in the world, as Unity does.</summary>
    public void SetParent(Transform newParent)
    {
        // World position and rotation are kept but localScale is left as it was, unlike Unity,
        // which also adjusts the scale to keep the world size.
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 right => rotation * Vector3.right;
    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
        localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public Vector3 TransformPoint(Vector3 point)
    {
        Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
        return parent == null ? inParent : parent.TransformPoint(inParent);
    }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 local = Quaternion.Inverse(localRotation) *
                        ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
        return Vector3.Scale(local, new Vector3(1f / localScale.x, 1f / localScale.y, 1f / localScale.z));
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Gizmos
{
    /// <summary>Draws nothing: there is no editor view here.</summary>
    public static void DrawCube(Vector3 center, Vector3 size) { }
}
