/*
 * Rebuilds a list of ItemBuyButton entries by cloning a hidden template under plane. Each
 * CreatList call destroys the previous clones before making one per data entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour 
{
	public RectTransform plane;
	public GameObject copyobj;

	public List<GameObject> list = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		// The template stays hidden and each clone is switched on by itself.
		copyobj.SetActive(false);
	}

	public void CreatList(List<GameDataEditor.GDEItemData> datas)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}

		list = new List<GameObject>();

		for (int i = 0; i < datas.Count; i++)
		{
			GameObject item = (GameObject)Instantiate(copyobj);
			item.transform.SetParent(plane);
			item.transform.localScale = Vector3.one;
			item.SetActive(true);

			item.GetComponent<ItemBuyButton>().LoadData(datas[i]);
			list.Add(item);
		}

	}


}
