/*
 * Plays the free-mode end reward sequence and credits its cash. PlayAnim starts uiAnimation and
 * waits four seconds. It then fires each GetRewardAnim, hides it, hides the first particle object
 * and the "Congratulation" tween, and adds coinNumber to the game rule's free-mode cash total.
 * After the first anim's animTime it pops the top widget and runs the optional callback.
 */
using milaTor.Widget;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// freemode 结束奖励
/// </summary>
public class FreeModeEndRewardPanelW : Widget
{
    public GetRewardAnim[] anims;
    public UiAnimation uiAnimation;

    public int coinNumber = 400000;

    public GameObject[] particl;

    void Start()
    {
    }

    [ContextMenu("PlayAnim")]
    public void Test()
    {
        PlayAnim();
    }

    public void PlayAnim(System.Action _callBack=null)
    {
        uiAnimation.StartPlay();

        // The four-second wait is a fixed value and does not depend on how long uiAnimation
        // actually runs.
        DOVirtual.DelayedCall(4f, () =>
        {
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].PlayAnim();
                anims[i].gameObject.SetActive(false);
            }
            particl[0].SetActive(false);
            UITween.HideTween("Congratulation");

            GetReward();
            // The wait for every anim comes from anims[0].animTime, so anims and particl both need
            // at least one element.
            DOVirtual.DelayedCall(anims[0].animTime, () =>
            {
                WidgetManager.Instance.Pop(true);
                if (_callBack != null)
                {
                    _callBack();
                }
            });
        });
    }

    public void GetReward()
    {
        CarParkGameRule.single.freeModeCashReward_Total += coinNumber;
    }

    void OnDestroy()
    {
        DestroyWidget();
    }


}
