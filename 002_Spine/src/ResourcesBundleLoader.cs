/*
 * Downloads the game's asset bundles at startup, shows progress on a label and a texture bar, and
 * then switches to the "_Login" scene loaded from its own scene bundle. One coroutine chain runs
 * in a fixed order: server settings (which may replace the bundle base path and resource version),
 * then the main manifest, then every non-scene bundle, then the scene. Later steps read the static
 * fields set by earlier ones, above all the manifest in _abm and the names in _bundle_names, so
 * the manifest must load before bundles or scenes. The loaded bundles and the current scene bundle
 * are kept in static fields, so they stay alive across scene changes until UnloadResourcesBundle
 * releases them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class ResourcesBundleLoader : MonoBehaviour
{
    public static string MainName = "_ResourcesBundle";

    /// <summary>
    /// Starting width of the progress bar; the bundle download moves the width from this value up
    /// to _progress99.
    /// </summary>
    private static float _progress50 = 833f;

    // 額外的進度條比例, 細分.
    private static float _progress99 = 1566f;

    /// <summary>
    /// Width range shared out among the non-scene bundles during download.
    /// </summary>
    private static float _progress_budget = _progress99 - _progress50;

    /// <summary>
    /// Default share per bundle; LoadBundles replaces it with budget divided by the real count of
    /// non-scene bundles when that count is not zero.
    /// </summary>
    private static float _progress_slice = (_progress_budget) / 18;

    // [self settings].
    public bool _local_bundle_path = false;

    public int _resources_ver = 0;

    public int _bg_ver = 0;

    public UILabel _label;

    public UITexture _progress_bar;

    private string _path = "";

    private string[] _bundle_names;

    private AssetBundleManifest _abm;

    private static ResourcesBundleLoader _instanse;

    /// <summary>
    /// Holds the previous scene bundle until the new scene has finished loading, so its assets stay
    /// available during the switch.
    /// </summary>
    private static AssetBundle _to_be_unloaded_scene;
    private static AssetBundle _current_scene;

    private static string resource_alias = "assets/_resources/";


    /// <summary>
    /// These overloads read from Resources directly and do not look in the downloaded bundles.
    /// </summary>
    public static Object Load(string url)
    {
        return Resources.Load(url);
    }

    public static T Load<T>(string url) where T : Object
    {
        return Resources.Load<T>(url);
    }

    public static Object Load(string url, System.Type type)
    {
        return Resources.Load(url, type);
    }
    /// <summary>
    /// Downloaded non-scene bundles keyed by their manifest name; adding the same name twice
    /// throws.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, AssetBundle> _dic_asset_bundles = new System.Collections.Generic.Dictionary<string, AssetBundle>();

    /// <summary>
    /// Maps an asset path without its extension to the full asset path inside a bundle.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, string> _dic_assets = new System.Collections.Generic.Dictionary<string, string>();

    /// <summary>
    /// Tries each loaded bundle in dictionary order and returns the first match, or null when no
    /// bundle holds the key.
    /// </summary>
    private static Object SearchAllBundles(string key)
    {
        foreach (AssetBundle item in _dic_asset_bundles.Values)
        {
            Object res = item.LoadAsset(key);
            if (res != null)
                return res;
        }
        return null;
    }
    private static T SearchAllBundles<T>(string key) where T : Object
    {
        foreach (AssetBundle item in _dic_asset_bundles.Values)
        {
            T res = item.LoadAsset<T>(key);
            if (res != null)
                return res;
        }
        return null;
    }


    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    private void Awake()
    {
        // Default base path, kept if LoadSettings fails or gets a reply other than 11.
        _path = "https://cdn.example/patch/mlv/webgl56/_Resources/" + MainName + "/";

        if (_label == null)
        {
            Debug.LogError("No UILabel to show download progress.");
        }

        if (_progress_bar == null)
        {
            Debug.LogError("No UITexture to show download progress.");
        }
        // Puts the bar at its starting width before any download begins.
        _progress_bar.width = (int)_progress50;
    }

    private void Start()
    {
        _instanse = this;
        // Keeping this object across scene loads lets the coroutine chain outlive the switch to
        // the login scene.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(LoadResourcesBundle());
    }

    /// <summary>
    /// Each step is awaited with yield return StartCoroutine, so a step starts only after the one
    /// before it has finished.
    /// </summary>
    private System.Collections.IEnumerator LoadResourcesBundle()
    {
        if(!Caching.ready)
        {
            yield return null;
        }


        yield return StartCoroutine(LoadSettings());

        yield return StartCoroutine(LoadMainManifest());

        yield return StartCoroutine(LoadBundles());

        StartCoroutine(LoadSceneFromBundle("_Login"));
    }

    private System.Collections.IEnumerator LoadSettings()
    {
        string url = string.Format(GameConfig.OUTSIDE_PATH, 10, "{}", GameConfig.VERSION_TO_INT, cs_net_sender.getLoginDeviceType());
        // Appends the current UTC time in whole seconds (Ticks / 10000000), so each request URL
        // differs from the last.
        WWW www = new WWW(url + "&t=" + (System.DateTime.UtcNow.Ticks / 10000000));

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Boomlagoon.JSON.JSONObject jsonResult = Boomlagoon.JSON.JSONObject.Parse(www.text);

            int replyID = (int)jsonResult.GetNumber("replyID");
            // Only a reply with replyID 11 changes the bundle path and resource version; any other
            // reply leaves the defaults in place.
            if (replyID == 11)
            {
                _path = jsonResult.GetString("resources_bundle_url");

                // Stored for LoadMainManifest, which builds the manifest version from it.
                _resources_ver = int.Parse(jsonResult.GetString("resources_version"));
                
                string is_auto_login = jsonResult.GetString("is_auto_login");
                PlayerPrefs.SetString("WebglAutoLogin", is_auto_login);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("isAutoLogin: " + is_auto_login);
                }
            }

        }
        else
        {
            _label.text = www.error;
            Debug.LogError(www.error);
        }
    }



    private System.Collections.IEnumerator LoadMainManifest()
    {
        // Combines app version and resource version into one cache version, e.g. VERSION_TO_INT 12
        // and _resources_ver 7 give 12007, so a change to either forces a new download.
        int v = GameConfig.VERSION_TO_INT * 1000 + _resources_ver;

        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(_path + MainName + "?v=" + v, v))
        {
            www.Send();

            while (!www.isDone)
            {
                // Below 1% the request is most likely still checking the local cache, so no
                // percentage is shown.
                if ((int)(www.downloadProgress * 100) == 0)
                {
                    _label.text = "Checking cache ...";
                }
                else
                {
                    _label.text = string.Format("Loading...{0}%(0/?)", (int)(www.downloadProgress * 100));
                }

                yield return null;
            }
            if (string.IsNullOrEmpty(www.error))
            {
                AssetBundle ab = DownloadHandlerAssetBundle.GetContent(www);
                // The main bundle is read as holding the manifest as its first asset.
                _abm = ab.LoadAsset<AssetBundleManifest>(ab.GetAllAssetNames()[0]);
            }
            else
            {
                _label.text = www.error;
                Debug.LogError(www.error);
            }
        }
    }

    private System.Collections.IEnumerator LoadBundles()
    {
        _bundle_names = _abm.GetAllAssetBundles();

        // Scene bundles are skipped here and loaded on demand by LoadSceneFromBundle, so only the
        // other bundles count toward progress.
        int bundlesExcludeScenes = _bundle_names.Length;

        // 看看有幾個不是scene的bundle
        for (int i = 0; i < _bundle_names.Length; i++)
        {
            if (_bundle_names[i].EndsWith(".scene"))
            {
                bundlesExcludeScenes--;
            }
        }

        // Try to avoid dividing by zero error.
        if (bundlesExcludeScenes != 0)
        {
            // For example, with a budget of 733 and 4 non-scene bundles, each bundle moves the bar
            // by 183.25.
            _progress_slice = (_progress_budget) / bundlesExcludeScenes;
        }


        _label.text = "Checking cache ...";

        int bundlesExcludeScenesDone = 0;

        for (int i = 0; i < _bundle_names.Length; i++)
        {
            Hash128 hash = _abm.GetAssetBundleHash(_bundle_names[i]);

            if (_bundle_names[i].EndsWith(".scene"))
            {
                continue;
            }

            // The bundle's manifest hash is used as the URL query and as the cache version, so a
            // bundle is downloaded again only when its content hash changes.
            using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(_path + _bundle_names[i].ToLower() + "?v=" + hash.ToString(), hash.GetHashCode()))
            {
                www.Send();

                while (!www.isDone)
                {
                    if ((int)(www.downloadProgress * 100) > 0)
                    {
                        _label.text = string.Format("Loading...({1}/{2})", (int)(www.downloadProgress * 100), bundlesExcludeScenesDone, bundlesExcludeScenes);
                    }

                    // Width is start plus completed bundles plus the current bundle's share, e.g.
                    // 833 + 0.5 × 183.25 + 1 × 183.25 = 1107.875, cast to 1107.
                    _progress_bar.width = (int)(_progress50 + www.downloadProgress * _progress_slice + bundlesExcludeScenesDone * _progress_slice);

                    yield return null;
                }
                if (string.IsNullOrEmpty(www.error))
                {
                    _dic_asset_bundles.Add(_bundle_names[i], DownloadHandlerAssetBundle.GetContent(www));


                    string[] names = _dic_asset_bundles[_bundle_names[i]].GetAllAssetNames();
                    foreach (string item in names)
                    {
                        bool show_warning = true;
                        // Only assets whose path contains ".prefab", "localization.txt", "/_icon/"
                        // or "/_materials/" are put in the asset index; others are skipped.
                        if (item.Contains(".prefab"))
                        {
                            show_warning = false;
                        }

                        if (item.Contains("localization.txt"))
                        {
                            show_warning = false;
                        }

                        if(item.Contains("/_icon/"))
                        {
                            show_warning = false;
                        }

                        if (item.Contains("/_materials/"))
                        {
                            show_warning = false;
                        }

                        if (show_warning)
                        {
                            continue;
                        }

                        // The key drops the extension, e.g. "assets/_resources/ui/main.prefab"
                        // gives "assets/_resources/ui/main".
                        string key = item.Substring(0, item.LastIndexOf("."));
                        // sometimes there might be one duplicated key.eg I interface AltasUI.
                        if (!_dic_assets.ContainsKey(key))
                        {
                            _dic_assets.Add(key, item);
                        }
                        else
                        {
                            Debug.LogWarning("WebGL resources duplicate key: " + key);
                            Debug.LogWarning("old value is: " + _dic_assets[key]);
                        }

                    }
                }
                else
                {
                    _label.text = www.error;
                    Debug.LogError(www.error);
                    Debug.LogError(_path + _bundle_names[i].ToLower());
                }

                // Counted even when the download fails, so the bar and the "(done/total)" text
                // still advance.
                bundlesExcludeScenesDone++;
            }
        }
    }

    private System.Collections.IEnumerator LoadSceneFromBundle(string sceneName, bool async = true)
    {
        Hash128 hash = default(Hash128);
        // Bundle names are matched in lower case, so a scene name is found whatever its casing.
        foreach (var item in _bundle_names)
        {
            // 在Asset Bundle Browser上右鍵都是全部小寫
            if (item.Contains(sceneName.ToLower() + ".scene"))
            {
                hash = _abm.GetAssetBundleHash(item);
                break;
            }
        }
        // With no match the hash stays default and invalid; the error is logged but the request is
        // still sent.
        if (!hash.isValid)
        {
            Debug.LogError("[LoadSceneFromBundle] resources bundle manifest 找不到 " + sceneName + ".scene");
        }

        using (UnityWebRequest data = GMethod.LoadFromCacheOrDownload(_path + sceneName.ToLower() + ".scene?v=" + hash.ToString(), hash.GetHashCode()))
        {
            data.Send();
            int count = 0;
            // The wait is capped at 5000 frames. After that the scene is not loaded and the current
            // scene bundle stays.
            while (!data.isDone)
            {
                count++;
                if (count > 5000)
                {
                    break;
                }
                else
                {
                    yield return null;
                }

            }
            if (!data.isDone || !string.IsNullOrEmpty(data.error))
            {
                Debug.LogError(data.error);
                yield break;
            }
            // The old bundle is parked rather than unloaded now, because the current scene may
            // still use its assets.
            _to_be_unloaded_scene = _current_scene;
            _current_scene = DownloadHandlerAssetBundle.GetContent(data);
        }
        if (_current_scene == null)
        {
            Debug.LogError("scene bundle is null: " + sceneName);
            yield return null;
        }
        else if (async)
        {
            // Loading by name works because the scene bundle is loaded just above.
            AsyncOperation asyncop = SceneManager.LoadSceneAsync(sceneName);

            while (!asyncop.isDone)
            {
                yield return null;
            }

            yield return asyncop;
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }

        // Waits past the end of the frame after the load so the new scene is in place before the
        // old bundle is released.
        yield return new WaitForEndOfFrame();
        if (_to_be_unloaded_scene != null)
        {
            // Unload(true) also destroys objects loaded from the old bundle.
            _to_be_unloaded_scene.Unload(true);
            _to_be_unloaded_scene = null;
        }
    }

    /// <summary>
    /// Unloads every cached bundle and the current scene bundle, destroying their loaded objects; a
    /// later call to LoadSceneFromBundle needs a scene bundle downloaded again.
    /// </summary>
    public static void UnloadResourcesBundle()
    {
        foreach (var item in _dic_asset_bundles.Values)
        {
            item.Unload(true);
        }
        _dic_asset_bundles.Clear();
        _current_scene.Unload(true);
        _current_scene = null;
    }

    /// <summary>
    /// Maps environment 2, 1, 0 and 3 to app ID slots 0, 1, 2 and 3; any other value falls back to
    /// slot 0.
    /// </summary>
    public static void SelectFbAppID()
    {
        int index = 0;
        switch (GameConfig.ENVIRONMENT)
        {
        case 2:
            index = 0;
            break;
        case 1:
            index = 1;
            break;
        case 0:
            index = 2;
            break;
        case 3:
            index = 3;
            break;
        }
        // The index is applied only if the Facebook settings have that many app IDs, so a short
        // list leaves the selection unchanged.
        if (index < Facebook.Unity.Settings.FacebookSettings.AppIds.Count)
        {
            Facebook.Unity.Settings.FacebookSettings.SelectedAppIndex = index;
        }
    }
}
