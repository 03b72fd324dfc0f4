/*
 * Mission step that sets the game rule's NPC car running. It starts the car at once when autoRun
 * is set, or later when a collider whose root is tagged "Player" enters its trigger. The step
 * completes as soon as it starts either way. isRun makes StartRun reach the NPC car at most once
 * per node.
 */
using UnityEngine;

public class NPCStartRunNode : MissionNode {
    public bool autoRun;
    private bool isRun;

    #region override

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();

        if (autoRun)
        {
            StartRun();
        }

        MissionComplete();
    }

    public override void GetExData()
    {
        base.GetExData();
        // Stores autoRun under the key "autoRun" in the base class's extra data.
        RegisterValue<bool>(autoRun, "autoRun");
    }
    #endregion
    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.root.tag == "Player")
        {
            StartRun();
        }
    }
    public void StartRun()
    {
        if (isRun)
        {
            return;
        }
        isRun = true;
        CarParkGameRule.single.NPCCar.StartRun();
 
    }
  

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
