// A stand-in for LeanTween: moveX eases a RectTransform's x on the host's frames.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType
{
    easeSpring
}

public class LTDescr
{
    internal float delay;

    // The stand-in has one ease: a spring.
    public LTDescr setEase(LeanTweenType ease)
    {
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }
}

public static class LeanTween
{
    private static MonoBehaviour runner;

    // Moves anchoredPosition3D.x from where it is to `to` over `time` seconds after the delay.
    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        if (!runner)
        {
            runner = new GameObject("LeanTween").AddComponent<MonoBehaviour>();
        }
        LTDescr tween = new LTDescr();
        runner.StartCoroutine(Move(tween, rectTransform, rectTransform.anchoredPosition3D.x, to, time));
        return tween;
    }

    private static IEnumerator Move(LTDescr tween, RectTransform rectTransform, float from, float to, float time)
    {
        for (float elapsed = 0f; elapsed < tween.delay + time;)
        {
            yield return null;
            elapsed += Time.deltaTime;
            float t = Math.Clamp((elapsed - tween.delay) / time, 0f, 1f);
            // Overshoots and settles: 0 at t = 0, exactly 1 at t = 1.
            float spring = 1f - (1f - t) * (1f - t) * MathF.Cos(t * 9f);
            rectTransform.anchoredPosition3D.x = t < 1f ? from + (to - from) * spring : to;
        }
    }
}
