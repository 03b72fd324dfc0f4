using System;
using UnityEngine;

/// <summary>
/// Daily bonus day check; the date of the last visit is kept in PlayerPrefs.
/// </summary>
public static class DailyBonusControl
{
    private const string LastDayKey = "DailyBonusLastDay";

    /// <summary>True on the first call of a calendar day, false on later calls that day.</summary>
    public static bool TodayIsFirstEnterGame()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString(LastDayKey, string.Empty) == today)
            return false;
        PlayerPrefs.SetString(LastDayKey, today);
        return true;
    }
}
