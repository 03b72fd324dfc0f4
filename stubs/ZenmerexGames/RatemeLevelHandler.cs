// Replacement for Zenmerex Games' rate-me level counter: the number of played levels, kept in PlayerPrefs.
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

        /// <summary>Counts one more played level.</summary>
        public static void CountPlayedLevel()
        {
            PlayerPrefs.SetInt(PlayedLevelsKey, PlayedLevelCount() + 1);
            PlayerPrefs.Save();
        }
    }
}
