/*
 * Base for game bundles: the version is looked up under "<BundleName>.asset", caching is off,
 * objects can be read as GameObjects, and InsertExBundle is a hook for merging an extra bundle
 * that does nothing by default.
 */
using UnityEngine;

public abstract class GameBundleRequest : BundleRequest
{
    public GameBundleRequest(string bundleName, string[] objectKeys, string lang = "")
        : base(bundleName, objectKeys, lang)
    {
    }

    public override int Ver
    {
        get
        {
            return cs_xml_data.getInstance.getVer(string.Format("{0}.asset", BundleName));
        }
    }

    public override bool InCache
    {
        get
        {
            return false;
        }
    }

    public GameObject GetGameObject(string key)
    {
        Object obj = GetObject(key);
        if (obj != null)
        {
            // The cast throws InvalidCastException if the object stored under the key is not a
            // GameObject.
            return (GameObject)obj;
        }
        return null;
    }

    public virtual void InsertExBundle(GameExBundleRequest req)
    {
    }
}
