/*
 * Serializable snapshot of a transform's world position and Euler rotation, saved from one
 * transform and restored onto the same or another later.
 */
using UnityEngine;

[System.Serializable]
public class TransformInfo {
    public Vector3 position;
    public Vector3 rotation;
    public void SaveInfo(Transform targetTransform)
    {
        position = targetTransform.position;
        rotation = targetTransform.transform.rotation.eulerAngles;
    }
    public void LoadInfo(Transform targetTransform)
    {
        targetTransform.position = position;
        targetTransform.transform.rotation = ( Quaternion.Euler(rotation) );

    }
}
