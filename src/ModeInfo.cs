using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// Story or free mode. The flags live in PlayerPrefs under the key strings below; free mode opens
/// once bought or once the levels' stars reach UserData.FreeModeUnockStarNumber.
/// </summary>
public class ModeInfo
{
    private static ModeInfo singleton;

    // PlayerPrefs keys, 1 = yes
    public readonly string IsFreeMode = "IsFreeMode";
    public readonly string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public readonly string FreeModeIsUnLock = "FreeModeIsUnLock";

    public static ModeInfo GetSingleton()
    {
        if (singleton == null)
            singleton = new ModeInfo();
        return singleton;
    }

    public bool IsInFreeMode()
    {
        return PlayerPrefs.GetInt(IsFreeMode, 0) == 1;
    }

    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 1
            || NowStarNumber() >= Main.Singleton().GetUserData().FreeModeUnockStarNumber;
    }

    /// <summary>True while free mode is open but has never been entered.</summary>
    public bool ShowCanPlayFreeMode()
    {
        return UnlockFreeMode() && PlayerPrefs.GetInt(HaveEnteredFreeMode, 0) == 0;
    }

    /// <summary>Stars earned over all levels.</summary>
    public int NowStarNumber()
    {
        List<string> keys = Main.Singleton().GetKeysBySchema("LevelData");
        int stars = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            GDELevelDataData level;
            Main.Singleton().GetGameDate().TryGetCustom(keys[i], out level);
            stars += level.nowStars;
        }
        return stars;
    }
}
