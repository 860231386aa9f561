// Stand-in for the Unity engine's physics, kept plain: axis-aligned boxes (rotation and scale are
// not applied to them), rigidbodies that fall and fly with no collision response, ray and box
// queries, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };

    public override string ToString() => value.ToString();
}

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    internal Vector3 Min => transform.position + center - size * 0.5f;
    internal Vector3 Max => transform.position + center + size * 0.5f;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    public bool useGravity = true;
}

public struct RaycastHit
{
    public Vector3 point;
    public Vector3 normal;
    public float distance;
    public Collider collider;
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    static readonly bool[,] ignored = new bool[32, 32];
    static HashSet<(BoxCollider, BoxCollider)> touching = new();

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
    {
        ignored[layer1, layer2] = ignore;
        ignored[layer2, layer1] = ignore;
    }

    static IEnumerable<BoxCollider> Boxes(int layerMask) =>
        Engine.Live<BoxCollider>().Where(box => (layerMask >> box.gameObject.layer & 1) == 1);

    /// <summary>The nearest box on the mask that the ray enters within maxDistance, with the face it enters by.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit { distance = maxDistance };
        Collider nearest = null;
        Vector3 ray = direction.normalized;
        foreach (BoxCollider box in Boxes(layerMask))
        {
            float near = 0f, far = hitInfo.distance;
            int face = -1;
            for (int axis = 0; axis < 3 && near <= far; axis++)
            {
                if (MathF.Abs(ray[axis]) < 1e-6f)
                {
                    if (origin[axis] < box.Min[axis] || origin[axis] > box.Max[axis]) far = -1f;
                    continue;
                }
                float enter = (box.Min[axis] - origin[axis]) / ray[axis];
                float leave = (box.Max[axis] - origin[axis]) / ray[axis];
                if (enter > leave) (enter, leave) = (leave, enter);
                if (enter > near) (near, face) = (enter, axis);
                far = MathF.Min(far, leave);
            }
            if (face < 0 || near > far) continue;
            Vector3 normal = Vector3.zero;
            normal[face] = -MathF.Sign(ray[face]);
            hitInfo = new RaycastHit { point = origin + ray * near, normal = normal, distance = near, collider = box };
            nearest = box;
        }
        return nearest != null;
    }

    /// <summary>Whether any box on the mask overlaps the given box (the orientation is not applied).</summary>
    public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask) =>
        Boxes(layermask).Any(box => Overlap(center - halfExtents, center + halfExtents, box));

    static bool Overlap(Vector3 min, Vector3 max, BoxCollider box) =>
        Enumerable.Range(0, 3).All(axis => min[axis] < box.Max[axis] && box.Min[axis] < max[axis]);

    /// <summary>
    /// One fixed step: moves the rigidbodies, then sends OnTriggerEnter, OnTriggerStay and
    /// OnTriggerExit to both objects of each overlapping pair in which one box is a trigger and one
    /// object has a Rigidbody, unless their layers ignore each other.
    /// </summary>
    internal static void Simulate(float step)
    {
        foreach (Rigidbody body in Engine.Live<Rigidbody>().Where(body => !body.isKinematic))
        {
            if (body.useGravity) body.velocity += gravity * step;
            body.transform.position += body.velocity * step;
        }
        List<BoxCollider> boxes = Boxes(~0).ToList();
        var now = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider a = boxes[i], b = boxes[j];
                if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject &&
                    (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) &&
                    !ignored[a.gameObject.layer, b.gameObject.layer] && Overlap(a.Min, a.Max, b))
                {
                    now.Add((a, b));
                }
            }
        }
        foreach (var pair in now)
        {
            Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
        }
        foreach (var pair in touching.Where(pair => !now.Contains(pair) && !pair.Item1.gameObject.destroyed && !pair.Item2.gameObject.destroyed))
        {
            Tell(pair, "OnTriggerExit");
        }
        touching = now;
    }

    static void Tell((BoxCollider a, BoxCollider b) pair, string message)
    {
        pair.a.gameObject.SendMessage(message, pair.b);
        pair.b.gameObject.SendMessage(message, pair.a);
    }

    internal static void Reset()
    {
        Array.Clear(ignored);
        touching.Clear();
    }
}
