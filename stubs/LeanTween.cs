// Stand-in for the LeanTween tween library: move (world position) and scale (localScale) over scaled
// time, with setSpeed and setOnComplete. The engine stand-in advances the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween descriptors advanced by LeanTween.Update, which moves each one's position or scale
/// linearly from the value it had when the tween was made. The stub has no setEase, unlike
/// LeanTween, whose tweens can take an easing curve.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal bool isScale;
    internal Vector3 from, to;
    internal float duration, elapsed;
    internal Action onComplete;
    internal bool done;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>The duration becomes the distance divided by the speed.</summary>
    public LTDescr setSpeed(float speed)
    {
        duration = Vector3.Distance(from, to) / speed;
        return this;
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return add(new LTDescr { target = gameObject, from = gameObject.transform.position, to = to, duration = time });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return add(new LTDescr { target = gameObject, isScale = true, from = gameObject.transform.localScale, to = to, duration = time });
    }

    /// <summary>Drops the object's tweens without their callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens)
        {
            if (ReferenceEquals(tween.target, gameObject)) tween.done = true;
        }
        tweens.RemoveAll(t => t.done);
    }

    private static LTDescr add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.done) continue;
            if (tween.target == null)
            {
                tween.done = true;
                continue;
            }
            tween.elapsed += deltaTime;
            float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
            Vector3 value = Vector3.Lerp(tween.from, tween.to, t);
            if (tween.isScale) tween.target.transform.localScale = value;
            else tween.target.transform.position = value;
            if (t < 1f) continue;
            tween.done = true;
            if (tween.onComplete != null) Engine.Guard(tween.onComplete);
        }
        tweens.RemoveAll(t => t.done);
    }
}
