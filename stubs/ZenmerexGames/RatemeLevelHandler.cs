// Stand-in for Zenmerex Games' rate-me level counter: the number of played levels, kept in PlayerPrefs.
using UnityEngine;

namespace ZenmerexGames.Rateme
{
    public class RatemeLevelHandler
    {
        const string PlayedLevelsKey = "Rateme_PlayedLevelCount";

        public static int PlayedLevelCount()
        {
            return PlayerPrefs.GetInt(PlayedLevelsKey, 0);
        }

        /// <summary>stand-in API: sets the number of played levels.</summary>
        public static void SetPlayedLevelCount(int count)
        {
            PlayerPrefs.SetInt(PlayedLevelsKey, count);
            PlayerPrefs.Save();
        }
    }
}
