/*
 * Requests a named bundle whose only object is panelLoadingPage, with no language suffix and no
 * caching.
 */
using UnityEngine;

public class LoadPageBundleRequest : BundleRequest
{
    public LoadPageBundleRequest(string bundleName) : base(bundleName, new string[]
    { "panelLoadingPage"
    }, string.Empty)
    { }

    public override bool InCache
    {
        get { return false; }
    }
}
