// Stand-in for the Zallalin SDK's rewarded-ad button: a click asks the owner to show an ad when one is ready; the earned reward runs finishWatchAdAction.
using System;
using UnityEngine.UI;

public class RewardWatchAdButton : ZallalinComponent
{
    /// <summary>Run when the ad shown for this button has earned its reward.</summary>
    public Action finishWatchAdAction;
    /// <summary>Run on a click while a rewarded ad is ready (the owner then calls WatchRewardAd).</summary>
    public Action<RewardWatchAdButton> availableActionButton;

    bool listening;

    void Awake() { Listen(); }

    void Start() { Listen(); }

    void Listen()
    {
        if (listening) return;
        Button button = GetComponent<Button>();
        if (button == null) return;
        button.onClick.AddListener(OnClick);
        listening = true;
    }

    public void OnClick()
    {
        if (availableActionButton != null && ZallalinSDK.Instance().IsRewardAdReady())
            availableActionButton(this);
    }

    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null) finishWatchAdAction();
    }
}
