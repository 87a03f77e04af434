// Stand-in for the analytics SDK: it sends nothing and prints each event with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAnalytics
{
    public static void LogEvent(string eventName, Dictionary<string, string> parameters = null)
    {
        var text = parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        Console.WriteLine("Analytics event: " + eventName + text);
    }
}
