/*
 * Looks up components by type name under this object, storing the first match in current and all
 * matches in list; it runs once at Start and again from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class DemoScript1 : MonoBehaviour
{

  public bool includeInactive;
  public string targetTypeName;
  public Component current;
  public List<Component> list = new List<Component>();

  void Start()
  {
    GetComponentList();
  }

  [ContextMenu("GetComponentList")]
  public void GetComponentList()
  {
    
    current = ExtensityMethod.GetComponentInChildren(gameObject, targetTypeName, includeInactive);
    list = ExtensityMethod.GetComponentsInChildren(gameObject, targetTypeName, includeInactive);
  }

  void Update()
  {
   
  }
}
