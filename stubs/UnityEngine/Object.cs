// Plain stand-in for the Unity engine (UnityEngine): objects, components and transforms, only the members
// that the game calls. Not Unity's code; it runs the scene as Unity would for the host and the tests.
namespace UnityEngine
{
    using System.Collections.Generic;

public class Object
{
    internal bool destroyed;

    public string name { get; set; }

    // A destroyed object counts as false, as in Unity
    public static implicit operator bool(Object o)
    {
        return (object)o != null && !o.destroyed;
    }

    internal object Copy()
    {
        return MemberwiseClone();
    }

    // Clones the whole hierarchy of a GameObject or of a component's GameObject, with its components
    public static T Instantiate<T>(T original) where T : Object
    {
        Component component = original as Component;
        GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
        GameObject clone = World.Clone(source, null);
        World.Wake(clone);
        if (component == null)
            return (T)(Object)clone;
        return (T)(Object)clone.components[source.components.IndexOf(component)];
    }

    // Destroyed at the end of the frame
    public static void Destroy(Object o)
    {
        World.doomed.Add(o);
    }

    public static T FindObjectOfType<T>() where T : Component
    {
        foreach (T found in World.Find<T>())
            return found;
        return null;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    bool active = true;

    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        World.objects.Add(this);
        AddComponent<Transform>();
    }

    public Transform transform { get { return (Transform)components[0]; } }
    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

    public static GameObject Find(string name)
    {
        foreach (Transform t in World.Find<Transform>())
            if (t.gameObject.name == name)
                return t.gameObject;
        return null;
    }

    public void SetActive(bool value)
    {
        active = value;
        World.Wake(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        World.Wake(this);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        foreach (Component c in components)
            if (c is T && !c.destroyed)
                return (T)c;
        return null;
    }

    public T GetComponentInParent<T>() where T : Component
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            T found = t.gameObject.GetComponent<T>();
            if (found != null)
                return found;
        }
        return null;
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
    {
        List<T> found = new List<T>();
        Collect(found, includeInactive);
        return found.ToArray();
    }

    void Collect<T>(List<T> found, bool includeInactive) where T : Component
    {
        if (!includeInactive && !activeInHierarchy)
            return;
        foreach (Component c in components)
            if (c is T && !c.destroyed)
                found.Add((T)c);
        foreach (Transform child in transform.children)
            child.gameObject.Collect(found, includeInactive);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
    {
        return gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    // Calls the method on every behaviour of this GameObject that has it
    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
        // The options argument is ignored here, so a call that no component answers passes
        // silently even with RequireReceiver, while Unity logs an error.
        foreach (Component c in gameObject.components.ToArray())
            World.Call(c, methodName, value);
    }
}

public class Behaviour : Component
{
    /// <summary>
    /// Unity's isActiveAndEnabled also needs the behaviour's enabled flag. This stub has no such
    /// flag, so only destruction and the hierarchy's activity decide it.
    /// </summary>
    public bool isActiveAndEnabled { get { return !destroyed && gameObject.activeInHierarchy; } }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started, live;

    public void Invoke(string methodName, float time)
    {
        World.timers.Add(new World.Timer { target = this, method = methodName, due = Time.time + time });
    }

    // Awake once it is first active in the hierarchy, OnEnable/OnDisable as it comes and goes
    internal void Sync()
    {
        bool active = isActiveAndEnabled;
        if (active && !awoken)
        {
            awoken = true;
            World.Call(this, "Awake");
        }
        if (active != live)
        {
            live = active;
            World.Call(this, active ? "OnEnable" : "OnDisable");
        }
    }
}

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent { get; private set; }
    public int childCount { get { return children.Count; } }

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
        set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
    }

    public Quaternion rotation
    {
        get { return parent == null ? localRotation : parent.rotation * localRotation; }
        set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
    }

    public Vector3 localEulerAngles
    {
        get { return localRotation.eulerAngles; }
        set { localRotation = Quaternion.Euler(value); }
    }

    public Transform GetChild(int index) { return children[index]; }

    // Keeps the world position and rotation
    public void SetParent(Transform newParent)
    {
        Vector3 pos = position;
        Quaternion rot = rotation;
        if (parent != null)
            parent.children.Remove(this);
        parent = newParent;
        if (newParent != null)
            newParent.children.Add(this);
        position = pos;
        rotation = rot;
        World.Wake(gameObject);
    }

    /// <summary>
    /// Unity's TransformPoint also applies the transform's scale. These transforms have no scale,
    /// so a point is only rotated and moved.
    /// </summary>
    public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

    public void Translate(Vector3 translation) { position = position + rotation * translation; }

    public void Rotate(Vector3 axis, float angle, Space relativeTo)
    {
        Quaternion turn = Quaternion.AngleAxis(angle, axis);
        if (relativeTo == Space.Self)
            localRotation = localRotation * turn;
        else
            rotation = turn * rotation;
    }
}
}
