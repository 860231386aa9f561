// Stand-in for the Unity engine's maths types (Vector3, Vector4, Quaternion, Mathf, Color, Random),
// in Unity's left-handed, y-up convention; System.Numerics does the quaternion work.
using System;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine;

/// <summary>
/// Unity's maths value types and helpers under the same names and axis conventions: vectors,
/// quaternions computed through System.Numerics, colours, gradient noise over a fixed-seed shuffled
/// table, and random numbers.
/// </summary>
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 right => new Vector3(1f, 0f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);

    public float this[int index]
    {
        // Here any index other than 0 or 1 reads or writes z; Unity throws
        // IndexOutOfRangeException for an index outside 0 to 2.
        get => index == 0 ? x : index == 1 ? y : z;
        set
        {
            if (index == 0) x = value;
            else if (index == 1) y = value;
            else z = value;
        }
    }

    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    /// <summary>The angle in degrees between two directions.</summary>
    public static float Angle(Vector3 from, Vector3 to)
    {
        // A zero-length vector normalizes to zero here, so the dot is 0 and the angle comes out 90
        // degrees; Unity returns 0 for such vectors.
        float cos = Dot(from.normalized, to.normalized);
        return MathF.Acos(Math.Clamp(cos, -1f, 1f)) * 180f / MathF.PI;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target - current;
        return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
    }

    public static implicit operator Numerics.Vector3(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

public struct Vector4
{
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    /// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity does.</summary>
    public static Quaternion Euler(float x, float y, float z) =>
        Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180f, x * MathF.PI / 180f, z * MathF.PI / 180f);

    /// <summary>The rotation whose forward is the given direction and whose up leans to the given up.</summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Vector3 z = forward.normalized;
        Vector3 x = Vector3.Cross(upwards, z).normalized;
        Vector3 y = Vector3.Cross(z, x);
        return Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
            x.x, x.y, x.z, 0f, y.x, y.y, y.z, 0f, z.x, z.y, z.z, 0f, 0f, 0f, 0f, 1f));
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        Numerics.Quaternion.Lerp(a, b, Math.Clamp(t, 0f, 1f));

    public static Quaternion Inverse(Quaternion rotation) => Numerics.Quaternion.Inverse(rotation);

    public static Quaternion operator *(Quaternion a, Quaternion b) => Numerics.Quaternion.Multiply(a, b);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) =>
        Numerics.Vector3.Transform(point, rotation);

    public static implicit operator Numerics.Quaternion(Quaternion q) => new Numerics.Quaternion(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
}

public static class Mathf
{
    static readonly int[] permutation = Shuffled();

    public static float Abs(float f) => MathF.Abs(f);
    public static float Sin(float f) => MathF.Sin(f);
    public static int RoundToInt(float f) => (int)MathF.Round(f);

    /// <summary>Perlin's gradient noise in two dimensions, from 0 to 1, 0.5 on every whole coordinate.</summary>
    public static float PerlinNoise(float x, float y)
    {
        float floorX = MathF.Floor(x), floorY = MathF.Floor(y);
        int cellX = (int)floorX & 255, cellY = (int)floorY & 255;
        float fx = x - floorX, fy = y - floorY;
        float u = Fade(fx), v = Fade(fy);
        int a = permutation[cellX] + cellY, b = permutation[cellX + 1] + cellY;
        float bottom = Interpolate(Gradient(permutation[a], fx, fy), Gradient(permutation[b], fx - 1f, fy), u);
        float top = Interpolate(Gradient(permutation[a + 1], fx, fy - 1f), Gradient(permutation[b + 1], fx - 1f, fy - 1f), u);
        return (Interpolate(bottom, top, v) + 1f) / 2f;
    }

    static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);
    static float Interpolate(float a, float b, float t) => a + (b - a) * t;
    static float Gradient(int hash, float x, float y) => (1 - (hash & 1) * 2) * x + (1 - (hash & 2)) * y;

    static int[] Shuffled()
    {
        var random = new System.Random(0);
        int[] order = Enumerable.Range(0, 256).OrderBy(_ => random.Next()).ToArray();
        return order.Concat(order).ToArray();
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1f)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color red => new Color(1f, 0f, 0f);

    public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    /// <summary>A whole number from min up to, not including, max.</summary>
    public static int Range(int min, int max) => random.Next(min, max);

    /// <summary>
    /// NextDouble stays below 1, so this stub never returns max, while Unity's float Range can.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
