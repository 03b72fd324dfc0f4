// Small working replacement of the widget library: wSingleton<T>, the find-or-create singleton of its managers.
using UnityEngine;

public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    /// <summary>The live instance: the one in the scene, else a new object carrying T.</summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
