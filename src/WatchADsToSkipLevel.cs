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
        if (Main.Singleton().GetUserData().nowlevel + 1 > 40)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel + 1).isunlcok = true;
            Main.Singleton().GetUserData().nowlevel++;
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
        // frame. The button shows only while the next level exists and is still locked.
        if (Main.Singleton().GetUserData().nowlevel + 1 > 40 || Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel + 1).isunlcok)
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
