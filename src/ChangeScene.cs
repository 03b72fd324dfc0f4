using UnityEngine;

/// <summary>
/// Scene change behind a fade: the screen darkens over the first half of fadeTime, the scene
/// loads at full black, and the screen clears over the second half. A call made while a change
/// is still running is ignored.
/// </summary>
public static class ChangeScene
{
    // The scene that was active when the last change started (Shop.Back returns there).
    public static string lastSceneName = string.Empty;

    private static FadeRunner runner;

    public static void StartChange(string sceneName, float fadeTime)
    {
        string from = Application.loadedLevelName;
        if (FadeRunner.TryPlay(ref runner, "ChangeScene", fadeTime, 0, () => Application.LoadLevel(sceneName)))
            lastSceneName = from;
    }
}
