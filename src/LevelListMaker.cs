using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the level icons: copies of levelIconPrefab under this object, laid out in pages of
/// columns x rows, one page every pageWidth along x. The page count goes to pageSelect.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject levelIconPrefab;
    public PageSelect pageSelect;

    public int columns = 5;
    public int rows = 2;
    public Vector2 spacing = new Vector2(200, 200);
    public float pageWidth = 1280;
    public Vector2 startPosition = new Vector2(-400, 100);

    public List<GameObject> MakeList(int count)
    {
        int perPage = columns * rows;
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = (GameObject)Instantiate(levelIconPrefab);
            icon.name = levelIconPrefab.name + (i + 1);
            icon.transform.SetParent(transform, false);
            int page = i / perPage, column = i % perPage % columns, row = i % perPage / columns;
            icon.transform.localPosition = new Vector3(startPosition.x + page * pageWidth + column * spacing.x, startPosition.y - row * spacing.y, 0);
            icon.transform.localScale = Vector3.one;
            list.Add(icon);
        }
        if (pageSelect != null)
            pageSelect.maxPage = Mathf.Max((count + perPage - 1) / perPage, 1);
        return list;
    }
}
