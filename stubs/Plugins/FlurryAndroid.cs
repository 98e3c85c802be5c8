// Stand-in for the Flurry Analytics Android plugin: records the events it is given.
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
    public static List<string> events = new List<string>();

    public static void setContinueSessionMillis(long millis) { }
    public static void onStartSession(string apiKey, bool liveDevice, bool useHttps, bool enableTestAds) { }
    public static void onPageView() { events.Add("PageView"); }
    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        events.Add(eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}
