/*
 * Mission step that posts "MissionComplete" through NotificationCenter's default center as soon as
 * it starts; its init and completion only call the base.
 */
using UnityEngine;

public class SuccessNode : MissionNode
{
    #region override

    public override void MissionInit()
    {
        base.MissionInit();      
    }

    public override void MissionStart()
    {
        base.MissionStart();
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
    #endregion
}
