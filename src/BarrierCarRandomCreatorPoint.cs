/*
 * Acts as a one-shot spawn point: after an optional delay it records its own transform,
 * instantiates a random barrier car from barrierCarLoader at that pose under the same parent,
 * snaps the car to the ground, then destroys itself.
 */
using UnityEngine;
public class BarrierCarRandomCreatorPoint : MonoBehaviour
{
  public LayerMask groundLayer;
  public BarrierCarLoader barrierCarLoader;
  public int groundDetectOffset = 1;
  public TransformInfo currentTransformInfo = new TransformInfo();
  public float createdWithDelay = 0.2f;

  void Start()
  {
    if (createdWithDelay > 0f)
      Invoke("Init", createdWithDelay);
    else
      Init();
  }

  void Init()
  {
    CreateBarrierCar();
    // The point is removed once its car exists; the car survives because it is parented to this
    // point's parent, not to the point.
    Destroy(gameObject);
  }

  [ContextMenu("CreateBarrierCar")]
  public void CreateBarrierCar()
  {
    
    currentTransformInfo.SaveInfo(transform);
    InstantiateBarrierCar(currentTransformInfo, barrierCarLoader.GetRandomBarrierCarPrefab());
  }

  public GameObject InstantiateBarrierCar(TransformInfo targetInfo, GameObject targetPrefab)
  {
    GameObject tempTargetObj = null;
    
    if (tempTargetObj == null)
      tempTargetObj = (GameObject)GameObject.Instantiate(targetPrefab);

    tempTargetObj.transform.parent = transform.parent;
    tempTargetObj.transform.rotation = Quaternion.Euler(targetInfo.rotation);
    tempTargetObj.transform.position = targetInfo.position  ;

    tempTargetObj.transform.position = SetGroundPosition.GetGroundPosition(tempTargetObj.transform.position, groundDetectOffset, (int)groundLayer);

    return tempTargetObj;
  }
}
