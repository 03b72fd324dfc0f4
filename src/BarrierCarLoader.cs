using UnityEngine;
using System.Collections.Generic;
public class BarrierCarLoader : MonoBehaviour {

  public List<RandomBarrierCar> barrierCarPrefabs = new List<RandomBarrierCar>();

  public GameObject GetRandomBarrierCarPrefab(bool getCarAreaPrefab = false)
  {
    GameObject targetObj =null;
    // Range(0, Count*100) % Count always gives an index in [0, Count); an empty list throws.
    targetObj =  barrierCarPrefabs[UnityEngine.Random.Range(0,barrierCarPrefabs.Count*100) % barrierCarPrefabs.Count].gameObject;
    
    return targetObj;
  }

}
