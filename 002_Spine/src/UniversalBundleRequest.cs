/*
 * Requests any named bundle with an optional language, empty by default, and keeps it cached.
 */
using UnityEngine;

//很需限制使用，只用在需要常駐的物件上
public class UniversalBundleRequest : BundleRequest
{
    public UniversalBundleRequest(string bundleName, string lang = "") : base(bundleName, lang)
    { }

    public override bool InCache
    {
        get { return true; }
    }
}
