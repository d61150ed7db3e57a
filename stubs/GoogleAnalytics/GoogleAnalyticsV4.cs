// Stand-in for the Google Analytics plugin: sends nothing; each call prints one line of what was asked.
using System;

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() => instance;
    public void LogScreen(string title) => Console.WriteLine("analytics: screen " + title);
    public void LogEvent(string category, string action, string label, long value) => Console.WriteLine("analytics: event " + category + " / " + action + " / " + label);
}
