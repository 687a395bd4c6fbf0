// Small working replacement for SimpleTween (outside code): a tween moves a float from its value when added
// to a target over a duration, advanced every frame by a hidden SimpleTweener object, then calls back.
namespace SimpleTween
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

public delegate void Callback();

public class Tween
{
    internal Action<float> setter;
    internal float from, to, duration, elapsed;
    internal Callback onCompleted;

    public Tween OnCompleted(Callback callback)
    {
        onCompleted = callback;
        return this;
    }
}

public class SimpleTweener : MonoBehaviour
{
    static SimpleTweener instance;
    List<Tween> tweens = new List<Tween>();

    public static Tween AddTween(Func<float> getter, Action<float> setter, float target, float duration)
    {
        if (!instance)
            instance = new GameObject("SimpleTweener").AddComponent<SimpleTweener>();
        Tween tween = new Tween { setter = setter, from = getter(), to = target, duration = duration };
        instance.tweens.Add(tween);
        return tween;
    }

    public static void RemoveTween(Tween tween)
    {
        if (instance)
            instance.tweens.Remove(tween);
    }

    void Update()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
                continue;   // removed by another tween's callback
            tween.elapsed += Time.deltaTime;
            float t = tween.duration > 0f ? tween.elapsed / tween.duration : 1f;
            tween.setter(Mathf.Lerp(tween.from, tween.to, t));
            if (t >= 1f)
            {
                tweens.Remove(tween);
                if (tween.onCompleted != null)
                    tween.onCompleted();
            }
        }
    }
}
}
