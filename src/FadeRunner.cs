using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen black image kept across scene loads. TryPlay darkens it, runs an action at full
/// black, then clears it again, all on unscaled time so a paused game still fades.
/// ChangeScene and FadeEffect each keep one.
/// </summary>
public class FadeRunner : MonoBehaviour
{
    private Image screen;
    private bool isRunning;

    /// <summary>
    /// Plays a fade of time seconds (half to black, half back) on the runner kept in that field,
    /// made on first use. Returns false, starting nothing, while that runner is still fading.
    /// </summary>
    public static bool TryPlay(ref FadeRunner runner, string name, float time, float delay, Action atBlack)
    {
        if (runner == null)
        {
            GameObject go = new GameObject();
            go.name = name;
            DontDestroyOnLoad(go);
            runner = go.AddComponent<FadeRunner>();
            runner.screen = go.AddComponent<Image>();
            runner.SetAlpha(0);
        }
        if (runner.isRunning)
            return false;
        runner.isRunning = true;
        runner.StartCoroutine(runner.Run(time * 0.5f, delay, atBlack));
        return true;
    }

    IEnumerator Run(float half, float delay, Action atBlack)
    {
        for (float t = 0; t < delay; t += Time.unscaledDeltaTime)
            yield return null;

        for (float t = 0; t < half; t += Time.unscaledDeltaTime)
        {
            SetAlpha(t / half);
            yield return null;
        }
        SetAlpha(1);

        try
        {
            if (atBlack != null)
                atBlack();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        for (float t = 0; t < half; t += Time.unscaledDeltaTime)
        {
            SetAlpha(1 - t / half);
            yield return null;
        }
        SetAlpha(0);
        isRunning = false;
    }

    void SetAlpha(float alpha)
    {
        screen.color = new Color(0, 0, 0, alpha);
        screen.enabled = alpha > 0;
    }
}
