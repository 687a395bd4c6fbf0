// Plain stand-in for the Unity engine's maths (UnityEngine): vectors, rotations, colours, bounds and random
// numbers, with Unity's conventions (left-handed, degrees, Euler angles applied Z, then X, then Y).
namespace UnityEngine
{
    using System;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
    public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

    /// <summary>
    /// Any index other than 0 or 1 gives z, and there is no setter, unlike Unity, whose indexer
    /// also sets and throws on an index outside 0..2.
    /// </summary>
    public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

    public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator * (float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }

    internal static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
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

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    // Rotation by angle degrees about a unit axis
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        double half = angle * Math.PI / 360.0;
        float s = (float)Math.Sin(half);
        return new Quaternion(s * axis.x, s * axis.y, s * axis.z, (float)Math.Cos(half));
    }

    public static Quaternion Euler(Vector3 euler)
    {
        return AngleAxis(euler.y, new Vector3(0f, 1f, 0f)) * AngleAxis(euler.x, new Vector3(1f, 0f, 0f)) * AngleAxis(euler.z, Vector3.forward);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    // Each angle in 0..360
    public Vector3 eulerAngles
    {
        get
        {
            double sinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
            return new Vector3(Degrees(Math.Asin(sinX)),
                Degrees(Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y))),
                Degrees(Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z))));
        }
    }

    static float Degrees(double radians)
    {
        float d = (float)(radians * 180.0 / Math.PI);
        return d < 0f ? d + 360f : d;
    }

    public static Quaternion operator * (Quaternion a, Quaternion b)
    {
        return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator * (Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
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

    public static Color Lerp(Color from, Color to, float t)
    {
        return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
    }
}

public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        this.size = size;
    }

    public Vector3 min { get { return center - 0.5f * size; } }
    public Vector3 max { get { return center + 0.5f * size; } }

    // Grows the size by amount on every axis
    public void Expand(float amount)
    {
        size = size + new Vector3(amount, amount, amount);
    }
}

public static class Mathf
{
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static int Max(int a, int b) { return Math.Max(a, b); }
    public static float Sin(float f) { return (float)Math.Sin(f); }

    public static float Lerp(float a, float b, float t)
    {
        t = Math.Max(0f, Math.Min(1f, t));
        return a + (b - a) * t;
    }

    // Smooth noise in 0..1 (a blend of waves, not Perlin's gradients)
    public static float PerlinNoise(float x, float y)
    {
        return 0.5f + 0.25f * (float)(Math.Sin(1.7 * x + 0.3 * y) + Math.Sin(2.9 * x - 1.3 * y + 1.0));
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    /// <summary>
    /// Backed by System.Random, so a given seed gives a different sequence from Unity's own
    /// generator; without InitState the seed is System.Random's default.
    /// </summary>
    public static void InitState(int seed) { random = new System.Random(seed); }

    // min inclusive, max exclusive
    public static int Range(int min, int max) { return random.Next(min, max); }
}
}
