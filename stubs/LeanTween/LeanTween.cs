// Stands in for LeanTween (the tween library): the tweens src/ starts, run once a frame by the engine.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        return scale(rectTransform.gameObject, to, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        Vector3 from = transform.localScale;
        return Add(gameObject, time, t => transform.localScale = from + (to - from) * t);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return Tween(gameObject, transform.localScale.x, to, time, x => transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z));
    }

    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        return Tween(rectTransform.gameObject, rectTransform.anchoredPosition.x, to, time, x => rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return Tween(gameObject, transform.position.x, to, time, x => transform.position = new Vector3(x, transform.position.y, transform.position.z));
    }

    public static LTDescr moveY(RectTransform rectTransform, float to, float time)
    {
        return Tween(rectTransform.gameObject, rectTransform.anchoredPosition.y, to, time, y => rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, y));
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return Tween(gameObject, transform.position.y, to, time, y => transform.position = new Vector3(transform.position.x, y, transform.position.z));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return Tween(gameObject, transform.localPosition.x, to, time, x => transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z));
    }

    /// <summary>
    /// Fades the Image, Text and SpriteRenderer the object has (TryGetComponent, so none is added),
    /// each from its own alpha.
    /// </summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        GameObject gameObject = rectTransform.gameObject;
        Action<float> update = t => { };
        if (gameObject.TryGetComponent(out Image image))
            update += Between(image.color.a, to, a => image.color = WithAlpha(image.color, a));
        if (gameObject.TryGetComponent(out Text text))
            update += Between(text.color.a, to, a => text.color = WithAlpha(text.color, a));
        if (gameObject.TryGetComponent(out SpriteRenderer spriteRenderer))
            update += Between(spriteRenderer.color.a, to, a => spriteRenderer.color = WithAlpha(spriteRenderer.color, a));
        return Add(gameObject, time, update);
    }

    public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
    {
        GameObject gameObject = rectTransform.gameObject;
        Action<float> update = t => { };
        if (gameObject.TryGetComponent(out Text text))
            update = Between(text.color.a, to, a => text.color = WithAlpha(text.color, a));
        return Add(gameObject, time, update);
    }

    public static void cancel(int uniqueId)
    {
        tweens.RemoveAll(tween => tween.id == uniqueId);
    }

    /// <summary>
    /// Stand-in hook: the engine calls this once a frame with the scaled delta time.
    /// </summary>
    internal static void Tick(float dt)
    {
        // A copy, since onComplete may start new tweens (they wait for the next frame).
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
            {
                continue;
            }
            if (tween.Target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.Advance(dt))
            {
                tweens.Remove(tween);
                tween.Complete();
            }
        }
    }

    /// <summary>
    /// Stand-in hook: drops every tween.
    /// </summary>
    internal static void Clear()
    {
        tweens.Clear();
    }

    static LTDescr Add(GameObject target, float time, Action<float> update)
    {
        LTDescr tween = new LTDescr(target, time, update);
        // In this stub, a tween of zero or negative time is finished before Add returns, so an
        // onComplete chained after it runs at once. LeanTween itself completes tweens in its
        // per-frame update.
        if (time <= 0f)
        {
            update(1f);
            tween.Complete();
        }
        else
        {
            tweens.Add(tween);
        }
        return tween;
    }

    /// <summary>
    /// A tween of one value from its value at the start.
    /// </summary>
    static LTDescr Tween(GameObject target, float from, float to, float time, Action<float> set)
    {
        return Add(target, time, Between(from, to, set));
    }

    static Action<float> Between(float from, float to, Action<float> set)
    {
        return t => set(from + (to - from) * t);
    }

    static Color WithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
