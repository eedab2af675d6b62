/*
 * Downloads and caches asset bundles in a MonoBehaviour that survives scene loads. Two serial
 * queues exist: web jobs with callbacks, and cache ids. Each queue runs at most one download
 * coroutine at a time, guarded by its busy flag, and the finished coroutine starts the next item.
 * That coroutine runs the game table Preload, fetches pachislot movies when they are needed,
 * reports progress to cs_main, and posts a failure message on error. Separately, BundleRequest
 * loading first tries the UI prefab dictionary and otherwise downloads with retries. setPatchUrl
 * must run before any URL is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

public class cs_g_assetbundle_manager : MonoBehaviour
{
  //現在網頁的路徑
  private string _assetbundle_patch_url = string.Empty;

  /// <summary>
  /// Pairs a download id with callbacks; download invokes OnSuccess after a web job finishes
  /// without errors.
  /// </summary>
  private class DownloadJob
  {
    public int ID;
    public DownloadCallback OnSuccess;
    public DownloadCallback OnFailure;

    public DownloadJob(int id, DownloadCallback onSuccess, DownloadCallback onFailure)
    {
      ID        = id;
      OnSuccess = onSuccess;
      OnFailure = onFailure;
    }
  };
  public delegate void DownloadCallback();
  //Coroutine Queue
  Queue<DownloadJob> _download_buffer
    = new Queue<DownloadJob>(); // 網頁的要下載的queue

  /// <summary>
  /// True while a web job is being processed; _web_job is set when download dequeues a web job and
  /// cleared when it ends, so cache downloads do not count.
  /// </summary>
  public bool IsBusyWithJob()
  {
    if (_web_job != null) return true;
    return false;
  }

  /// <summary>
  /// Returns the ids of web jobs still waiting, in queue order; the running job has already been
  /// dequeued and is not included.
  /// </summary>
  public int[] getDownloadSlotId()
  {
    int[]          arr   = new int[_download_buffer.Count];
    DownloadJob [] views = _download_buffer.ToArray();
    for (int i = 0; i < _download_buffer.Count; i++) arr[i] = views[i].ID;

    return arr;
  }

  Queue<int> _cache_buffer
    = new Queue<int>(); // mainlobby 要下載的queue

  #region Common Download  
  /// <summary>
  /// Values for download's type argument, choosing which queue it draws from.
  /// </summary>
  private const int       FROM_WEB              = 0;
  private const int       FROM_CACHE            = 1;
  /// <summary>
  /// Retry limit: with 4, a failing bundle or movie request is tried up to 5 times in all.
  /// </summary>
  private const int       MAX_DOWNLOAD_AGAIN    = 4; //下載錯誤幾次
  /// <summary>
  /// Busy flag for the web queue; while it is true, checkLoadFromeWeb starts nothing.
  /// </summary>
  private       bool      _isDownloadFromWeb    = false;
  DownloadJob             _web_job              = null;
  private       bool      _isDownloadFromCache  = false;
  private       bool      isMovieReady          = false;
  #endregion

  #region MsgUserResponse

  /// <summary>
  /// Set while ConfirmDownload waits for the player; the message callback clears it and stores the
  /// answer in _response.
  /// </summary>
  private bool            _wait_response = false;
  private MsgUserResponse _response      = MsgUserResponse.NOTHING;

  #endregion

  // (暫時)用於快速進遊戲提供Bundle給LoadingPanel使用
  // (暫時)用於強制登出時重新load Bundle
  private GameBundleRequest _gameBundle = null;
  public GameBundleRequest GameBundle
  {
    get { return _gameBundle; }
  }

  /// <summary>
  /// Holds a single request until clearBuffer runs; a later call replaces the earlier one.
  /// </summary>
  public void CacheGameBundle(GameBundleRequest gameBundle)
  {
    _gameBundle = gameBundle;
  }

  public void clearBuffer()
  {
    _gameBundle = null;
  }

  /// <summary>
  /// Clears both busy flags so the next check can start a download; it does not stop a download
  /// coroutine that is already running.
  /// </summary>
  public void resetDownloadFlag()
  {
    if (GameConfig.DEBUG)
    {
      Debug.LogError("resetDownloadFlag!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }

    _isDownloadFromWeb   = false;
    _isDownloadFromCache = false;
  }

  /// <summary>
  /// Starts the next cache download and then the next web download, each only if its flag is clear
  /// and its queue is not empty.
  /// </summary>
  public void downloadContinue()
  {
    if (GameConfig.DEBUG)
    {
      Debug.LogError("downloadContinue!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }

    checkLoadFromeCache();
    checkLoadFromeWeb();
  }

  #region UI assetbundle

  /// <summary>
  /// UI prefabs keyed by name after DefMultiLang.DeleteFileName; getUIAssetbundle normalizes the
  /// key it looks up in the same way.
  /// </summary>
  private Dictionary<string, GameObject> _dic_UI_assetbundle
    = new Dictionary<string, GameObject>();

  public void clearUIAssetbundle()
  {
    _dic_UI_assetbundle.Clear();
    AtlasRefManager.Clear();
  }

  /// <summary>
  /// Dictionary.Add throws on a key that is already present after normalizing, so callers check
  /// first, as LoadFromDownload does.
  /// </summary>
  public void AddUIAssetbundle(string key, GameObject obj)
  {
    key = DefMultiLang.DeleteFileName(key);
    _dic_UI_assetbundle.Add(key, obj);
    AtlasRefManager.SetAtlas(key, obj);
  }

  /// <summary>
  /// Adds only values that are GameObjects; other asset types in req.Objects are skipped.
  /// </summary>
  public void AddUIAssetbundle(BundleRequest req)
  {
    foreach (var it in req.Objects)
    {
      GameObject obj = it.Value as GameObject;
      if (obj != null) AddUIAssetbundle(it.Key, obj);
    }
  }

  public GameObject getUIAssetbundle(string key)
  {
    // Each capital letter becomes an underscore plus its lowercase form, so "PlateBig" becomes
    // "_plate_big"; AddUIAssetbundle does not apply this step, so a stored key matches only if it
    // holds no capitals.
    key = Regex.Replace(key, "[A-Z]", match => "_" + match.Value.ToLower());
    key = DefMultiLang.DeleteFileName(key);
    if (_dic_UI_assetbundle.ContainsKey(key)) return _dic_UI_assetbundle[key];

    return null;
  }

  /// <summary>
  /// A stored null value also reads as missing.
  /// </summary>
  public bool CheckUIAssetbundleDicHasKey(string key)
  {
    return (getUIAssetbundle(key) != null);
  }

  #endregion

  /// <summary>
  /// Keeps this manager, with its queues and dictionary, alive across scene loads.
  /// </summary>
  private void Awake()
  {
    DontDestroyOnLoad(gameObject);
  }

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  #region DownloadAssetbundle

  /// <summary>
  /// 設定bundle download url
  /// </summary>
  /// <param name="path">資源根網址</param>
  public void setPatchUrl(string path)
  {
    // A null or empty path keeps the previous pattern. The pattern has four placeholders: platform
    // folder, nation, bundle name and version query.
    if (!string.IsNullOrEmpty(path))
      _assetbundle_patch_url = path + GameConfig.SUB_PATH + "/{0}/{1}/{2}?v={3}";

    if (GameConfig.DEBUG) Debug.LogWarning("PatchUrl : " + _assetbundle_patch_url);
  }

  /// <summary>
  /// 網頁下載部分
  /// </summary>
  /// <param name="slot_id"></param>
  public void addDownloadFromWeb(int slot_id, DownloadCallback onSuccess = null, DownloadCallback onFailure = null)
  {
    if (GameConfig.DEBUG) Debug.LogWarning("_cache_buffer.Enqueue(slot_id) : " + slot_id);
    // The job starts at once when no web download is running; otherwise it waits until the running
    // download finishes and checks the queue.
    _download_buffer.Enqueue(new DownloadJob(slot_id, onSuccess, onFailure));
    checkLoadFromeWeb();
  }

  private void checkLoadFromeWeb()
  {
    if (GameConfig.DEBUG)
      Debug.Log("_isDownloadFromWeb = " + _isDownloadFromWeb + ",  _download_buffer.Count = " +
                _download_buffer.Count);
    if (!_isDownloadFromWeb && _download_buffer.Count != 0) loadFromeWeb();
  }

  private void loadFromeWeb()
  {
    // download dequeues the job and sets the busy flag before its first yield, so both are done
    // before StartCoroutine returns.
    StartCoroutine(download(FROM_WEB));
  }

  #endregion

  #region CacheAssetbundle

  /// <summary>
  /// 快取下載部分
  /// </summary>
  /// <param name="slot_id"></param>
  public void addDownloadFromCache(int slot_id)
  {
    // Cache entries carry only an id, with no callbacks.
    _cache_buffer.Enqueue(slot_id);
    checkLoadFromeCache();
  }

  private void checkLoadFromeCache()
  {
    if (!_isDownloadFromCache && _cache_buffer.Count != 0) loadFromeCache();
  }

  private void loadFromeCache()
  {
    StartCoroutine(download(FROM_CACHE));
  }

  #endregion

  /// <summary>
  /// First tries every request from the UI dictionary, then downloads the misses one after another,
  /// waiting for each Load before starting the next.
  /// </summary>
  public IEnumerator MultiLoad(Dictionary<string, BundleRequest> requests)
  {
    bool needDownload = false;
    foreach (var it in requests)
    {
      LoadFromCache(it.Value);
      if (!it.Value.IsSuccess) needDownload = true;
    }

    if (needDownload)
    {
      foreach (var it in requests)
        if (!it.Value.IsSuccess)
          yield return CoroutineV2.Single(Load(it.Value)).Start();
    }
  }

  public IEnumerator Load(BundleRequest req)
  {
    LoadFromCache(req);
    // Load is not an iterator, so a cache hit finishes at once and returns null rather than a
    // coroutine.
    if (req.IsSuccess) return null;

    return LoadFromDownload(req);
  }

  /// <summary>
  /// All or nothing: if any key is missing it returns without adding anything and leaves IsSuccess
  /// unchanged; otherwise it adds every key's object and marks success.
  /// </summary>
  public void LoadFromCache(BundleRequest req)
  {
    foreach (string key in req.ObjectKeys)
    {
      if (!CheckUIAssetbundleDicHasKey(key)) return;
    }

    foreach (string key in req.ObjectKeys)
    {
      req.Objects.Add(key, getUIAssetbundle(key));
    }

    req.IsSuccess = true;
  }

  /// <summary>
  /// Downloads through GMethod.LoadFromCacheOrDownload with req.Ver, retrying on network errors. It
  /// then loads each listed key found in the bundle, links ref atlases and fonts, and unloads the
  /// bundle file while keeping the loaded objects.
  /// </summary>
  public IEnumerator LoadFromDownload(BundleRequest req, Action<float> onProgress = null)
  {
    var path     = getCommonPath(req.Path, req.Ver);
    var retry    = false;
    var retryCount = 0;

    if (GameConfig.DEBUG)
    {
      Debug.Log("[DownloadBundle] fetching bundle from url: " + path);
    }

    do
    {
      retry = false;
      using (var www = GMethod.LoadFromCacheOrDownload(path, req.Ver)) 
      {
      

      www.Send();
      while (!www.isDone)
      {
        // Negative progress values are not passed on.
        if (onProgress != null && www.downloadProgress >= 0)
          onProgress(www.downloadProgress);

        yield return null;
      }

      // Reports 1 once the request ends, whether it succeeded or failed.
      if (onProgress != null)
        onProgress(1);

      // A status of 400 or more counts as failure even without a network error.
      if (www.isError || www.responseCode >= 400)
      {

        //這個下載不穩
        retryCount++;
        // A 400+ response is logged at once with no retry. A network error retries until
        // retryCount passes MAX_DOWNLOAD_AGAIN (failures 1 to 4 retry, the fifth is logged).
        // Either way IsSuccess stays false.
        if (retryCount > MAX_DOWNLOAD_AGAIN || www.responseCode >= 400)
          Debug.LogError($"[DownloadBundle] load asset bundle failed, error: {www.error}, response code: {www.responseCode}, path: {(GameConfig.DEBUG ? path : "please open GC.debug")}");
        else
          retry = true;
      }
      else
      {
        if (GameConfig.DEBUG)
          Debug.Log("[DownloadBundle] download bundle success ! URL : " + path);

        // Success is set before any assets load; a key absent from the bundle, or one that loads
        // as null, is simply left out of req.Objects.
        req.IsSuccess = true;
        // Preload requests load no assets; here they only download.
        if (!req.IsPreload)
        {
          var asset = DownloadHandlerAssetBundle.GetContent(www);
          if (asset != null)
          {
            foreach (string key in req.ObjectKeys)
            {
              if (asset.Contains(key))
              {
                var assetReq = asset.LoadAssetAsync(key);
                yield return assetReq;
                if (assetReq.asset != null)
                {
                  req.Objects.Add(key, assetReq.asset);
                }
              }
            }

            SetAtlasRefOrFontRef(asset);
            // Unload(false) frees the bundle but keeps the assets already loaded from it, so
            // req.Objects stays valid.
            asset.Unload(false);
          }

          // InCache requests copy their GameObjects into the UI dictionary, skipping keys already
          // there so the Add call never meets a duplicate.
          if (req.InCache)
          {
            foreach (var it in req.Objects)
            {
              GameObject obj = it.Value as GameObject;
              if (obj != null && !_dic_UI_assetbundle.ContainsKey(DefMultiLang.DeleteFileName(it.Key)))
                AddUIAssetbundle(it.Key, obj);
            }
          }
        }
      } 
      }

    } while (retry);
  }

  /// <summary>
  /// For each bundle asset whose file name ends in "_ref", it strips that suffix and points the
  /// UIAtlas or UIFont replacement at the real asset. For example, "main_ref" looks up
  /// "_atlas/main", or "_font/main" and then "_font/2020/main". A ref that already has a
  /// replacement is logged and left unchanged.
  /// </summary>
  public static void SetAtlasRefOrFontRef(AssetBundle asset)
  {
    var end = "_ref";
    foreach (var name in asset.GetAllAssetNames())
    {
      var key = Path.GetFileNameWithoutExtension(name);
      if (key.EndsWith(end))
      {
        var go = (GameObject)asset.LoadAsset(key);

        if (go.GetComponent<UIAtlas>() != null)
        {
          var playerAtlas = go.GetComponent<UIAtlas>();
          if (playerAtlas.replacement != null)
          {
            Debug.LogError("AtlasRef in AssetBundle is not null : " + playerAtlas.name);
          }
          else
          {
            playerAtlas.replacement =
              ResourcesBundleLoader.Load(string.Format("_atlas/{0}", key.Substring(0, key.Length - end.Length)),
                typeof(UIAtlas)) as UIAtlas;
          }
        }

        if (go.GetComponent<UIFont>() != null)
        {
          var font = go.GetComponent<UIFont>();
          if (font.replacement != null)
          {
            Debug.LogError("FontRef in AssetBundle is not null : " + font.name);
          }
          else
          {
            UIFont refFont = null;
            var formatArray = new string[2]
            {
              "_font/{0}",
              "_font/2020/{0}"
            };
            // Tries the font folders in order and stops at the first hit; if none loads, the
            // replacement is set to null.
            for (int i = 0; i < formatArray.Length; i++)
            {
              refFont = ResourcesBundleLoader.Load(
                string.Format(formatArray[i], key.Substring(0, key.Length - end.Length)),
                typeof(UIFont)) as UIFont;
              if (refFont)
              {
                break;
              }
            }
            
            font.replacement = refFont;
          }
        }
      }
    }
  }

  /// <summary>
  /// With DISPLAY_DOWNLOAD_SIZE on, it sends a HEAD request and shows the Content-Length in MB in a
  /// confirm message (bytes / 1,000,000, so 2,500,000 shows 2.50), then waits for the player's
  /// answer. A missing or unparsable length is only logged.
  /// </summary>
  IEnumerator ConfirmDownload(string path, int ver)
  {
    if (GameConfig.DISPLAY_DOWNLOAD_SIZE)
    {
      UnityWebRequest www = null;
      using (www = UnityWebRequest.Head(path))
      {
        www.Send();
        while (!www.isDone)
        {
          yield return null;
        }

        long size = 0;
        if (long.TryParse(www.GetResponseHeader("Content-Length"), out size))
        {
          ArrayList arr = new ArrayList();
          arr.Add((int)NoticeType.CLOSE);

          //二次下載 日期為 0714
          arr.Add(string.Format("即將下載檔案 {0} MB.\n(出外版前要測試CDN)", ((double)size / 1000000.0).ToString("0.00")));

          _wait_response = true; //等待Client確認
          cs_main.getInstance.getCsMM.addMessage(
            (int)UImsgCmd.USER_CONFIRM_MSG, arr, MsgUniqueType.NORMAL, (response) =>
            {
              _wait_response = false; //確認完畢
              _response      = response;
            });

          while (_wait_response)
          {
            yield return null;
          }
        }
        else
        {
          Debug.LogError("Get size failed.");
        }
      }
    }
  }

  /// <summary>
  /// 從網站下載真正下載部分
  /// </summary>
  /// <returns></returns>
  IEnumerator download(int type)
  {
    // Dequeues one id from the queue chosen by type and marks that queue busy, all before the
    // first yield, so a second check cannot start another download for the same queue.
    int id = -1;
    if (type == FROM_WEB)
    {
      _web_job = _download_buffer.Dequeue();
      id       = _web_job.ID;
      _isDownloadFromWeb = true;
    }
    else if (type == FROM_CACHE)
    {
      id = _cache_buffer.Dequeue();
      _isDownloadFromCache = true;
    }

    var errors = new List<string>();
    var data = DatasManager.Get<GameTableDatas>().GetDataByDownloadId(id);
    // Movies are fetched only for ids where isPSMachine is true.
    bool isNeedDownLoadMovie      = cs_xml_data.getInstance.isPSMachine(id);
    ArrayList infoall = GMethod.loadFile (Application.persistentDataPath, id + "MovieFileVersion.txt");

    // A movie version file at least as new as the server's version counts as proof that the movie is already downloaded.
    bool movieReady;
    if (infoall == null || infoall.Count == 0) {
      movieReady = false;
    }else{
      // The version file line reads "version_N", as downLoadMovie writes it. For example,
      // "version_5" counts as ready against a server version of 4 or 5, but "version_3" against 5
      // does not.
      string[] verStr = (string.Empty + infoall [0]).Split ('_');
      int fileVer;
      movieReady = verStr.Length > 1 && int.TryParse (verStr [1], out fileVer)
        && fileVer >= cs_xml_data.getInstance.getVer (id + "pachiSlotVideoVer");
    }

    //start Preload 為了顯示進度條讓玩家知道,0~80%為下載Bundle Target
    if(isNeedDownLoadMovie){
      yield return CoroutineV2.Single(data.Preload((x) => { 
        cs_main.getInstance.downloadWebResult (id, x,false);
      },0,80,errors)).Start();
    }else{
      yield return CoroutineV2.Single(data.Preload((x) => 
      { 
        cs_main.getInstance.downloadWebResult (id, x,false);
      },0,100,errors)).Start();
    }

        
    //80~100%為下載Movie Target
    if (errors.Count == 0 && isNeedDownLoadMovie == true && movieReady == false) {
      // Runs only when the bundles loaded without errors, the machine has movies, and the stored
      // movie version is absent or older.
      yield return CoroutineV2.Single(downLoadMovie(id,errors)).Start();
     
      // downLoadMovie adds to errors on failure; this job waits only for its own movie download.
    }; 

    // On any error the player gets a network-failure confirm message carrying the id, and lobby
    // listeners still receive DOWNLOAD_COMPLETE for it; OnSuccess is not called.
    if (errors.Count > 0 )
    {
      //獨立的Message
      {
        ArrayList arr = new ArrayList();
        arr.Add((int)NoticeType.CONFIRM);
        arr.Add((int)UImsgCmd.NETWORK_FAIL_MSG); //連線失敗處理
        arr.Add(true);
        arr.Add(new object [] { id });
        cs_main.getInstance.getCsMM.addMessage(
          (int)UImsgCmd.USER_SELECT_MSG, arr, MsgUniqueType.NORMAL, null);
      }

      // 傳給DownLoad Notify
      {
        ArrayList arr = new ArrayList();
        arr.Add(id);
        LobbyTableSubject.Instance.SubjectNotify (LobbyEventDefine.DOWNLOAD_COMPLETE, arr);
      }
    }
    else
    {
      cs_main.getInstance.downloadWebResult(id, 100, false); //完成 先跑100% 等1秒在還原0(機率用)
      yield return new WaitForSeconds(0.3f);
      cs_main.getInstance.downloadWebResult(id, 100, true);  //完成 先跑100% 等1秒在還原狀態
      // OnSuccess runs only for web jobs with no errors, after both 100% reports.
      if (type == FROM_WEB && _web_job != null && _web_job.OnSuccess != null)
      {
        _web_job.OnSuccess.Invoke();
      }
    }
    

    // The flag and job are cleared before the queue is checked, so the next queued item starts
    // from inside this coroutine.
    if (type == FROM_WEB)
    {
      _isDownloadFromWeb = false;
      _web_job = null;
      checkLoadFromeWeb();
    }
    else if (type == FROM_CACHE)
    {
      _isDownloadFromCache = false;
      checkLoadFromeCache();
    }

    yield break;
  }

  /// <summary>
  /// Downloads each listed movie for the id as an .ogv file into persistentDataPath/&lt;id&gt;/,
  /// retrying network errors. Failures build up as text in movie_error_msg and are appended to
  /// errorMsgs at the end.
  /// </summary>
  IEnumerator downLoadMovie(int _id,List<string> errorMsgs){
    int id  = _id;
    bool isWrite = true;
    string movie_error_msg = string.Empty;
    cs_pachislot_moviename movieTmp = new cs_pachislot_moviename(id);
    List<string> movieList = movieTmp.MOVIENAME;

    string movie_download_name    = id + "pachiSlotVideoVer";

    int movie_download_ver = -1;
    movie_download_ver = cs_xml_data.getInstance.getVer(movie_download_name);

    // A version of -1 is recorded as error text; that text also keeps the version file from being
    // written, but the downloads still go ahead.
    if (movie_download_ver == -1)
    {
      movie_error_msg = string.Format("影片版號錯誤[{0}]/[{1}]\n", id, movie_download_ver);
    }

    int ver = -1;

    GMethod.DeleteFile (Application.persistentDataPath + "/" + id + "MoiveFileVersion.txt");

    ArrayList infoall = GMethod.loadFile (Application.persistentDataPath, id + "MovieFileVersion.txt");

    // No version file means version 0, which always forces a download.
    if (infoall == null || infoall.Count == 0) {
      ver = 0;
    } else {
      for (int i=0;i<infoall.Count;++i) {
        string info = string.Empty + infoall [0];
        string[] splitStr = info.Split ('_');
        ver = int.Parse (splitStr [1]);
      }
    }

    // For example, a stored version_3 with server version 5 downloads every movie, while a stored
    // 5 against 5 skips them all.
    if (ver == 0 || ver < movie_download_ver)  //檔案不存在 會需要重下載
    {
      Debug.Log ("movieList.Count = " + movieList.Count);
      for (int i = 0; i < movieList.Count; i++)
      {
        string path_movie = id + "/" + movieList[i];

        var download_movie = "pachislotMovieData/" + path_movie + ".ogv";

        var retry = false;
        var retryCount = 0;
        do
        {
          retry = false;
          // The request URL uses the stored version ver in its query, not the server version.
          using(var www = UnityWebRequest.Get(cs_main.getInstance.getCsAM.getCommonMoviePath(download_movie, ver)))
          {

          
          {
            yield return www.Send();
            while (www.isDone == false)
            {
              Debug.Log("ok, this code is needed after all...");
              yield return null;
            };
            // A 400+ status records the file and leaves its retry loop at once; the outer loop
            // still moves on to the next movie.
            if (www.responseCode >= 400 )
            {
              movie_error_msg += string.Format("下載失敗-Data Fail[{0}]/[{1}]\n", download_movie, www.responseCode);
              break;
            }
            else
            {
              // A network error retries up to MAX_DOWNLOAD_AGAIN times; after that the else branch
              // handles whatever data arrived, and empty data is recorded as a failure.
              if (www.isError && retryCount < MAX_DOWNLOAD_AGAIN)
              {
                retryCount++;
                retry = true;
              }
              else
              {
                byte[] movieByte = www.downloadHandler.data;
                if (movieByte.Length != 0)
                {
                  GMethod.writerBinaryToFile(
                    Application.persistentDataPath + "/" + id,
                    Application.persistentDataPath + "/" + path_movie,
                    movieByte);

                  // 20 * i * 0.006 is truncated, so movies 0 to 8 add 0 and movies 9 to 16 add 1;
                  // for example, i = 10 gives 1.2, which is reported as 81.
                  int progress = (int)(20 * i * 0.006f);
                  cs_main.getInstance.downloadWebResult(id, 80 + progress, false);
                  // The version file is written only after the last movie saves with no error text
                  // built up, so any earlier failure makes the next run fetch every movie again.
                  if (i == movieList.Count - 1 && string.IsNullOrEmpty(movie_error_msg))
                  {
                    GMethod.createFile(Application.persistentDataPath, id +  "MovieFileVersion.txt", "version_" + movie_download_ver);
                    isMovieReady = true;
                  }
                }
                else
                {
                  movie_error_msg += string.Format("下載失敗-Data Fail[{0}]/[{1}]\n", download_movie, www.error);
                  break;
                }
                // If the file is not yet ready, it waits half a second once and then continues
                // without checking again.
                isWrite = GMethod.isWriteReady(Application.persistentDataPath + "/" + path_movie); //考慮Target Client是IOS(一直寫入卡住)，要加判斷讀取是否有寫入完成
                if (!isWrite)
                {
                  yield return new WaitForSeconds(0.5f); //寫不進去 等一下再嘗試
                }
              }
            }
            
          }
          } //end using of unitywebrequest
        }
        while (retry);
      }
    }
    if (!string.IsNullOrEmpty(movie_error_msg)) {
      Debug.LogError(movie_error_msg);
      errorMsgs.Add(movie_error_msg);
    }
  }

  /// <summary>
  /// Always uses the android folder plus BUNDLE_PLATFORM_POSTFIX and an empty nation, whatever the
  /// platform; for example, "plate3.asset" with version 7 gives
  /// &lt;root&gt;&lt;SUB_PATH&gt;/android&lt;postfix&gt;//plate3.asset?v=7.
  /// </summary>
  public string getCommonPath(string download_name, int ver) {
    var nation = string.Empty;
    return string.Format(_assetbundle_patch_url, "android" + GameConfig.BUNDLE_PLATFORM_POSTFIX, nation, download_name, ver);
  }

  /// <summary>
  /// Platform and nation are both empty, so the name follows three slashes:
  /// &lt;root&gt;&lt;SUB_PATH&gt;///pachislotMovieData/12/x.ogv?v=0.
  /// </summary>
  public string getCommonMoviePath(string download_name, int ver) {
    return string.Format(_assetbundle_patch_url, string.Empty, string.Empty, download_name, ver);
  }

  /// <summary>
  /// Picks the folder from the running platform; any platform other than iPhone or WebGL, the
  /// editor included, uses android.
  /// </summary>
  public string getLangPath(string download_name, string nation, int ver) {
    if (Application.platform == RuntimePlatform.Android) {
      return string.Format(_assetbundle_patch_url,"android" + GameConfig.BUNDLE_PLATFORM_POSTFIX, nation, download_name, ver);
    } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
      return string.Format(_assetbundle_patch_url, "iphone" + GameConfig.BUNDLE_PLATFORM_POSTFIX, nation, download_name, ver);
    } else if (Application.platform == RuntimePlatform.WebGLPlayer) {
      return string.Format(_assetbundle_patch_url, "webgl" + GameConfig.BUNDLE_PLATFORM_POSTFIX, nation, download_name, ver);
    } else {
      return string.Format(_assetbundle_patch_url, "android" + GameConfig.BUNDLE_PLATFORM_POSTFIX, nation, download_name, ver);
    }
  }

  /// <summary>
  /// For the listed slot scenes it maps the player's current bet id to a slot id and names the
  /// plate bundle from it, so slot 12 gives "plate12.asset"; any other scene gives an empty string.
  /// </summary>
  public string GetBoundleNameBySceneForPanelLoading(string sceneName) {
    switch(sceneName) {
      case DefSceneName.IN_GAME:
      case DefSceneName.IN_GAME_MARIO:
      case DefSceneName.IN_GAME_NINESQUARE:
      case DefSceneName.IN_GAME_MATCH3:
      case DefSceneName.IN_GAME_PAYLINEMAG:
      case DefSceneName.IN_GAME_Classic:
        int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(betID);
        return string.Format("plate{0}.asset", slotID);
      default:
        return string.Empty;
    }
  }
}//end public class cs_g_assetbundle_manager : MonoBehaviour  
