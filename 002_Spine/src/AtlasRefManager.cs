/*
 * Keeps a lazily filled cache of reference atlases, loaded on first request from "_atlasRef/" plus
 * the folder registered for each name. It points each reference atlas's replacement at a real
 * atlas handed in from outside, and can later unbind all of them or put them back. Initialize must
 * run first, because all three dictionaries stay null until it does. Get fills the cache and
 * records any replacement an atlas already had on first load. SetAtlas rebinds through Get. Clear
 * nulls every cached replacement, and Restore puts back the ones Get recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasRefManager {
    #region Private

    /// <summary>
    /// Cache of reference atlases already loaded, keyed by ref name; an entry is added only by Get,
    /// after a successful load.
    /// </summary>
    private static Dictionary<string, UIAtlas> _atlasRefDic = null;

    /// <summary>
    /// Whitelist of ref names mapped to their sub-folder under "_atlasRef/"; Get refuses any name
    /// not listed here.
    /// </summary>
    private static Dictionary<string, string> _atlasRefNames;
    /// <summary>
    /// Replacement each cached atlas had when Get first loaded it; Restore uses it to undo Clear or
    /// SetAtlas.
    /// </summary>
    private static Dictionary<string, UIAtlas> _restoreAtlasDic;

    #endregion Private

    #region Public

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Initialize() {
        // 初始化清單
        _atlasRefDic = new Dictionary<string, UIAtlas>();

        // 建立一個 string 的列表，存放這些 Atlas Ref 的 Key
        Dictionary<string, string> refNames = new Dictionary<string, string>();
        // ---------------------------------------------------->資料夾直接放 "_atlasRef" 資料夾裡的
        refNames.Add("moneyrebound_2dui_ref", string.Empty);
        // Dictionary.Add throws on a duplicate key, so every name registered here must be unique.
        refNames.Add("luckybox_2dui_ref", string.Empty);
        refNames.Add("monthlycard_2dui_ref", string.Empty);
        refNames.Add("dailyrank_2dui_ref", string.Empty);
        refNames.Add("dailylogin_2dui_ref", string.Empty);
        refNames.Add("dailylogin_ani_2dui_ref", string.Empty);
        refNames.Add("coinbank_2dui_ref", string.Empty);
        refNames.Add("fortunetree_2dui_ref", string.Empty);
        refNames.Add("wheelcarnival_2dui_ref", string.Empty);
        refNames.Add("day_reward_2dui_ref", string.Empty);
        refNames.Add("marbles_2dui_ref", string.Empty);
        refNames.Add("marbles_bg_2dui_ref", string.Empty);
        // ---------------------------------------------------->其他资料夹要以相对路线 ex."unionsbattle/"
        refNames.Add("unionsbattle_ingame_2dui_ref", "unionsbattle/");
        refNames.Add("unionsbattle_ingame2_2dui_ref", "unionsbattle/");
        refNames.Add("unionsbattle_reward_2dui_ref", "unionsbattle/");
        refNames.Add("unionsbattle_rewardbg_2dui_ref", "unionsbattle/");
        refNames.Add("unionsbattle_top_2dui_ref", "unionsbattle/");
        refNames.Add("table_icon_1_2dui_ref", "tableIcon/");
        refNames.Add("table_icon_2_2dui_ref", "tableIcon/");
        refNames.Add("table_icon_3_2dui_ref", "tableIcon/");
        // Calling Initialize again starts over with empty caches; atlases loaded earlier keep
        // whatever replacement they have.
        _atlasRefNames = refNames;

        _restoreAtlasDic = new Dictionary<string, UIAtlas>();
    }

    /// <summary>
    /// 取得引用用的 UIAtlas
    /// </summary>
    /// <param name="atlasRefName">Atlas prefab 的檔名 - 後綴字 "_ref" ，如：Atlas_UI_001_ref</param>
    /// <returns></returns>
    public static UIAtlas Get(string atlasRefName) {
        // Unregistered names return null without trying to load, even if a matching asset exists.
        if (_atlasRefNames.ContainsKey(atlasRefName)) {
            if (_atlasRefDic.ContainsKey(atlasRefName)) {
                return _atlasRefDic[atlasRefName];
            } else {
                // The path is "_atlasRef/" + folder + name, e.g. "unionsbattle_top_2dui_ref"
                // becomes "_atlasRef/unionsbattle/unionsbattle_top_2dui_ref", while
                // "luckybox_2dui_ref" becomes "_atlasRef/luckybox_2dui_ref".
                var obj = ResourcesBundleLoader.Load(string.Format("_atlasRef/{0}", _atlasRefNames[atlasRefName]) + atlasRefName, typeof(UIAtlas));
                UIAtlas atlas = obj as UIAtlas;
                if (atlas != null) {
                    _atlasRefDic.Add(atlasRefName, atlas);
                    // Only a replacement that is already set at first load is remembered, so
                    // Restore can reinstate it later.
                    if (atlas.replacement != null) {
                        _restoreAtlasDic.Add(atlasRefName, atlas.replacement);
                    }
                    return atlas;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 指定 Atlas 物件資料給程式防呆的 Atlas DB 所接收 - from AtlasManager
    /// </summary>
    /// <param name="key">Atlas prefab 的檔名 - 'ref'</param>
    /// <param name="obj">Atlas prefab 的 GameObject</param>
    public static void SetAtlas(string key, GameObject obj) {
        // 取得 prefab 上的 Atlas 物件資訊
        UIAtlas atlas = obj.GetComponent<UIAtlas>();
        // A prefab without a UIAtlas component is ignored.
        if (atlas != null) {
            // 把 prefab 的檔名當成 key 值並在後面加上 "_ref"
            string atlasRefKey = key + "_ref";
            // Any key that contains "day_reward_2dui", such as "day_reward_2dui_b", maps to the
            // single "day_reward_2dui_ref" entry instead of getting its own suffix.
            if (key.Contains("day_reward_2dui")) {
                atlasRefKey = "day_reward_2dui_ref";
            }
            UIAtlas atlasRef = Get(atlasRefKey);
            // Keys whose ref name is not registered, or that fail to load, leave nothing bound.
            if (atlasRef != null) {
                if (GameConfig.DEBUG) {
                    Debug.LogWarning(string.Format("AtlasRefManager Bind {0} -> {1}", atlasRefKey, atlas.name));
                }
                // From now on the reference atlas forwards to the atlas from the prefab; Clear or
                // Restore undoes this.
                atlasRef.replacement = atlas;
            }
        }
    }

    /// <summary>
    /// 清除 - from MainSelfApp.ClearCache
    /// </summary>
    public static void Clear() {
        // Cached entries stay in the dictionary; only their binding is dropped.
        foreach (var item in _atlasRefDic) {
            if (GameConfig.DEBUG) {
                Debug.LogWarning("AtlasRefManager Clear " + item.Value.name);
            }
            item.Value.replacement = null;
        }
    }

    /// <summary>
    /// 還原
    /// </summary>
    public static void Restore() {
        foreach (var item in _atlasRefDic) {
            if (GameConfig.DEBUG) {
                Debug.LogWarning("AtlasRefManager Restore " + item.Value.name);
            }
            // Reset first, so an atlas with no recorded original ends up with no replacement
            // rather than keeping its last binding.
            item.Value.replacement = null;
            if (_restoreAtlasDic.ContainsKey(item.Key)) {
                item.Value.replacement = _restoreAtlasDic[item.Key];
            }
        }
    }

    #endregion Public
}
