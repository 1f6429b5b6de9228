/*
 * Static helpers that return the tween they act on, so calls chain from the inside out: a Tween
 * call starts a tween on the object, FromA, Delay and the Ease methods set fields on it, and
 * AnimateAndThen attaches what runs when it finishes. The overlay presenters create a new object
 * under a layer found by name, so those layers must exist first.
 */
using System;
using FiveRocksUnity;
using UnityEngine;

/// <summary>
/// Base of the menu scripts: child look-up, colours, tweens with their easing curves, overlays
/// and buttons.
/// </summary>
[System.Serializable]
public class MenuMonoBehaviour : MonoBehaviour
{
    public static GameObject GetChild(GameObject g, string name)
    {
        // Transform.Find gives null for a missing child, and then .gameObject throws.
        return g.transform.Find(name).gameObject;
    }

    /// <summary>
    /// Adds d to the depth of every widget of g and its children.
    /// </summary>
    public static void AdjustDepth(GameObject g, int d)
    {
        foreach (UIWidget widget in g.GetComponentsInChildren<UIWidget>())
        {
            widget.depth += d;
        }
    }

    public static Color RGB(int rgb)
    {
        // Each byte becomes a channel from 0 to 1 and alpha is 1; e.g. 0xFF8000 gives (1, 128/255
        // ≈ 0.502, 0).
        return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f);
    }

    public static TweenScale TweenS(GameObject g, float duration, float scale)
    {
        return TweenScale.Begin(g, duration, Vector3.one * scale);
    }

    public static TweenScale TweenSY(GameObject g, float duration, float y)
    {
        // Keeps the current x and z scale, so only y is animated.
        Vector3 scale = g.transform.localScale;
        return TweenScale.Begin(g, duration, new Vector3(scale.x, y, scale.z));
    }

    public static TweenRotation TweenR(GameObject g, float duration, float angle)
    {
        return TweenRotation.Begin(g, duration, Quaternion.Euler(0, 0, angle));
    }

    public static TweenAlpha TweenA(GameObject g, float duration, float alpha)
    {
        return TweenAlpha.Begin(g, duration, alpha);
    }

    public static TweenPosition TweenP(GameObject g, float duration, float x, float y)
    {
        // Keeps the current z, so only x and y move.
        return TweenPosition.Begin(g, duration, new Vector3(x, y, g.transform.localPosition.z));
    }

    public static TweenAlpha FromA(TweenAlpha tween, float alpha)
    {
        // Sets the start alpha after Begin, so the tween starts from this value and not the
        // current one.
        tween.from = alpha;
        return tween;
    }

    public static UITweener Delay(UITweener tween, float delay)
    {
        // Returns UITweener, so FromA, which needs a TweenAlpha, must be applied before Delay or
        // an Ease in a chain.
        tween.delay = delay;
        return tween;
    }

    public static UITweener EaseOutBack(UITweener tween)
    {
        // Overshoots past 1 before settling; at t = 0 this gives 1 − 2.70158 + 1.70158 = 0, and at
        // t = 1 exactly 1.
        return Ease(tween, t => 1 + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2));
    }

    public static UITweener EaseInBack(UITweener tween)
    {
        // Dips below 0 first; at t = 0.5 it gives 0.3377 − 0.4254 ≈ −0.088.
        return Ease(tween, t => 2.70158f * t * t * t - 1.70158f * t * t);
    }

    public static UITweener EaseInCubic(UITweener tween)
    {
        return Ease(tween, t => t * t * t);
    }

    public static UITweener EaseInExpo(UITweener tween)
    {
        // At t = 0 the formula would give 2^−10 ≈ 0.001, so 0 is returned exactly.
        return Ease(tween, t => t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10));
    }

    public static UITweener EaseOutCubic(UITweener tween)
    {
        return Ease(tween, t => 1 - (float)Math.Pow(1 - t, 3));
    }

    public static UITweener EaseOutElastic(UITweener tween)
    {
        // The ends are returned as given, so the curve starts at exactly 0 and ends at exactly 1.
        return Ease(tween, t => t == 0 || t == 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1));
    }

    public static UITweener EaseOutSine(UITweener tween)
    {
        return Ease(tween, t => (float)Math.Sin(t * Math.PI / 2));
    }

    public static UITweener EaseInOutSine(UITweener tween)
    {
        return Ease(tween, t => (float)(1 - Math.Cos(Math.PI * t)) / 2);
    }

    private static UITweener Ease(UITweener tween, Func<float, float> curve)
    {
        // Replaces any curve set before, so the last Ease in a chain wins.
        tween.ease = curve;
        return tween;
    }

    /// <summary>
    /// Runs f when the tween finishes.
    /// </summary>
    public static void AnimateAndThen(UITweener tween, bool oneShot, CompilerGenerated.VoidAction f)
    {
        // The adapter turns f into the tween's finish callback; oneShot is passed to
        // EventDelegate.Add.
        EventDelegate.Add(tween.onFinished, CompilerGenerated.EventCallbackAdapter.Adapt(f), oneShot);
    }

    /// <summary>
    /// A new object named after T under OverlayLayer, with T on it.
    /// </summary>
    public T PresentOverlay<T>() where T : OverlayBase, new()
    {
        return PresentIn<T>("OverlayLayer");
    }

    public T PresentPuzzleOverlay<T>(System.Action<T> configure) where T : PuzzleOverlayBase, new()
    {
        T overlay = PresentIn<T>("PuzzleOverlayLayer");
        // configure receives the new overlay as soon as the component is added, and the same
        // overlay is returned.
        configure(overlay);
        return overlay;
    }

    private static T PresentIn<T>(string layer) where T : OverlayBase, new()
    {
        GameObject g = new GameObject(typeof(T).Name);
        // A missing layer makes Find return null and this line throw.
        g.transform.parent = GameObject.Find(layer).transform;
        return g.AddComponent<T>();
    }

    public static MenuButton AsButton(GameObject g)
    {
        // Gives null when g has no MenuButton.
        return g.GetComponent<MenuButton>();
    }

    public static void SetWidgetActive(GameObject g, bool active)
    {
        g.SetActive(active);
    }

    public static PuzzleController GetPuzzleController()
    {
        return GameObject.Find("PuzzleController").GetComponent<PuzzleController>();
    }

    public static void SendPlayLog(string text)
    {
        // The text is sent as a "PlayLog" event, with the other arguments null or 0.
        FiveRocks.TrackEvent("PlayLog", text, null, null, 0);
    }
}
