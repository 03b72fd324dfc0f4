/*
 * Replaces this placeholder object with a skin model in the Garage scene. It loads the
 * "Skin/"+type prefab from Resources and reads the entry for SceneChanger.index. It then either
 * just removes the placeholder or spawns a random model from that entry at the same position,
 * rotation, parent and scale.
 */
using UnityEngine;

public class ItemSkin : MonoBehaviour
{
    public string type = "Tree";
    public static ItemSkin loadSkinItem;

    public ItemSkinMember[] skinList;

    void Start()
    {
        if(Application.loadedLevelName=="Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
    }

    public void ChangeSkin(int index)
    {
        // loadSkinItem is static, so it holds the prefab component last loaded by any instance.
        loadSkinItem = (Resources.Load<GameObject>("Skin/" + type)).GetComponent<ItemSkin>();
        // density is the chance of keeping the item. With density 0.3, a roll of 0.5 destroys the
        // placeholder and a roll of 0.2 spawns a model; a density of 1 or more always spawns.
        if (Random.Range(0,1f)>loadSkinItem.skinList[index].density)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            GameObject newItem = (GameObject)Instantiate(loadSkinItem.skinList[index].GetNewItem(), transform.position, transform.rotation);
            newItem.transform.parent = transform.parent;
            newItem.transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }
}

[System.Serializable]
public class ItemSkinMember
{
    public string skinName;
    public GameObject[] skinList;
    public float density = 1;

    public GameObject GetNewItem()
    {
        // The integer range leaves out its upper bound, so any model in skinList can be picked.
        return skinList[Random.Range(0,skinList.Length)];
    }
}
