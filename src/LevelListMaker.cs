using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the level icons: copies of levelIconPrefab under parent, laid out in pages of
/// columns x rows, one page every pageWidth along x. The page count goes to pageSelect.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject levelIconPrefab;
    public Transform parent;
    public PageSelect pageSelect;

    public int columns = 5;
    public int rows = 2;
    public Vector2 spacing = new Vector2(200, 200);
    public float pageWidth = 1280;
    public Vector2 startPosition = new Vector2(-400, 100);

    public List<GameObject> MakeList(int count)
    {
        if (parent == null)
            parent = transform;
        int perPage = Mathf.Max(columns * rows, 1);
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = (GameObject)Instantiate(levelIconPrefab);
            icon.name = levelIconPrefab.name + (i + 1);
            icon.transform.SetParent(parent, false);
            int page = i / perPage;
            int column = (i % perPage) % Mathf.Max(columns, 1);
            int row = (i % perPage) / Mathf.Max(columns, 1);
            icon.transform.localPosition = new Vector3(startPosition.x + page * pageWidth + column * spacing.x, startPosition.y - row * spacing.y, 0);
            icon.transform.localScale = Vector3.one;
            list.Add(icon);
        }
        if (pageSelect != null)
            pageSelect.maxPage = Mathf.Max((count + perPage - 1) / perPage, 1);
        return list;
    }
}
