using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A timed progress animation: process runs 0 -> 1 over duration seconds of unscaled time (it
/// keeps going while the game is paused) and fills the optional image.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public float duration = 5f;
    public Image fillImage;
    // fill shrinks from 1 to 0 instead of growing
    public bool countDown = true;

    public bool doPlay;
    public float process;

    public void StartPlay()
    {
        process = 0;
        doPlay = true;
        Fresh();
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
        Fresh();
    }

    void Fresh()
    {
        if (fillImage != null)
            fillImage.fillAmount = countDown ? 1 - process : process;
    }
}
