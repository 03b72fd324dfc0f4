/*
 * Keeps the tween named DayTime in step with the user's isDayTime flag: Start snaps it without
 * animation, and ToggleDayAndNight flips the flag and animates, ignoring the toggle while that
 * tween is still running.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class DayAndNightSelect : MonoBehaviour
{

  void Start()
  {
    FreshTime(true);
  }
  
  public void ToggleDayAndNight()
  {
    if (!UITween.GetIsTweening("DayTime"))
    {
      Main.Singleton().GetUserData().isDayTime = !Main.Singleton().GetUserData().isDayTime;      
      FreshTime();
    }
  }

  void FreshTime(bool withoutTween = false)
  {
    
    if (Main.Singleton().GetUserData().isDayTime)
    {
      if (withoutTween)
        UITween.SetTweenTarget("DayTime");
      else
        UITween.ShowTween("DayTime");
    }
    else
    {
      if (withoutTween)
        UITween.SetTweenHide("DayTime");
      else
        UITween.HideTween("DayTime");
    }
  }
}
