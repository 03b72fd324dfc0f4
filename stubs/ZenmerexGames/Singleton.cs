// Stand-in for Zenmerex Games' singleton base: GetInstance finds the component in the scene or makes one that survives scene loads.
using UnityEngine;

namespace ZenmerexGames.Common
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T GetInstance() { return LiveInstance<T>.Get(true); }
    }
}
