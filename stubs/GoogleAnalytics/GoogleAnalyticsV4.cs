// Stand-in for the Google Analytics v4 plugin: events are logged and kept in a list; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 _instance;

    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GoogleAnalyticsV4>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("GoogleAnalyticsV4");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<GoogleAnalyticsV4>();
                }
            }
            return _instance;
        }
    }

    /// <summary>stand-in API: the events logged so far, as "category|action|label|value".</summary>
    public List<string> LoggedEvents { get; } = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string e = eventCategory + "|" + eventAction + "|" + eventLabel + "|" + value;
        LoggedEvents.Add(e);
        Debug.Log("Analytics event (not sent): " + e);
    }
}
