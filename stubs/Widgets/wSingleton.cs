// Small working replacement of the widget library: wSingleton<T>, the find-or-create singleton of its managers.
using UnityEngine;

public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>The live instance: the one in the scene, else a new object carrying T.</summary>
    public static T Instance { get { return LiveInstance<T>.Get(false); } }
}
