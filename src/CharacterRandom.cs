/*
 * On Awake replaces this placeholder with a random police or people prefab from characterLoader,
 * copying its parent, scale, rotation, position and name, then destroys the placeholder.
 */
using UnityEngine;
public class CharacterRandom : MonoBehaviour
{
  public CharacterLoader characterLoader;
  public bool isPolice = true;

  void Awake()
  {
    InstantiateMissionPoint(transform, characterLoader.GetRandomPrefab(isPolice));
    Destroy(gameObject);
  }

  public GameObject InstantiateMissionPoint(Transform targetTransform, GameObject targetPrefab)
  {
    GameObject tempTargetObj = null;
    
    if (tempTargetObj == null)
      tempTargetObj = (GameObject)GameObject.Instantiate(targetPrefab);

    // Parent is set first so the copied local scale is relative to the same parent as the
    // placeholder's.
    tempTargetObj.transform.parent = targetTransform.parent;
    tempTargetObj.transform.localScale = targetTransform.localScale;
    tempTargetObj.transform.rotation = targetTransform.rotation;
    tempTargetObj.transform.position = targetTransform.position;
    tempTargetObj.name = targetTransform.name;
    return tempTargetObj;
  }
}
