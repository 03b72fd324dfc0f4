/*
 * Opens the free-mode end reward panel the first time a qualifying collider enters this trigger,
 * then calls the game rule's OnResult once the panel's animation callback fires.
 */
using UnityEngine;

/// <summary>
/// 抵达目标区域
/// </summary>
public class FreeModeSucceedTrigger : MonoBehaviour
{
    /// <summary>
    /// 触发层
    /// </summary>
    public LayerMask triggerLayer = -1;

    bool doOnce = true;
    void OnTriggerEnter(Collider coll)
    {
        // GetMask returns the single-layer mask of the entering object, so this only passes when
        // triggerLayer holds exactly that one layer. Roots named "NPC" are ignored, and doOnce
        // limits the trigger to one firing per instance.
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer))
            && (coll.transform.root.name != "NPC")
            && doOnce)
        {
            doOnce = false;
            milaTor.Widget.WidgetManager.Instance.Push(milaTor.Widget.WidgetName.FreeModeEndReewardPanel, true);
            FreeModeEndRewardPanelW panel = milaTor.Widget.WidgetManager.Instance.GetWidget(milaTor.Widget.WidgetName.FreeModeEndReewardPanel) as FreeModeEndRewardPanelW;
            panel.PlayAnim(delegate ()
            {
            CarParkGameRule.single.OnResult();

            });
        }
    }

}
