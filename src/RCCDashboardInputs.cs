/*
 * Plain holder of RPM, speed and gear values read by the dashboard display.
 */
using UnityEngine;

public class RCCDashboardInputs : MonoBehaviour
{
  public float RPM;
  public float KMH;
  public float Gear;
}
