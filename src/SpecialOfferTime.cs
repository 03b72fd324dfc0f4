/*
 * Runs a repeating offer cycle whose deadlines are stored in PlayerPrefs as seconds since
 * DateTime.MinValue, so it carries across restarts. While the show flag is 0, the button is scaled
 * to zero and remainShowTime counts down to lastRemainTime; when that passes, the flag becomes 1
 * and both deadlines move forward. While the flag is 1, the button is shown and two texts count
 * down to futureTime_30min, after which the flag returns to 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Special offer time.
/// 销售特价的按钮上面有时间显示
/// </summary>

public class SpecialOfferTime : MonoBehaviour
{

    double _lastRemainTime;
    double futureTime_24Hour;

    // 剩余显示time
    public Text remainTime;
    // 剩余time
    public Text remainTime2;

    public Text remainShowTime;

    /// <summary>
    /// 专区的icon图片
    /// </summary>
    public GameObject special;

    string lastRemainTime = "lastRemainTime";
    string futureTime_30min = "futureTime_30min";
    string SpecialOfferShowFlag = "SpecialOfferShowFlag";

    public float waitTime = 3600;
    public float showTime = 1800;


    // Use this for initialization
    void Start()
    {
        special.GetComponent<UITween>().SetHide();
        hideSpecialOffer();
        // Only on the very first launch: from start time T the offer first appears at T +
        // waitTime, 3600 s by default.
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);
            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            // Times are stored as seconds since DateTime.MinValue, so the cycle holds across a year
            // change.
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
        }


        // Cached for the hidden phase, and Update refreshes it whenever it reschedules. The shown
        // phase reads its deadline from PlayerPrefs every frame.
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }

    // Update is called once per frame
    void Update()
    {
        // 1个小时一次循环周期
        // 30分钟放出特权

        if (CanUpdateTime())
        {
            // Called every frame, but the scale check inside lets OnClose run only when the button
            // is actually visible.
            hideSpecialOffer();
            float remainTimeSpam = (float)(_lastRemainTime - (DateTime.Now - DateTime.MinValue).TotalSeconds);

            if (remainShowTime != null)
            {
                SetTime(remainShowTime, remainTimeSpam);
            }

            if (remainTimeSpam <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                // Example with the defaults at time D: the offer shows until D + 1800 and the next
                // one is due at D + 5400, leaving a 3600 s gap after it closes.
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());

            }
        }
        else
        {
            showSpecialOffer();
            float remainTimeSpam = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            SetTime(remainTime, remainTimeSpam);
            SetTime(remainTime2, remainTimeSpam);
            if (remainTimeSpam <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }
        }
    }



    public void OnShow()
    {
        special.GetComponent<UITween>().ShowAllThisName();
    }

    public void OnClose()
    {
        special.GetComponent<UITween>().HideAllThisName();
    }




    // 就两种情况

    // 1，正常体验
    // 2，强制体验

    public bool CanUpdateTime() {

        // 强制体验接受特权
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1) {
            return false;
        }

        return true;
        
    }

    public void showSpecialOffer() {
        if (this.transform.localScale != Vector3.one)
        {
            this.transform.localScale = Vector3.one;
        }
        
    }

    public void hideSpecialOffer() {

        if (this.transform.localScale != Vector3.zero)
        {
            this.transform.localScale = Vector3.zero;
            OnClose();
        }

        

    }


    public void SetTime(Text text, float time)
    {
        // 125.7 s shows as 02:05; 3725 s, being over an hour, shows as 01:02:05.
        if (time < 3600)
        {
            int min = (int)((time) / 60);
            int s = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + s.ToString("00");
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)(t.Hours), t.Minutes, t.Seconds);
        }
     
    }
}
