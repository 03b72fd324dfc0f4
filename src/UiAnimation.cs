using UnityEngine;

/// <summary>
/// A timed progress animation: process runs 0 -> 1 over duration seconds of unscaled time, so it
/// keeps going while the game is paused.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public float duration = 5f;

    public bool doPlay;
    public float process;

    public void StartPlay()
    {
        process = 0;
        doPlay = true;
    }

    public void Puase()
    {
        doPlay = false;
    }

    void Update()
    {
        if (!doPlay)
            return;
        process = duration > 0 ? Mathf.Clamp01(process + Time.unscaledDeltaTime / duration) : 1;
        if (process >= 1)
            doPlay = false;
    }
}
