/*
 * Holds the prefabs a road level is built from: the pool of middle tiles plus the start and end
 * tiles.
 */
using UnityEngine;

public class RoadMapLoader : MonoBehaviour {
    public GameObject[] maps;
    public GameObject startMap;
    public GameObject endMap;
}
