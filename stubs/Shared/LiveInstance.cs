// Part of the library replacements and service stand-ins in stubs/: a library's one live manager component, found in the scene or made on first use.
using UnityEngine;

/// <summary>
/// The live T: the one last handed out while it is alive, else the one in the scene, else a new object
/// carrying T. A fresh world (its objects destroyed) gets a new one.
/// </summary>
internal static class LiveInstance<T> where T : MonoBehaviour
{
    static T instance;

    /// <summary>keepAcrossLoads: a new object survives scene loads; name: its object's name (default the type's name).</summary>
    internal static T Get(bool keepAcrossLoads, string name = null)
    {
        if (instance == null)
        {
            instance = Object.FindObjectOfType<T>();
            if (instance == null)
            {
                GameObject go = new GameObject(name ?? typeof(T).Name);
                if (keepAcrossLoads) Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
        }
        return instance;
    }
}
