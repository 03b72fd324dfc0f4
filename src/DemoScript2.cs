/*
 * A MonoBehaviour whose Start and Update are both empty.
 */
using UnityEngine;
public class DemoScript2 : MonoBehaviour
{
  void Start()
  {
  
  }

  void Update()
  {  
  }
}
