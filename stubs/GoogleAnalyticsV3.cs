// Stand-in for the analytics plug-in's GoogleAnalyticsV3: one instance exists, and LogScreen
// prints the screen's name.
using System;

public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour
{
    public static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

    public void LogScreen(string title) => Console.WriteLine("Analytics: screen " + title);
}
