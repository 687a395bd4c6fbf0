// Plain stand-in for the Unity engine's services (UnityEngine): time, input, settings, logging, physics,
// rendering and audio, only the members that the game calls. Nothing is drawn; audio prints what it plays.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;

public enum Space { World, Self }
public enum KeyCode { Space }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }

public static class Time
{
    public static float deltaTime { get { return 0.02f; } }
    public static float time { get; internal set; }
}

// The host holds axes and releases buttons or keys (by name) for the next frame
public static class Input
{
    internal static Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static HashSet<string> released = new HashSet<string>();

    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    public static void Release(string buttonOrKey) { released.Add(buttonOrKey); }

    public static float GetAxis(string axisName)
    {
        float value;
        axes.TryGetValue(axisName, out value);
        return value;
    }

    public static bool GetKeyUp(KeyCode key) { return released.Contains(key.ToString()); }
    public static bool GetButtonUp(string buttonName) { return released.Contains(buttonName); }
}

// Kept in memory for the run
public static class PlayerPrefs
{
    internal static Dictionary<string, float> values = new Dictionary<string, float>();

    public static float GetFloat(string key, float defaultValue)
    {
        float value;
        return values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetFloat(string key, float value) { values[key] = value; }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

public static class Application
{
    public static bool isMobilePlatform;
}

public struct LayerMask
{
    // The layers named in the project's settings
    static readonly string[] layers = { "Default", "Interactable" };

    public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
}

public struct RaycastHit
{
    public Collider collider;
}

public class Collider : Component { }

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = new Vector3(1f, 1f, 1f);
}

public static class Physics
{
    // Sweeps the sphere along the ray and hits the nearest active box it meets (one that it already
    // overlaps at the start is not hit, as in Unity)
    public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        float nearest = maxDistance;
        foreach (BoxCollider box in World.Find<BoxCollider>())
        {
            Quaternion toBox = Quaternion.Inverse(box.transform.rotation);
            Vector3 o = toBox * (origin - box.transform.position) - box.center;
            Vector3 d = toBox * direction;
            float enter = 0f, exit = nearest;
            for (int i = 0; i < 3; ++i)
            {
                float half = 0.5f * box.size[i] + radius;
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter > 0f && enter <= exit)
            {
                nearest = enter;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }
}

public class Camera : Behaviour
{
    public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
}

public class CanvasGroup : Behaviour
{
    public float alpha = 1f;
}

// Global shader values, kept so that they can be read back
public static class Shader
{
    internal static Dictionary<string, object> globals = new Dictionary<string, object>();

    public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
    public static void SetGlobalVector(string name, Vector3 value) { globals[name] = value; }
    public static void SetGlobalColor(string name, Color value) { globals[name] = value; }
    public static float GetGlobalFloat(string name) { return (float)globals[name]; }
    public static Vector3 GetGlobalVector(string name) { return (Vector3)globals[name]; }
    public static Color GetGlobalColor(string name) { return (Color)globals[name]; }
}

public static class RenderSettings
{
    public static bool fog;
    public static float fogStartDistance, fogEndDistance;
}

public class Texture : Object { }

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { }
}

public class Material : Object
{
    public Texture mainTexture;

    public Material() { }
    public Material(Material source) { mainTexture = source.mainTexture; }
}

public class Mesh : Object
{
    public Bounds bounds;
}

public class MeshFilter : Component
{
    public Mesh sharedMesh;
    MeshFilter owner;   // the filter that copied sharedMesh for itself

    // This filter's own copy of the mesh, made on first use
    public Mesh mesh
    {
        get
        {
            if (owner != this)
            {
                sharedMesh = new Mesh { bounds = sharedMesh.bounds };
                owner = this;
            }
            return sharedMesh;
        }
    }
}

public class Renderer : Component
{
    public Material sharedMaterial;
    Renderer owner;   // the renderer that copied sharedMaterial for itself

    // This renderer's own copy of the material, made on first use
    public Material material
    {
        get
        {
            if (owner != this)
            {
                sharedMaterial = new Material(sharedMaterial);
                owner = this;
            }
            return sharedMaterial;
        }
    }
}

public class MeshRenderer : Renderer { }

public class AudioClip : Object { }

// Prints each clip it starts
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1f;
    bool playing, paused;

    public bool isPlaying { get { return playing; } }

    public void Play()
    {
        playing = true;
        paused = false;
        Console.WriteLine("Sound: " + clip.name + (loop ? " (loop)" : ""));
    }

    public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("Sound: " + oneShot.name); }

    public void Pause()
    {
        paused = paused || playing;
        playing = false;
    }

    public void UnPause()
    {
        playing = playing || paused;
        paused = false;
    }
}
}
