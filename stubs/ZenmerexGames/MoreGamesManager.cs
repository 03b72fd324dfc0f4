// Stand-in for Zenmerex Games' "more games" cross-promotion page: Show only records that the page was asked for.
using UnityEngine;

public class MoreGamesManager : ZenmerexGames.Common.Singleton<MoreGamesManager>
{
    /// <summary>stand-in API: how many times the page was asked for.</summary>
    public int shownCount { get; private set; }

    public void Show()
    {
        shownCount++;
        Debug.Log("More games page requested (not opened)");
    }
}
