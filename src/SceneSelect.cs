using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Map choice. sceneLocks[i] is the lock shown over map i (SceneData keys in order) while that
/// map is locked; FreshScene re-reads the saved unlock flags, e.g. after a map is bought.
/// </summary>
public class SceneSelect : MonoBehaviour
{
    public static SceneSelect _instance;

    public GameObject[] sceneLocks = new GameObject[0];

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        FreshScene();
    }

    public void FreshScene()
    {
        List<string> keys = Main.Singleton().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count && i < sceneLocks.Length; i++)
        {
            if (sceneLocks[i] != null)
                sceneLocks[i].SetActive(!IsUnlocked(keys[i]));
        }
    }

    /// <summary>Map button: an unlocked map becomes the chosen one; a locked one does nothing.</summary>
    public void ChooseScene(int number)
    {
        List<string> keys = Main.Singleton().GetKeysBySchema("SceneData");
        if (number >= 0 && number < keys.Count && IsUnlocked(keys[number]))
            SceneChanger.index = number;
    }

    static bool IsUnlocked(string key)
    {
        GDESceneDataData scene;
        Main.Singleton().GetGameDate().TryGetCustom(key, out scene);
        return scene.isunlcok;
    }
}
