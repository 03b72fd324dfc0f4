/*
 * Remove-ads button: it is greyed at start when the interstitial flag is off. On release it opens
 * the shop panel only while that flag is on, tweening it in game scenes and clearing selections
 * elsewhere. Every release logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using milaTor.Widget;

public class RemoveAdButton : MonoBehaviour,
IPointerUpHandler {

	


	// Use this for initialization
	void Start () {
	
		if(!ZallalinSDK.Instance().isAdmobInterstitialOpen)
		{
			gameObject.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,1);
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{

		if(ZallalinSDK.Instance().isAdmobInterstitialOpen)
		{
		

			if(Application.loadedLevelName.Contains("ingame"))
			{
				WidgetManager.Instance.Push(WidgetName.ShopPanle,true);
				UITween.ShowTween("Shopmove");
			}
			else
			{
				WidgetManager.Instance.Push(WidgetName.ShopPanle,true);
				NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
			}
		}
		GoogleAnalyticsV4.instance.LogEvent(">>Scene:"+ Application.loadedLevelName + ">>RemoveAds",Application.loadedLevelName," Count:",0);
	}
}
