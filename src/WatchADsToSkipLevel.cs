using UnityEngine;

/// <summary>
/// 看广告跳过关卡
/// </summary>
public class WatchADsToSkipLevel : MonoBehaviour {
    public RewardWatchAdButton watchADToSkipLevel;

    void Start()
    {
        if (watchADToSkipLevel != null)
        {
            // Ad success skips the level; pressing the button requests the rewarded ad.
            watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
            watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
        }
    }

    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }

    public void SuccessSkipLevel()
    {
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            // Sets TimeManager.scale to 1 before reloading the current scene with the next level
            // index.
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }


    public void Update()
    {
        FreshState();
    }

    public void FreshState()
    {
        // Scale zero hides the button but keeps this object active, so Update still runs every
        // frame.
        if (Main.Sington().GetUserData().nowlevel + 1 > 40 && transform.localScale != Vector3.zero)
        {
            transform.localScale = Vector3.zero;
        }
        // The button shows only while the next level is still locked.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok)
        {
            if (transform.localScale != Vector3.zero)
            {
                transform.localScale = Vector3.zero;
            }
        }
        else
        {
            if (transform.localScale != Vector3.one)
            {
                transform.localScale = Vector3.one;
            }
        }
    }

}
