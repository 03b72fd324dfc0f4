using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen black image kept across scene loads. Play darkens it, runs an action at full
/// black, then clears it again, all on unscaled time so a paused game still fades.
/// ChangeScene and FadeEffect each keep one.
/// </summary>
public class FadeRunner : MonoBehaviour
{
    public Image screen;
    public bool isRunning;

    public static FadeRunner Create(string name)
    {
        GameObject go = new GameObject();
        go.name = name;
        DontDestroyOnLoad(go);
        FadeRunner runner = go.AddComponent<FadeRunner>();
        runner.screen = go.AddComponent<Image>();
        runner.SetAlpha(0);
        return runner;
    }

    public void Play(float outTime, float inTime, float delay, Action atBlack)
    {
        isRunning = true;
        StartCoroutine(Run(outTime, inTime, delay, atBlack));
    }

    IEnumerator Run(float outTime, float inTime, float delay, Action atBlack)
    {
        for (float t = 0; t < delay; t += Time.unscaledDeltaTime)
            yield return null;

        for (float t = 0; t < outTime; t += Time.unscaledDeltaTime)
        {
            SetAlpha(t / outTime);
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

        for (float t = 0; t < inTime; t += Time.unscaledDeltaTime)
        {
            SetAlpha(1 - t / inTime);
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
