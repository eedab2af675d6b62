// Stand-in for the Partytrack ad-tracking plugin: the start call is written to the log.
using UnityEngine;

public static class Partytrack
{
    public static void start(int appId, string appKey) => Debug.Log("[Partytrack] start " + appId);
}
