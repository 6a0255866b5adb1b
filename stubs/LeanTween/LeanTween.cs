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
        Vector3 from = rectTransform.localScale;
        return Add(rectTransform.gameObject, time, t => rectTransform.localScale = from + (to - from) * t);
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
        float from = transform.localScale.x;
        return Add(gameObject, time, t =>
        {
            Vector3 scale = transform.localScale;
            scale.x = from + (to - from) * t;
            transform.localScale = scale;
        });
    }

    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        float from = rectTransform.anchoredPosition.x;
        return Add(rectTransform.gameObject, time, t =>
        {
            Vector2 position = rectTransform.anchoredPosition;
            position.x = from + (to - from) * t;
            rectTransform.anchoredPosition = position;
        });
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.position.x;
        return Add(gameObject, time, t =>
        {
            Vector3 position = transform.position;
            position.x = from + (to - from) * t;
            transform.position = position;
        });
    }

    public static LTDescr moveY(RectTransform rectTransform, float to, float time)
    {
        float from = rectTransform.anchoredPosition.y;
        return Add(rectTransform.gameObject, time, t =>
        {
            Vector2 position = rectTransform.anchoredPosition;
            position.y = from + (to - from) * t;
            rectTransform.anchoredPosition = position;
        });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.position.y;
        return Add(gameObject, time, t =>
        {
            Vector3 position = transform.position;
            position.y = from + (to - from) * t;
            transform.position = position;
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = transform.localPosition.x;
        return Add(gameObject, time, t =>
        {
            Vector3 position = transform.localPosition;
            position.x = from + (to - from) * t;
            transform.localPosition = position;
        });
    }

    /// <summary>
    /// Fades the Image, Text and SpriteRenderer the object has (TryGetComponent, so none is added),
    /// each from its own alpha.
    /// </summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        GameObject gameObject = rectTransform.gameObject;
        Action<float> update = null;

        Image image;
        if (gameObject.TryGetComponent<Image>(out image))
        {
            float from = image.color.a;
            update += t => image.color = WithAlpha(image.color, from + (to - from) * t);
        }
        Text text;
        if (gameObject.TryGetComponent<Text>(out text))
        {
            float from = text.color.a;
            update += t => text.color = WithAlpha(text.color, from + (to - from) * t);
        }
        SpriteRenderer spriteRenderer;
        if (gameObject.TryGetComponent<SpriteRenderer>(out spriteRenderer))
        {
            float from = spriteRenderer.color.a;
            update += t => spriteRenderer.color = WithAlpha(spriteRenderer.color, from + (to - from) * t);
        }

        return Add(gameObject, time, update ?? (t => { }));
    }

    public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
    {
        GameObject gameObject = rectTransform.gameObject;
        Text text;
        if (!gameObject.TryGetComponent<Text>(out text))
        {
            return Add(gameObject, time, t => { });
        }
        float from = text.color.a;
        return Add(gameObject, time, t => text.color = WithAlpha(text.color, from + (to - from) * t));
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

    static Color WithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
