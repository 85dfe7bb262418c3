// Replacement for LeanTween (outside code that no registry serves): only the calls that src/ makes.
// The tweening is real: a value goes from where it is to the target over the duration in game time,
// with the ease applied, driven each frame by a hidden LeanTween behaviour of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This enum has only five ease types, where LeanTween has many more; Ease treats any value without
/// its own case as linear.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad }

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal Action<Vector3> apply;
    internal float duration, elapsed;
    internal LeanTweenType tweenType = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    internal float Ease(float t) => tweenType switch
    {
        LeanTweenType.easeInQuad => t * t,
        LeanTweenType.easeOutQuad => t * (2f - t),
        LeanTweenType.easeInOutQuad => t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t),
        _ => t
    };
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static bool isTweening(GameObject gameObject) => tweens.Exists(t => ReferenceEquals(t.target, gameObject) && t.target);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, gameObject.transform.localPosition, to, time, v => gameObject.transform.localPosition = v);

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var from = gameObject.transform.localPosition;
        return Add(gameObject, from, new Vector3(from.x, to, from.z), time, v => gameObject.transform.localPosition = v);
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        var from = rectTrans.localPosition;
        return Add(rectTrans.gameObject, from, new Vector3(to, from.y, from.z), time, v => rectTrans.localPosition = v);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, gameObject.transform.localScale, to, time, v => gameObject.transform.localScale = v);

    static LTDescr Add(GameObject target, Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
    {
        if (!runner) runner = new GameObject("LeanTween").AddComponent<LeanTween>();
        var tween = new LTDescr { target = target, from = from, to = to, duration = duration, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (!tween.target)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += Time.deltaTime;
            float t = tween.duration > 0f ? tween.elapsed / tween.duration : 1f;
            tween.apply(t >= 1f ? tween.to : tween.from + (tween.to - tween.from) * tween.Ease(t));
            if (t >= 1f) tweens.Remove(tween);
        }
    }
}
