/*
 * Keeps the hierarchy order of this object's children matched to their local z. Children are
 * gathered once, shortly after start. Every frame the list is then sorted and each child's sibling
 * index is set to its place in it, so the child with the largest z comes first.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class ChangeOrderByZ : MonoBehaviour
{
    public List<Transform> children = new List<Transform>();
    void Start()
    {
        // Children are collected 0.1 seconds after Start. GetChild appends without clearing, so
        // running it again from the context menu adds duplicate entries.
        Invoke("GetChild", 0.1f);
    }

    [ContextMenu("GetChild")]
    void GetChild()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i));
        }
    }

    void Update()
    {
        FreshSiblingIndex();
    }

    [ContextMenu("FreshSiblingIndex")]
    public void FreshSiblingIndex()
    {
        ExtensityMethod.ClearNullItem(ref children);
        // The arguments are swapped to give descending order: children at z 3, 1 and 2 are ordered
        // 3, 2, 1 and get sibling indices 0, 1 and 2.
        children.Sort((a, b) => ComparentLocalPositionZ(b, a));
        for (int i = 0; i < children.Count; i++)
        {
            children[i].SetSiblingIndex(i);
        }
    }

    public int ComparentLocalPositionZ(Transform a, Transform b)
    {
        if (a.localPosition.z < b.localPosition.z)
        {
            return -1;
        }
        if (a.localPosition.z > b.localPosition.z)
        {
            return 1;
        }
        return 0;
    }
}
