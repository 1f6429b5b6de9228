// Stand-in for NGUI, the UI kit: widgets, labels, sprite animation, event delegates and tweens,
// with only the members the game calls. Tweens animate over the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text;
}

/// <summary>Counts the frames shown since the animation was last started.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int frame;

    public void Reset()
    {
        frame = 0;
    }

    public void Update()
    {
        // Advances one per Update call, whatever the frame time, whereas NGUI's sprite animation
        // steps its frames at its frames-per-second rate.
        frame++;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;
    public bool oneShot;

    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
    }

    /// <summary>Runs every delegate of the list; one-shot ones are removed first.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate each in list.ToArray())
        {
            if (each.oneShot)
            {
                list.Remove(each);
            }
            each.callback();
        }
    }
}

/// <summary>Moves a value from "from" to "to" over duration seconds after delay, then runs onFinished and removes itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration;
    /// <summary>Shapes the progress, 0 to 1; linear when null.</summary>
    public Func<float, float> ease;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float elapsed;

    protected abstract void OnUpdate(float factor);

    public void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
        OnUpdate(ease == null ? t : ease(t));
        if (t >= 1)
        {
            // Removes the tween component at the end of the frame, where NGUI only disables a
            // finished tween and keeps it on the object.
            Destroy(this);
            EventDelegate.Execute(onFinished);
        }
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        // Always adds a new component, so two tweens of one type can run on an object at once,
        // whereas NGUI's Begin reuses the object's existing tween of that type.
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        return tween;
    }

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float f)
    {
        return from + (to - from) * f;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        Vector3 angles = Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        tween.from = go.transform.localRotation.eulerAngles;
        tween.to = rot.eulerAngles;
        return tween;
    }
}

/// <summary>Fades every widget of the object and its children.</summary>
public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor)
    {
        foreach (UIWidget widget in gameObject.GetComponentsInChildren<UIWidget>())
        {
            widget.alpha = from + (to - from) * factor;
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1;
        tween.to = alpha;
        return tween;
    }
}
