/*
 * Picks one dance-person prefab at random from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeoplePrefabLoader : MonoBehaviour
{
    public List<NPCPersonControl> dancePeoplePrefabList = new List<NPCPersonControl>();

    public Component RandomDancePeoplePrefab()
    {
        // The range is Count*100, and the modulo gives each index an equal share.
        return dancePeoplePrefabList[Random.Range(0, dancePeoplePrefabList.Count * 100) % dancePeoplePrefabList.Count];
    }
}
