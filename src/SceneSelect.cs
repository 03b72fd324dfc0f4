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
    public bool[] unlocked = new bool[0];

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
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        if (keys == null)
            keys = new List<string>();
        unlocked = new bool[keys.Count];
        for (int i = 0; i < keys.Count; i++)
        {
            GDESceneDataData scene;
            Main.Sington().GetGameDate().TryGetCustom(keys[i], out scene);
            unlocked[i] = scene.isunlcok;
            if (i < sceneLocks.Length && sceneLocks[i] != null)
                sceneLocks[i].SetActive(!scene.isunlcok);
        }
    }

    /// <summary>Map button: an unlocked map becomes the chosen one; a locked one does nothing.</summary>
    public void ChooseScene(int number)
    {
        FreshScene();
        if (number < 0 || number >= unlocked.Length || !unlocked[number])
            return;
        SceneChanger.index = number;
    }
}
