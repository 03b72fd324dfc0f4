/*
 * Each frame raises the shared game rule's follow camera distanceScale to at least targetScale;
 * this script never lowers it.
 */
using UnityEngine;

public class DistanceScaleInfo : MonoBehaviour {

  public CarParkGameRule gameRule;
  public float targetScale = 1f;
  void Start()
  {
    gameRule = CarParkGameRule.instance;
  }
  void Update () {
    if(gameRule.followCamera.distanceScale < targetScale)
      gameRule.followCamera.distanceScale = targetScale;

  }
}
