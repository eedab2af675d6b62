// Stand-in for the AppsFlyer Unity plugin (v4 static API): tracking calls are written to the log; no conversion data
// ever arrives.
using System.Collections.Generic;
using UnityEngine;

public static class AFInAppEvents
{
    public const string PURCHASE = "af_purchase", CONTENT_ID = "af_content_id", CONTENT_TYPE = "af_content_type", QUANTITY = "af_quantity",
        CURRENCY = "af_currency", REVENUE = "af_revenue", PAYMENT_INFO_AVAILABLE = "af_payment_info_available";
}

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void init(string devKey, string callbackObject) => Debug.Log("[AppsFlyer] init, callbacks to " + callbackObject);
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        var parts = new List<string>();
        foreach (var p in eventValues) parts.Add(p.Key + "=" + p.Value);
        Debug.Log("[AppsFlyer] event " + eventName + " " + string.Join(", ", parts));
    }
}

// The callback object of the plugin as the game extended it: it would hold the install source once conversion data
// arrives, and marks whether that source must be sent again when it does.
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public bool IsReceiveResend;
    string adSource;
    public bool ConversionDataIsReady() => adSource != null;
    public string GetADSource() => adSource;
}
