/*
 * ReplaceObj spawns a copy of prefab at this object's position and rotation, under the same
 * parent; this object is left in place.
 */
using UnityEngine;

public class ReplacePrefab : MonoBehaviour {

    public GameObject prefab;
	// Use this for initialization
	void Start () {
	
	}
  public void ReplaceObj()
    {      
      GameObject copy= (GameObject)Instantiate(prefab, transform.position, transform.rotation);
        copy.transform.SetParent(transform.parent);
    }
}
