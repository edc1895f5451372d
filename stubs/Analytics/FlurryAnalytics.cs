// Plain stand-in of the Flurry analytics service: it sends nothing, keeps the events logged and whether the
// session was ended.
using System.Collections.Generic;

public static class FlurryAnalytics
{
    public static readonly List<string> events = new List<string>();
    public static bool sessionEnded;

    public static void LogEvent(string eventName) { events.Add(eventName); }
    public static void EndSession() { sessionEnded = true; }
}
