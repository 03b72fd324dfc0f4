/*
 * Opens a door when a qualifying car collider enters this trigger and closes it when one exits,
 * tracking the state in inOpenFlag. A collider qualifies only while this component is enabled, its
 * root object is on the targetLayerName layer, it is not itself a trigger and its name contains
 * "car". Opening and closing run either the named UITween group or the assigned tween arrays. When
 * the entering car is the user's car, its speed is capped at maxSpeed.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {
  public string targetLayerName;
  public string openDoorName;
  public UITween[] openDoorTweens;
  public string closeDoorName;
  public UITween[] closeDoorTweens;
  public bool inOpenFlag = false;
  public float maxSpeed = 2f;
	void Start () {
	
	}
	
	void Update () {
	
	}

  void OnTriggerEnter(Collider other)
  {
    if ((inOpenFlag == false) && (TriggerCondition(other) == true))
    {
      ToggleDoorState(true);

      // push 
      RCCCarControllerV2 userCar = CarParkGameRule.instance.userCar;
      if (other.transform.root == userCar.transform)
      {
        float tempAngle = Vector3.Angle(userCar.transform.forward, transform.up);
        if (userCar.Rigidbody.velocity.magnitude > maxSpeed)
        {
          // Keeps the direction and cuts the speed to maxSpeed; velocity (0,0,6) with maxSpeed 2
          // becomes (0,0,2).
          userCar.Rigidbody.velocity= (userCar.Rigidbody.velocity.normalized * maxSpeed);
        }
      }
    }

  }

  // return ture when obj in my 3D area .
  public bool TriggerCondition(Collider other)
  {
    if (enabled == false)
      return false;
    if ((other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName)) && (other.isTrigger == false) && (other.gameObject.name.Contains("car")))
    {
      return true;
    }

    return false;
  }

  void OnTriggerExit(Collider other)
  {
    if ((inOpenFlag == true) && (TriggerCondition(other) == true))
    {
      ToggleDoorState(false);
    }
  }

  public void ToggleDoorState(bool targetState)
  {
    inOpenFlag = targetState;
    if (targetState == true)
    {
      // A non-empty name takes priority over the openDoorTweens array; the close path works the
      // same way.
      if (!string.IsNullOrEmpty(openDoorName))
      {
        UITween.ShowTween(openDoorName);
      }
      else
      {
        for (int i = 0; i < openDoorTweens.Length; i++)
        {
          openDoorTweens[i].Show();
        }
      }
    }
    else
    {
      if (!string.IsNullOrEmpty(closeDoorName))
      {
        UITween.HideTween(closeDoorName);
      }
      else
      {
        for (int i = 0; i < closeDoorTweens.Length; i++)
        {
          closeDoorTweens[i].Hide();
        }
      }
    }
  }
}
