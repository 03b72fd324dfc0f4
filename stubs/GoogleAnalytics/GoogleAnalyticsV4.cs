// Stand-in for the Google Analytics v4 plugin: events are logged and kept in a list; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance { get { return LiveInstance<GoogleAnalyticsV4>.Get(true); } }

    /// <summary>stand-in API: the events logged so far, as "category|action|label|value".</summary>
    public List<string> LoggedEvents { get; } = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string e = eventCategory + "|" + eventAction + "|" + eventLabel + "|" + value;
        LoggedEvents.Add(e);
        Debug.Log("Analytics event (not sent): " + e);
    }
}
