/*
 * Turns a UI press into an analog input clamped to 0..1: while the pointer is down it rises by
 * sensitivity per second, otherwise it falls; with sensitivity 3 it saturates in about 0.33
 * seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour,IPointerUpHandler,IPointerDownHandler {

  public float input = 0f;

  bool pressing = false; 

  public float sensitivity = 3f; 

  public void OnPointerDown(PointerEventData eventData)
  {

    pressing = true;

  }

  public void OnPointerUp(PointerEventData eventData)
  {

    pressing = false;

  }

  void Update()
  {

    if (pressing)
      input += Time.deltaTime * sensitivity;
    else
      input -= Time.deltaTime * sensitivity;

    if (input < 0f)
      input = 0f;
    if (input > 1f)
      input = 1f;

  }

}
