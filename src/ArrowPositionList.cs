/*
 * Holds a default Transform and a list of Transforms; CheckArrowPosiitonList returns false for any
 * arguments.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class ArrowPositionList : MonoBehaviour
{

  public Transform defaultPosition;
  public List<Transform> positionList = new List<Transform>();

  public bool CheckArrowPosiitonList(ParkingLotArrow arrow,string targetName)
  {
    return false;
  }
}
