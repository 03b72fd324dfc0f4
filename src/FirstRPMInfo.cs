/*
 * Each frame pushes the user car's speed, multiplied by speedScale, and its engine RPM into two
 * ImageSlot displays. While the car is reversing, the RPM shown is capped at a fraction of the
 * maximum RPM, taken from the game rule.
 */
using UnityEngine;
using DG.Tweening;

public class FirstRPMInfo : MonoBehaviour
{
    public ImageSlot engineRmpSlot;
    public RCCCarControllerV2 userCar;
    public ImageSlot speedSlot;
    public float speedScale = 1;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        speedSlot.FreshInfo(userCar.speed * speedScale);
        if (userCar.motorInput < -0.05)
        {
            // For example, maxEngineRPM 7000 and a percent of 0.5 cap the shown value at 3500.
            if (userCar.EngineRPM > userCar.maxEngineRPM * CarParkGameRule.instance.backwardEngineRpmPercent)
            {
                engineRmpSlot.FreshInfo(userCar.maxEngineRPM * CarParkGameRule.instance.backwardEngineRpmPercent);
            }
            else
            {
                engineRmpSlot.FreshInfo(userCar.EngineRPM);
            }
        }
        else
        {
            engineRmpSlot.FreshInfo(userCar.EngineRPM);
        }

    }
}
