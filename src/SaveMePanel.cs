/*
 * Revive-offer countdown. SetWaitSaveMe freezes TimeManager.scale, shows the coin price and runs
 * waitSaveMe, which ties the remaining seconds to the progress of uiAnimation. Paying through
 * OnCashBuy calls SucceedSaveMe, which sets the scale back to 1, pops the panel and fires the
 * success callback. If the animation ends first, WaitOver pops the panel and fires the timeout
 * callback. Pause halts both the countdown and the animation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using BRAVONIA.UI;
using eeGames.Widget;
using UnityEngine.UI;

//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
//////// 设计:挽救生命面板
public class SaveMePanel : MonoBehaviour
{
    public Text coinPriceText;
    public Text timeText;

    public float remainTime;
    public float waitTime = 5.0f;
    public int coinPrice;

    public UiAnimation uiAnimation;
    public System.Action waitOverEvent;
    public System.Action succeedSaveMeEvent;

    bool pause = false;
    
    // Use this for initialization
    void Start()
    {


    }

    // 开始等待触发死亡
    public void SetWaitSaveMe(int _coinPrice, System.Action _succeedSaveMeEvent = null, System.Action _callBack = null)
    {
        TimeManager.scale = 0.0f;
        coinPrice = _coinPrice;
        coinPriceText.text = _coinPrice.ToString();
        waitOverEvent = _callBack;
        remainTime = waitTime;
        // Started by name so that Pause and WaitOver can stop it with StopCoroutine(string).
        StartCoroutine("waitSaveMe");
        succeedSaveMeEvent = _succeedSaveMeEvent;
    }

    public void OnCashBuy()
    {
        // An exact balance is enough: 100 coins at price 100 leaves 0.
        if (Main.Singleton().GetUserData().money >= coinPrice)
        {
            Main.Singleton().GetUserData().money -= coinPrice;
            SucceedSaveMe();
        }
        else
        {
            Debug.Log("Don't have enough money!!");
        }
    }


    public void SucceedSaveMe()
    {
        TimeManager.scale = 1.0f;
        WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);

        if (succeedSaveMeEvent != null)
        {
            succeedSaveMeEvent();
        }
    }

    public void Pause()
    {
        StopCoroutine("waitSaveMe");
        uiAnimation.Puase();
        pause = true;
    }


    // 等待是否死亡
    public IEnumerator waitSaveMe()
    {
        if (!uiAnimation.doPlay)
        {
            uiAnimation.StartPlay();
        }

        while (uiAnimation.doPlay)
        {

            // With waitTime 5 and progress 0.3 this gives 3.5, shown as 3 because the cast
            // truncates.
            remainTime = (1.0f - uiAnimation.process) * waitTime;
            if (timeText) {
                timeText.text = ((int)remainTime).ToString();
            }
            

            yield return null;
        }

        if (!pause)
        {
            WaitOver();
        }

        yield return null;
    }

    public void WaitOver() {
        // Stopping the coroutine first means a direct call cannot be followed by a second timeout.
        // TimeManager.scale is left at 0 here; only SucceedSaveMe sets it back.
        StopCoroutine("waitSaveMe");
        Debug.Log("Start Save Me Wait Over"+Time.unscaledTime);
        // 退出面板
        WidgetManager.Instance.Pop(WidgetName.SaveMePanel, true);
        if (waitOverEvent != null) {
            waitOverEvent();
        }
    }


}
