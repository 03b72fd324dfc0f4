/*
 * Dialog for unlocking an item by buying it or by watching a rewarded ad. AddInfo fills in a
 * message target and two method names. OnBuy, or a completed ad through OnRewardAdCompleted, sends
 * the matching name to the target with SendMessage and then hides the dialog by its tween name.
 * Update swaps the ad button sprite according to whether an ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WatchAdToUnlockItem : ZallalinComponent {
	private static WatchAdToUnlockItem singleton;
	public Text info;
	public Transform body;
	public GameObject messTarget;
	public string buyFunction;
	public string watchadFunction;

	public Text itembuyText;

	public Image buttonimage;
	public Sprite noad;
	public Sprite havead;

	public void OnBuy(){
		messTarget.SendMessage (buyFunction);
		Close ();
	}

	void Update(){
		if (ZallalinSDK.Instance ().IsRewardAdReady ()) {
			buttonimage.sprite = havead;
		} else {
			buttonimage.sprite = noad;
		}
	}

	public void OnWatchAd(){
		// An empty watchadFunction makes the ad button do nothing. When no ad is ready, a notice
		// window opens instead.
		if (watchadFunction != string.Empty) {
			if (ZallalinSDK.Instance().IsRewardAdReady()==true) {
				ZallalinSDK.Instance().WatchRewardAd (this);
			} else {
				InfoWindowsCtrl.AddInfo(gameObject,"No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.",string.Empty,true,string.Empty,false,0,string.Empty,false);
			}
		}
	}

	public override void OnRewardAdCompleted() {
		messTarget.SendMessage (watchadFunction);
		Close ();
	}

	public void Close(){
		UITween.HideTween("WatchAdToUnlockItem");
	}

	public static void CloseInfo(){
		if (singleton != null) {
			// Hides through the UITween on whichever dialog FindObjectOfType returns, not through
			// singleton.
			FindObjectOfType<WatchAdToUnlockItem> ().GetComponent<UITween> ().HideAllThisName ();
		}
	}

	public static void AddInfo(GameObject target,string info , string itemtext = "" ,string buyFunction = "" ,string watchadFunction = ""){
		// The first call only finds the dialog through FindObjectOfType and fills it, without
		// calling ShowTween. Later calls also show it.
		if (singleton != null) {
			UITween.ShowTween("WatchAdToUnlockItem");
			singleton.transform.localScale = Vector3.one;
			// Each call resets the scale and centres the dialog before filling its fields.
			singleton.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			singleton.itembuyText.text = itemtext ;
			singleton.messTarget = target;
			singleton.buyFunction = buyFunction;
			singleton.watchadFunction = watchadFunction;
		} else {
			singleton = FindObjectOfType<WatchAdToUnlockItem> ().GetComponent<WatchAdToUnlockItem>();
			singleton.transform.localScale = Vector3.one;
			singleton.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
			singleton.itembuyText.text = itemtext;
			singleton.messTarget = target;
			singleton.buyFunction = buyFunction;
			singleton.watchadFunction = watchadFunction;
		}
	}
}
