// Stand-in for the RCC vehicle controller (Realistic Car Controller v2): the car's state that the game reads and writes; no vehicle physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    /// <summary>False freezes the driver's input.</summary>
    public bool canControl = true;
    /// <summary>Speed in km/h.</summary>
    public float speed;
    /// <summary>Throttle, -1 (reverse) .. 1.</summary>
    public float motorInput;
    public float EngineRPM;
    public float maxEngineRPM = 7000f;
    /// <summary>Top speed in km/h.</summary>
    public float maxspeed = 220f;
    /// <summary>Largest wheel steering angle in degrees.</summary>
    public float steerAngle = 40f;
    /// <summary>Current steering-wheel angle in degrees (cockpit wheel).</summary>
    public float SteeringWheenAngleDegree;

    public Rigidbody Rigidbody
    {
        get { return GetComponent<Rigidbody>(); }
    }
}
