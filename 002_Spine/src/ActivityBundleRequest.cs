/*
 * Describes an activity bundle with no language suffix, stored under the activity folder and kept
 * in cache.
 */
using UnityEngine;

//閃閃活動
public class ActivityBundleRequest : BundleRequest
{
    public ActivityBundleRequest(string bundleName) : base(bundleName, string.Empty)
    {
    }

    protected override string SubPath
    {
        get { return "activity"; }
    }

    public override bool InCache
    {
        get { return true; }
    }
}
