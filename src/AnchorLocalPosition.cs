/*
 * Scales this object's local position axis by axis with anchorValue while keeping its direct
 * children fixed in world space.
 */
using UnityEngine;

public class AnchorLocalPosition : MonoBehaviour {

  public Vector3 anchorValue = Vector3.zero;

  [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
  public void SetToAnchorPositionWithoutChangeChildren()
  {
    Vector3 oldPosition = transform.position;
    Vector3 currentPosition = transform.localPosition;
    currentPosition.x *= anchorValue.x;
    currentPosition.y *= anchorValue.y;
    currentPosition.z *= anchorValue.z;
    transform.localPosition = currentPosition;
    Vector3 changeInfo = transform.position - oldPosition;
    for (int i = 0; i < transform.childCount; i++)
    {
      Transform tempChild = transform.GetChild(i);
      // Subtracting the parent's world move puts each child back at its old world position.
      tempChild.transform.position -= changeInfo;
    }
  }
}
