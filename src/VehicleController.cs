using UnityEngine;

/// <summary>
/// A rideable vehicle: it takes the player's input only while isCanUse is true.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
