/*
 * Shows a level's star time thresholds. Start reads the level time limit, writes the three-star
 * threshold as mm:ss and starts a check that runs once a second. As the game rule's time drops
 * below g3st, g2st and then g1st, each check plays the matching ShowStar tween. It then switches
 * the text to the next lower threshold and clears that star's flag, so each tween plays only once.
 * FreshStar positions the three star images along the bar in proportion to their thresholds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 金币星星 UI 用于 FreeMode
/// </summary>
public class ShowUIStarsContr : MonoBehaviour
{
    public CarParkGameRule carParkGameRule;

    public RectTransform startPoint;
    public RectTransform endPoint;
    public float totalTime;
    public Image[] Stars;

    public Image timeFillImage;
    public Text StarText;
    public ImageSlot _StarText;

    public bool _enable = true;
    public bool[] showStarFlag = new bool[] { true, true, true };

    public void Start()
    {
        totalTime = Main.Singleton().GetNowLevelData(carParkGameRule.level).Time;
        StarText.text = Main.Singleton().GetNowLevelData(carParkGameRule.level).g3st + "";
        print("g3st  " + Main.Singleton().GetNowLevelData(carParkGameRule.level).g3st);
        _FreashTime(Main.Singleton().GetNowLevelData(carParkGameRule.level).g3st, StarText);
        StartCoroutine("DOUpdate");
    }

    [ContextMenu(" FreshStar()")]
    public void FreshStar()
    {
        // x is the threshold's share of the level time times the start-to-end distance. For
        // example, time 120, g3st 90, start x 0 and end x -300 give 90 / 120 × 300 = 225.
        float g3st = (Main.Singleton().GetNowLevelData(carParkGameRule.level).g3st / totalTime) * (startPoint.anchoredPosition.x - endPoint.anchoredPosition.x);
        float g2st = (Main.Singleton().GetNowLevelData(carParkGameRule.level).g2st / totalTime) * (startPoint.anchoredPosition.x - endPoint.anchoredPosition.x);
        float g1st = (Main.Singleton().GetNowLevelData(carParkGameRule.level).g1st / totalTime) * (startPoint.anchoredPosition.x - endPoint.anchoredPosition.x);
        Stars[0].rectTransform.anchoredPosition = new Vector3(g1st, Stars[0].rectTransform.anchoredPosition.y);
        Stars[1].rectTransform.anchoredPosition = new Vector3(g2st, Stars[1].rectTransform.anchoredPosition.y);
        Stars[2].rectTransform.anchoredPosition = new Vector3(g3st, Stars[2].rectTransform.anchoredPosition.y);
    }



    /// <summary>
    /// Rather than looping, the coroutine restarts itself by name after each one-second wait, so
    /// there is a fresh coroutine every second.
    /// </summary>
    IEnumerator DOUpdate()
    {
        FreshTime();
        yield return new WaitForSeconds(1f);
        StartCoroutine("DOUpdate");
    }

    public void FreshTime()
    {
        // The checks run from three stars down to one. If time passes several thresholds between
        // checks, all of them fire in one call and the text ends on the lowest one reached.
        if (carParkGameRule.time < Main.Singleton().GetNowLevelData(carParkGameRule.level).g3st
            &&showStarFlag[2])
        {
            _FreashTime(Main.Singleton().GetNowLevelData(carParkGameRule.level).g2st, StarText);
            UITween.ShowTween("ShowStar3");
            showStarFlag[2] = false;
        }

        if (carParkGameRule.time < Main.Singleton().GetNowLevelData(carParkGameRule.level).g2st
           && showStarFlag[1])
        {
            _FreashTime(Main.Singleton().GetNowLevelData(carParkGameRule.level).g1st, StarText);
            UITween.ShowTween("ShowStar2");
            showStarFlag[1] = false;
        }

        if (carParkGameRule.time < Main.Singleton().GetNowLevelData(carParkGameRule.level).g1st
         && showStarFlag[0])
        {
            UITween.ShowTween("ShowStar1");
            showStarFlag[0] = false;
        }




    }
    private void _FreashTime(float time, Text text)
    {

        // For example, 125.7 seconds gives minute 2 and second 5, shown as "02:05"; the fraction
        // is cut off.
        int minute = (int)(time / 60);
        int second = (int)(time - minute * 60);
        text.text = minute.ToString("00") + ":" + second.ToString("00");
    }

}
