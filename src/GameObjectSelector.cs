/*
 * Context-menu helper that collects components of a named type under root, then narrows the
 * results by name filters. SearchType must run first to fill results; CullObjectName then drops
 * null entries and filters in order: keep only items whose parent name contains one of
 * parentKeyWords, drop items whose own name contains any selfExceptWords entry, and keep only
 * items whose name contains one of selfExpectWords. An empty keyword array skips its filter.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class GameObjectSelector : MonoBehaviour
{
  public bool includeInactive;
  public Transform root;
  public string[] parentKeyWords;
  public string[] selfExceptWords;
  public string[] selfExpectWords;
  public string targetTypeName = "GameObject";
  public List<Component> results = new List<Component>();

  [ContextMenu("SearchType")]
  public void SearchType()
  {
    if (root == null)
      return;
    results.Clear();
    results.AddRange(ExtensityMethod.GetComponentsInChildren(root.gameObject, targetTypeName, includeInactive));
  }

  [ContextMenu("CullObjectName")]
  public void CullObjectName()
  {
    ExtensityMethod.ClearNullItem<Component>(ref results);

    if (parentKeyWords.Length > 0)
      CullObjectByParentName(parentKeyWords);

    for (int i = 0; i < selfExceptWords.Length; i++)
    {
      CullObjectByExceptSelfName(selfExceptWords[i]);
    }

    if (selfExpectWords.Length > 0)
      CullObjectByExpectSelfName(selfExpectWords);
  }

  void CullObjectByExceptSelfName(string exceptWord)
  {
    // Empty or null words are skipped, since Contains with an empty string matches every name.
    if (!string.IsNullOrEmpty(exceptWord))
    {
      for (int i = 0; i < results.Count; i++)
      {
        if (results[i].name.Contains(exceptWord))
        {
          results.RemoveAt(i);
          // Stepping i back after RemoveAt rechecks the item that moved into slot i.
          i--;
        }
      }
    }
  }

  void CullObjectByParentName(string[] parentWords)
  {

    for (int i = 0; i < results.Count; i++)
    {
      // Items without a parent are kept by this filter.
      if (results[i].transform.parent != null)
      {
        bool noMatch = true;
        for (int n = 0; n < parentWords.Length; n++)
        {
          if (results[i].transform.parent.name.Contains(parentWords[n]) == true)
          {
            noMatch = false;
            break;
          }
        }

        if (noMatch)
        {
          results.RemoveAt(i);
          i--;
        }
      }
    }
  }

  void CullObjectByExpectSelfName(string[] expectWords)
  {
    for (int i = 0; i < results.Count; i++)
    {
      bool noMatch = true;
      for (int j = 0; j < expectWords.Length; j++)
      {
        if (results[i].name.Contains(expectWords[j]))
        {
          noMatch = false;
          break;
        }
      }

      if (noMatch)
      {
        results.RemoveAt(i);
        i--;
      }
    }
  }
}
