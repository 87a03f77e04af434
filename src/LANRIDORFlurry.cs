/*
 * A lazily created singleton forwards events to FlurryAnalytics.LogEvent, either with no
 * parameters or with a single key-value pair.
 */
using System.Collections.Generic;

/// <summary>
/// Analytics facade: hands each event and its parameters to the analytics SDK.
/// </summary>
public class LANRIDORFlurry
{
    private static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance
    {
        get
        {
            if (instance == null)
                instance = new LANRIDORFlurry();
            return instance;
        }
    }

    public void pSetEventStr(string eventName)
    {
        FlurryAnalytics.LogEvent(eventName);
    }

    /// <summary>
    /// The key is also used as the event name, so pSetEventKeyVal("level", "3") logs the event
    /// "level" with level=3.
    /// </summary>
    public void pSetEventKeyVal(string key, string value)
    {
        pSetEventNameKeyVal(key, key, value);
    }

    public void pSetEventNameKeyVal(string eventName, string key, string value)
    {
        FlurryAnalytics.LogEvent(eventName, new Dictionary<string, string> { { key, value } });
    }
}
