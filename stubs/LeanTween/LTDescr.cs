// Stands in for LeanTween's LTDescr: one tween, with its ease and onComplete.
using System;
using UnityEngine;

public class LTDescr
{
    static int lastId;
    /// <summary>
    /// In this stub, ids are a plain counter from 1 across all tweens, while LeanTween's own ids
    /// pack a slot index and a counter.
    /// </summary>
    public readonly int id = ++lastId;
    internal readonly GameObject Target;
    readonly float time;
    readonly Action<float> update;
    float passed;
    Func<float, float> ease = Linear;
    Action onComplete;
    bool completed;

    internal LTDescr(GameObject target, float time, Action<float> update)
    {
        Target = target;
        this.time = time;
        this.update = update;
    }

    public LTDescr setEaseOutBack()
    {
        ease = EaseOutBack;
        return this;
    }

    public LTDescr setEaseInBack()
    {
        ease = EaseInBack;
        return this;
    }

    public LTDescr setEaseOutBounce()
    {
        ease = EaseOutBounce;
        return this;
    }

    /// <summary>
    /// On a tween already complete (time 0), the action runs at once.
    /// </summary>
    public LTDescr setOnComplete(Action onComplete)
    {
        if (completed)
        {
            onComplete();
        }
        else
        {
            this.onComplete = onComplete;
        }
        return this;
    }

    /// <summary>
    /// Moves the tween on by dt seconds; true when it has reached its end.
    /// </summary>
    internal bool Advance(float dt)
    {
        passed += dt;
        float t = Math.Min(passed / time, 1f);
        update(ease(t));
        return t >= 1f;
    }

    internal void Complete()
    {
        completed = true;
        if (onComplete != null)
        {
            Action action = onComplete;
            onComplete = null;
            action();
        }
    }

    static float Linear(float t)
    {
        return t;
    }

    static float EaseOutBack(float t)
    {
        const float s = 1.70158f;
        t -= 1f;
        return t * t * ((s + 1f) * t + s) + 1f;
    }

    static float EaseInBack(float t)
    {
        const float s = 1.70158f;
        return t * t * ((s + 1f) * t - s);
    }

    static float EaseOutBounce(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
