// Stand-in for the analytics plug-in (GoogleAnalyticsV3). There is no analytics service here: each session
// start, screen and session stop is recorded in Sent and logged.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public readonly List<string> Sent = new List<string>();

    public void StartSession() => Record("session start");
    public void LogScreen(string title) => Record("screen " + title);
    public void StopSession() => Record("session stop");

    private void Record(string hit)
    {
        Sent.Add(hit);
        Debug.Log("Analytics: " + hit);
    }
}
