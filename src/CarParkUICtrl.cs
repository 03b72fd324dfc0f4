using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI: the thief-escape frame, the message text and the cash popup.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public static CarParkUICtrl single;

    public GameObject ThiefCamera;
    public Text missinfo;

    public GameObject rewardView;
    public float rewardShowTime = 2f;
    /// <summary>
    /// Cash for each thief run down in free mode, paid out with the level result.
    /// </summary>
    public int thiefReward = 1000;

    void Awake()
    {
        single = this;
        if (ThiefCamera != null)
            ThiefCamera.SetActive(false);
        if (rewardView != null)
            rewardView.SetActive(false);
    }

    public void ShowReward()
    {
        if (CarParkGameRule.single != null)
            CarParkGameRule.single.freeModeCashReward_Total += thiefReward;
        if (rewardView != null)
        {
            // Re-activated so a popup already showing starts again.
            rewardView.SetActive(false);
            rewardView.SetActive(true);
            CancelInvoke("HideReward");
            Invoke("HideReward", rewardShowTime);
        }
    }

    void HideReward()
    {
        rewardView.SetActive(false);
    }
}
