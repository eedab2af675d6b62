/*
 * Base for asset bundle requests: it holds the bundle name, an optional language suffix, the keys
 * of the objects to load and the loaded objects by key. Objects and IsSuccess start empty and
 * false and are filled from outside, and lookups of absent keys return null.
 */
using System.Collections.Generic;

public abstract class BundleRequest
{
    /// <summary>
    /// Single-object form: the only key, which is also the main key, is the full bundle name, so
    /// "intro" with lang "en" gives the key "intro_en".
    /// </summary>
    public BundleRequest(string bundleName, string lang = "")
    {
        IsSuccess = false;
        IsPreload = false;

        BundleName = bundleName;
        FullBundleName = GetBundleNameWithLang(bundleName, lang);

        _lang = lang;
        _objectMainKey = FullBundleName;
        ObjectKeys = new string[] { _objectMainKey };
    }

    public BundleRequest(string bundleName, string[] objectKeys, string lang = "")
    {
        IsSuccess = false;
        IsPreload = false;

        BundleName = bundleName;
        FullBundleName = GetBundleNameWithLang(bundleName, lang);

        _lang = lang;
        // An empty key array leaves the main key as an empty string; otherwise the first key is
        // the main one.
        _objectMainKey = objectKeys.Length > 0 ? objectKeys[0] : string.Empty;
        ObjectKeys = objectKeys;
    }

    public string Path
    {
        get
        {
            // For example, lang "en", no sub path and name "platebingo" give
            // "en//platebingo_en.asset"; subclasses insert a folder through SubPath.
            return string.Format("{0}/{1}/{2}.asset", _lang, SubPath, FullBundleName);
        }
    }

    // 경로 하위 디렉토리 이름.
    protected virtual string SubPath
    {
        get
        {
            return string.Empty;
        }
    }

    public virtual int Ver
    {
        get
        {
            // Looks the version up under the bare bundle name; game subclasses override this to
            // look up "<name>.asset" instead.
            return cs_xml_data.getInstance.getVer(BundleName);
        }
    }

    /**
     * 캐시사용 여부.
     * 
     * 캐시를 사용하면 다운로드 실패시 기존에 다운로드 한경험이 있으면 캐시된 에셋 번들을 사용 할 수 있다.
     */
    public virtual bool InCache
    {
        get
        {
            return false;
        }
    }

    public bool IsSuccess { get; set; }
    public bool IsPreload { get; set; }
    public string BundleName { get; protected set; }
    public string FullBundleName { get; protected set; }
    public Dictionary<string, UnityEngine.Object> Objects = new Dictionary<string, UnityEngine.Object>();
    public string[] ObjectKeys;

    public UnityEngine.Object GetMainObject()
    {
        return GetObject(_objectMainKey);
    }

    public UnityEngine.Object GetObject(string key)
    {
        // An absent key yields null rather than throwing, which GetMainObject and
        // GameBundleRequest.GetGameObject rely on.
        if (Objects.ContainsKey(key))
        {
            return Objects[key];
        }
        return null;
    }

    private string GetBundleNameWithLang(string bundleName, string lang)
    {
        // No language means no suffix; otherwise "_" joins the two, so "platelot" and "en" give
        // "platelot_en".
        if (lang.Equals(string.Empty))
        {
            return bundleName;
        }
        return string.Format("{0}_{1}", bundleName, lang);
    }

    protected string _lang;
    protected string _objectMainKey;
}
