// Part of the plain Unity stand-in, and not a Unity API: the scene that Unity would hold, and the frame step
// with which the host (and the tests) play Unity's part. Frames are fixed at Time.deltaTime.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

public static class World
{
    internal class Timer
    {
        public MonoBehaviour target;
        public string method;
        public float due;
    }

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Object> doomed = new List<Object>();
    internal static List<Timer> timers = new List<Timer>();
    static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
    static bool loading;
    static int frame;

    // Starts an empty world, in which a scene is built without waking until Load
    public static void Clear()
    {
        // Old objects are only marked destroyed, with no OnDisable or OnDestroy call, unlike Unity
        // unloading a scene, which calls both.
        foreach (GameObject go in objects)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
        }
        objects.Clear();
        doomed.Clear();
        timers.Clear();
        frame = 0;
        Time.time = 0f;
        Input.axes.Clear();
        // Stored preferences are wiped with the world, unlike Unity, where PlayerPrefs outlast the
        // scene and the run.
        PlayerPrefs.values.Clear();
        Shader.globals.Clear();
        loading = true;
    }

    // The scene is complete: wake everything that is active
    public static void Load()
    {
        loading = false;
        foreach (GameObject go in objects.ToArray())
            if (go.transform.parent == null)
                Wake(go);
    }

    public static void Step()
    {
        Time.time = ++frame * Time.deltaTime;
        List<MonoBehaviour> all = new List<MonoBehaviour>();
        foreach (GameObject go in objects)
            foreach (Component c in go.components)
                if (c is MonoBehaviour)
                    all.Add((MonoBehaviour)c);

        foreach (MonoBehaviour b in all)
        {
            if (b.live && !b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
        }
        // FixedUpdate runs exactly once per frame here; Unity runs it once per elapsed fixed
        // timestep, which can be zero or several times in a frame.
        foreach (MonoBehaviour b in all)
            if (b.live && b.started)
                Call(b, "FixedUpdate");
        foreach (MonoBehaviour b in all)
            if (b.live && b.started)
                Call(b, "Update");

        foreach (Timer t in timers.ToArray())
        {
            if (t.due <= Time.time + 0.001f)
            {
                timers.Remove(t);
                if (!t.target.destroyed)
                    Call(t.target, t.method);
            }
        }

        Input.released.Clear();
        foreach (Object o in doomed.ToArray())
            Kill(o);
        doomed.Clear();
    }

    internal static IEnumerable<T> Find<T>() where T : Component
    {
        foreach (GameObject go in objects.ToArray())
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (c is T && !c.destroyed)
                        yield return (T)c;
    }

    internal static void Wake(GameObject go)
    {
        if (loading || go.destroyed)
            return;
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour)
                ((MonoBehaviour)c).Sync();
        foreach (Transform child in go.transform.children.ToArray())
            Wake(child.gameObject);
    }

    internal static GameObject Clone(GameObject source, Transform parent)
    {
        GameObject clone = new GameObject(source.name);
        clone.transform.SetParent(parent);
        clone.transform.localPosition = source.transform.localPosition;
        clone.transform.localRotation = source.transform.localRotation;
        clone.layer = source.layer;
        clone.SetActive(source.activeSelf);
        foreach (Component c in source.components)
        {
            if (c is Transform)
                continue;
            Component copy = (Component)c.Copy();
            copy.gameObject = clone;
            MonoBehaviour b = copy as MonoBehaviour;
            if (b != null)
                b.awoken = b.started = b.live = false;
            clone.components.Add(copy);
        }
        foreach (Transform child in source.transform.children)
            Clone(child.gameObject, clone.transform);
        return clone;
    }

    static void Kill(Object o)
    {
        if (o.destroyed)
            return;
        GameObject go = o as GameObject;
        if (go == null)
        {
            Component c = (Component)o;
            c.gameObject.components.Remove(c);
            End(c);
            return;
        }
        foreach (Transform child in go.transform.children.ToArray())
            Kill(child.gameObject);
        if (go.transform.parent != null)
            go.transform.parent.children.Remove(go.transform);
        foreach (Component c in go.components)
            End(c);
        go.destroyed = true;
        objects.Remove(go);
    }

    static void End(Component c)
    {
        MonoBehaviour b = c as MonoBehaviour;
        if (b != null && b.live)
            Call(b, "OnDisable");
        if (b != null && b.awoken)
            Call(b, "OnDestroy");
        c.destroyed = true;
    }

    // Calls a script's message method (Awake, Update, ...) by name, if it has one
    internal static void Call(object target, string name, params object[] args)
    {
        string key = target.GetType().FullName + "." + name + args.Length;
        MethodInfo method;
        if (!methods.TryGetValue(key, out method))
        {
            for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                        method = m;
            methods[key] = method;
        }
        if (method != null)
            method.Invoke(target, args);
    }
}
}
