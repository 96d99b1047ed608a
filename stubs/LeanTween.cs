// Small working replacement for LeanTween, written from the project's calls: tweens run on the
// stand-in's frame loop (Host.Step) and reach their end values; easing is kept as a setting and
// the values move linearly. src/Lean.cs (namespace DentedPixel) is the project's own and untouched.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInQuad, easeShake }

public class LTDescr
{
    internal GameObject target;
    internal float duration, elapsed, delay;
    internal Action<float> apply;      // sets the tweened value at progress t in [0, 1]
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal float from, to;
    internal int pingPongLoops;
    public LeanTweenType tweenType = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType ease) { tweenType = ease; return this; }
    public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
    public LTDescr setEaseInQuad() { return setEase(LeanTweenType.easeInQuad); }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnUpdate(Action<float> action) { onUpdate = action; return this; }
    /// <summary>
    /// A count of 0 or less becomes 1 here, so a ping-pong tween always ends after that many
    /// there-and-back passes; LeanTween itself treats 0 or -1 as looping without end.
    /// </summary>
    public LTDescr setLoopPingPong(int loops) { pingPongLoops = Math.Max(1, loops); return this; }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveX(GameObject go, float to, float time) { Vector3 s = go.transform.position; return Add(go, time, t => go.transform.position = new Vector3(Lerp(s.x, to, t), go.transform.position.y, go.transform.position.z)); }
    public static LTDescr moveX(RectTransform rt, float to, float time) { Vector2 s = rt.anchoredPosition; return Add(rt.gameObject, time, t => rt.anchoredPosition = new Vector2(Lerp(s.x, to, t), rt.anchoredPosition.y)); }
    public static LTDescr moveY(GameObject go, float to, float time) { Vector3 s = go.transform.position; return Add(go, time, t => go.transform.position = new Vector3(go.transform.position.x, Lerp(s.y, to, t), go.transform.position.z)); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { Vector3 s = go.transform.localPosition; return Add(go, time, t => go.transform.localPosition = new Vector3(Lerp(s.x, to, t), go.transform.localPosition.y, go.transform.localPosition.z)); }
    public static LTDescr move(GameObject go, Vector3 to, float time) { Vector3 s = go.transform.position; return Add(go, time, t => go.transform.position = s + (to - s) * t); }
    public static LTDescr move(RectTransform rt, Vector3 to, float time) { Vector2 s = rt.anchoredPosition; return Add(rt.gameObject, time, t => rt.anchoredPosition = s + ((Vector2)to - s) * t); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { Vector3 s = go.transform.localScale; return Add(go, time, t => go.transform.localScale = s + (to - s) * t); }
    public static LTDescr scaleX(GameObject go, float to, float time) { float s = go.transform.localScale.x; return Add(go, time, t => go.transform.localScale = new Vector3(Lerp(s, to, t), go.transform.localScale.y, go.transform.localScale.z)); }
    public static LTDescr scaleY(GameObject go, float to, float time) { float s = go.transform.localScale.y; return Add(go, time, t => go.transform.localScale = new Vector3(go.transform.localScale.x, Lerp(s, to, t), go.transform.localScale.z)); }

    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr d = Add(go, time, null);
        d.apply = t => d.onUpdate?.Invoke(Lerp(from, to, t));
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        LTDescr d = Add(null, 0f, null);
        d.delay = delayTime;
        d.onComplete = callback;
        return d;
    }

    public static void cancel(GameObject go) { tweens.RemoveAll(d => d.target == (object)go); }
    public static bool isTweening(GameObject go) { return tweens.Exists(d => d.target == (object)go); }

    private static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

    private static LTDescr Add(GameObject go, float time, Action<float> apply)
    {
        var d = new LTDescr { target = go, duration = Math.Max(0f, time), apply = apply };
        tweens.Add(d);
        return d;
    }

    // HOST-SIDE: called by Host.Step once a frame.
    internal static void Tick(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (d.target is object && d.target == null) { tweens.Remove(d); continue; }
            if (d.delay > 0f) { d.delay -= dt; if (d.delay > 1e-5f) continue; }
            d.elapsed += dt;
            int legs = d.pingPongLoops > 0 ? d.pingPongLoops * 2 : 1;
            float total = d.duration * legs;
            float done = total <= 0f ? 1f : Math.Min(1f, d.elapsed / total);
            float leg = done * legs;
            int index = Math.Min(legs - 1, (int)leg);
            float t = done >= 1f ? (legs % 2 == 0 ? 0f : 1f) : leg - index;
            if (index % 2 == 1 && done < 1f) t = 1f - t;
            d.apply?.Invoke(t);
            if (done >= 1f)
            {
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }

    internal static void ResetState() { tweens.Clear(); }
}
