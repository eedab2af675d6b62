/*
 * Base for extra bundles passed to a game request's InsertExBundle; caching is off, and the
 * version uses the bare BundleName unless a subclass overrides it.
 */
using UnityEngine;

public abstract class GameExBundleRequest : BundleRequest
{
    public GameExBundleRequest(string bundleName, string[] objectKeys, string lang = "")
        : base(bundleName, objectKeys, lang)
    {
    }

    public override bool InCache
    {
        get
        {
            return false;
        }
    }
}
