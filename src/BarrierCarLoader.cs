/*
 * Returns the GameObject of a randomly chosen barrier car prefab.
 */
using UnityEngine;
using System.Collections.Generic;
public class BarrierCarLoader : MonoBehaviour {

  public List<RandomBarrierCar> barrierCarPrefabs = new List<RandomBarrierCar>();

  public GameObject GetRandomBarrierCarPrefab(bool getCarAreaPrefab = false)
  {
    // Range(0, Count*100) % Count yields 0..Count-1; with 3 prefabs, a roll of 157 maps to index
    // 1.
    return barrierCarPrefabs[UnityEngine.Random.Range(0,barrierCarPrefabs.Count*100) % barrierCarPrefabs.Count].gameObject;
  }

}
