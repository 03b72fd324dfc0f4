/*
 * Stores separate prefab lists for police and other people and returns a random prefab from the
 * list chosen by isPolice.
 */
using UnityEngine;

using System.Collections.Generic;

public class CharacterLoader : MonoBehaviour
{
  public List<GameObject> policePrefabList = new List<GameObject>();
  public List<GameObject> peoplePrefabList = new List<GameObject>();

  public GameObject GetRandomPrefab(bool isPolice)
  {
    // Same Count*100 modulo pattern, so the chosen list must be non-empty.
    if (isPolice)
      return policePrefabList[ UnityEngine.Random.Range( 0,policePrefabList.Count * 100) % policePrefabList.Count];
    else
      return peoplePrefabList[ UnityEngine.Random.Range( 0,peoplePrefabList.Count * 100) % peoplePrefabList.Count];
  }
}
