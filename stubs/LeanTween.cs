// Stand-in for the LeanTween tweening library (not served by a package registry): alpha tweens of
// an LTRect that run on the engine's frames, ease for real and call their completion.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutQuad, easeInCirc }

public class LTRect
{
    private readonly Rect area;
    public float alpha = 1;

    public LTRect(float x, float y, float width, float height)
    {
        area = new Rect(x, y, width, height);
    }

    /// <summary>Reading the rect to draw with hands its alpha to GUI.color, so what is drawn fades.</summary>
    public Rect rect
    {
        get
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            return area;
        }
    }
}

public class LTDescr
{
    internal LTRect target;
    internal float from, to, time, passed;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>Tweens the rect's alpha from where it is now to the given value over the given seconds.</summary>
    public static LTDescr alpha(LTRect ltRect, float to, float time)
    {
        LTDescr tween = new LTDescr { target = ltRect, from = ltRect.alpha, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    internal static void Reset() => tweens.Clear();

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.passed += deltaTime;
            float t = Math.Min(1, tween.passed / tween.time);
            float eased = tween.ease == LeanTweenType.easeInCirc ? 1 - (float)Math.Sqrt(1 - t * t) : 1 - (1 - t) * (1 - t);
            tween.target.alpha = tween.from + (tween.to - tween.from) * eased;
            if (t >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
