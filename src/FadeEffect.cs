using UnityEngine;

/// <summary>
/// Screen fades around an action: the screen darkens over the first half of the time, the action
/// runs at full black, and the screen clears over the second half. A call made while a fade is
/// still running is ignored (Loading asks for its scene change every frame).
/// </summary>
public static class FadeEffect
{
    private static FadeRunner runner;

    /// <summary>Sends method to target at full black, after delay seconds.</summary>
    public static void DoFade(float time, GameObject target, string method, float delay)
    {
        FadeRunner.TryPlay(ref runner, "FadeEffect", time, delay, () =>
        {
            if (target != null)
                target.SendMessage(method);
        });
    }

    public static void DoChangeScene(string scene, float time)
    {
        FadeRunner.TryPlay(ref runner, "FadeEffect", time, 0, () => Application.LoadLevel(scene));
    }
}
