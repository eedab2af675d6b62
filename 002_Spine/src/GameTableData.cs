/*
 * Base for every downloadable lobby game table, holding lock, favorite, activity and download
 * state. Initial first runs CheckLock and then marks the table downloaded when the version stored
 * in PlayerPrefs is at least the XML version. DownloadGame fetches the subclass's bundle and
 * optional extra bundle while reporting progress, and records the version only when both succeed.
 * Subclasses supply GotoTable and GetBundleRequest, and may override the cache key, the download
 * id and the extra or load-page requests. The static helpers map server game ids to table Ids and
 * player-log ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 遊戲桌子資料
/// </summary>
public abstract class GameTableData : ITableData
{
    /// <summary>
    /// 遊戲表格名稱
    /// </summary>
    protected string _tableName;

    protected string _iconTexName;

    /// <summary>
    /// 桌子狀態
    /// </summary>
    public enum TableState
    {
        NeedDownload,
        Downloading,
        DownloadComplete
    }

    /// <summary>
    /// Id doubles as the default SortId. New tables start locked and closed, and need a download
    /// until Initial or a finished download says otherwise.
    /// </summary>
    public GameTableData(string name, int id, int level = 1, int vip = 1, int isVip = 0)
    {
        _tableName = name;
        Id = id;
        SortId = id;
        IsBig = false;
        _iconTexName = string.Empty;
        TopType = DefSlot.TableTopType.Delete;
        State = TableState.NeedDownload;
        IsLock = true;
        IsClose = true;
        ActivitySortID = 0;
        FavoriteSortID = 0;
        LockLevel = level;
        LockVipLevel = vip;
        IsVip = isVip;
    }

    public string TableName
    {
        get { return _tableName; }
    }

    public int SortId
    {
        get;
        set;
    }

    public bool IsBig
    {
        get;
        set;
    }

    public string IconTexName
    {
        get
        {
            if (_iconTexName == string.Empty)
            {
                // Looked up once by table name and then cached; an empty lookup result would be
                // retried on the next read.
                _iconTexName = AtlasTableIcon.GetIconName(_tableName);
            }

            return _iconTexName;
        }
    }

    public DefSlot.TableTopType TopType
    {
        get;
        set;
    }

    public bool IsLock
    {
        get;
        set;
    }

    public bool IsClose
    {
        get;
        set;
    }

    /// <summary>
    /// 下載、快取判斷鍵值
    /// </summary>
    protected virtual string GetCacheSubKey()
    {
        // Forms the PlayerPrefs key "plate{key}.asset" shared by CheckCacheData and DownloadGame.
        // Subclasses override it when several tables share one name.
        return _tableName;
    }

    /// <summary>
    /// 取得下載 json id
    /// </summary>
    public virtual int GetDownloadId()
    {
        // Slot tables override this to return their SlotId.
        return Id;
    }

    /// <summary>
    /// 取得玩家 playerlog id
    /// </summary>
    public virtual int GetPlayerLogId()
    {
        // Returns 0 for any table that does not override it.
        return 0;
    }

    /// <summary>
    /// 取得遊戲ID
    /// </summary>
    public int Id
    {
        get;
        private set;
    }

    /// <summary>
    /// 桌子狀態
    /// </summary>
    public TableState State { get; set; }

    /// <summary>
    /// 下載進度
    /// </summary>
    public int Progress { get; protected set; }

    /// <summary>
    /// 解鎖等級
    /// </summary>
    public int LockLevel { get; protected set; }

    /// <summary>
    /// 解鎖VIP等級
    /// </summary>
    public int LockVipLevel { get; protected set; }

    /// <summary>
    /// 是否是Vip的遊戲
    /// </summary>
    public int IsVip { get; set; }

    /// <summary>
    /// 是否在活動中
    /// </summary>
    public bool IsActivities
    {
        get
        {
            return ActivitySortID > 0;
        }
    }

    /// <summary>
    /// 在活動中的排序, > 0 代表在活動(內部會判斷)
    /// </summary>
    public int ActivitySortID { get; protected set; }

    /// <summary>
    /// 是否被加到最愛
    /// </summary>
    public bool IsFavorite
    {
        get
        {
            // The value is unsigned, so any non-zero value counts as a favorite.
            return FavoriteSortID != 0;
        }
    }

    /// <summary>
    /// 最愛的排序, > 0 代表在收藏(內部會判斷)
    /// </summary>

    public uint FavoriteSortID { get; set; }

    /// <summary>
    /// 進入遊戲桌
    /// </summary>
    public abstract void GotoTable();

    /// <summary>
    /// 取得遊戲Bundle下載請求
    /// </summary>
    public abstract GameBundleRequest GetBundleRequest();

    /// <summary>
    /// 初始化狀態與鎖
    /// </summary>
    public void Initial()
    {
        // The lock check runs every call, but the cache check only runs while the table is not yet
        // known to be downloaded.
        CheckLock();
        if (State != TableState.DownloadComplete && CheckCacheData())
        {
            State = TableState.DownloadComplete;
        }
    }

    /// <summary>
    /// 檢查是否解鎖
    /// </summary>
    protected void CheckLock()
    {
        // VIP tables are gated only by VIP level, and all others only by player level.
        if (IsVip > 0)
        {
            CheckVipLevel();
        }
        else
        {
            CheckPlayerLevel();
        }
    }

    /// <summary>
    /// 檢查V
    /// </summary>
    protected void CheckVipLevel()
    {
        int viplv = cs_player_self_data.getInstance.vip_level;
        IsLock = (viplv < LockVipLevel);
    }

    /// <summary>
    /// 檢查P
    /// </summary>
    protected void CheckPlayerLevel()
    {
        int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
        int monthCardLv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
        // Uses the higher of the month-card unlock level and the main level. Level 10 with card
        // level 20 against LockLevel 15 unlocks, while card level 0 leaves it locked.
        int unlockLv = (monthCardLv > 0 && monthCardLv > level) ? monthCardLv : level;
        IsLock = (unlockLv < LockLevel);
    }

    public void SetProgress(int progress, bool finish)
    {
        // A finished download leaves Progress at its last reported value.
        if (finish)
        {
            State = TableState.DownloadComplete;
        }
        else
        {
            Progress = progress;
            State = TableState.Downloading;
        }
    }

    public void SetEventData(cs_slots_event_data_lv_limit eventData, int sortId)
    {
        // Replaces the unlock level with the event's and rechecks player level even for VIP
        // tables.
        ActivitySortID = sortId;
        LockLevel = eventData.dwLvLimit;
        CheckPlayerLevel();
    }

    protected bool CheckCacheData()
    {
        string filename = string.Format("plate{0}.asset", GetCacheSubKey());
        int newVer = cs_xml_data.getInstance.getVer(filename);
        // PlayerPrefs returns 0 for a missing key, and 0 is also treated as "never cached".
        int cacheVer = PlayerPrefs.GetInt(filename);

        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}", newVer, cacheVer));
        }

        // A -1 XML version or no stored version means not cached. With XML version 5, a stored 5
        // counts as cached, while a stored 4 does not.
        if (cacheVer == 0 || newVer == -1)
        {
            return false;
        }
        else if (newVer <= cacheVer)
        {
            return true;
        }

        return false;
    }

    public IEnumerator Preload(System.Action<int> onProgress, int startProgress, int endProgrees, List<string> errorMsgs)
    {
        // With 0 to 100, the loading page reports 0 to 5 and the game download reports 5 to 100.
        return CoroutineV2.Serial(
            PreloadLoadingPage(onProgress, startProgress, startProgress + 5, errorMsgs),  // 5% Loading
            DownloadGame(true, onProgress, startProgress + 5, endProgrees, errorMsgs));   // 95% Game
    }

    public IEnumerator PreloadLoadingPage(System.Action<int> onProgress, int startProgress, int endProgrees, List<string> errorMsgs)
    {
        // The end value is always reported, even with no load page or a failed load.
        onProgress(startProgress);

        GameLoadPageBundleRequest req = GetLoadPageRequest();
        if (null != req)
        {
            // Marked as preload, so it is only fetched here and not kept as a game bundle.
            req.IsPreload = true;
            yield return CoroutineV2.Single(cs_main.getInstance.getCsAM.LoadFromDownload(req)).Start();

            if (!req.IsSuccess)
            {
                // A failed load page adds an error but does not stop the game download that
                // Preload runs next.
                errorMsgs.Add(string.Format("[{0}] ", req.BundleName));
            }
        }

        onProgress(endProgrees);
    }

    public IEnumerator DownloadGame(bool isPreload, System.Action<int> onProgress, int startProgress, int endProgrees, List<string> errorMsgs)
    {
        onProgress(startProgress);
        GameBundleRequest reqBundle = GetBundleRequest();
        GameExBundleRequest reqExBundle = GetExBundleRequest();
        reqBundle.IsPreload = isPreload;

        // With 5 to 100 and no extra bundle, the unit is 95. With an extra bundle it is 95 / 2 =
        // 47, so the main bundle reports 5 to 52, the extra reports 52 to 99, and the final call
        // reports 100.
        int unitProgress = endProgrees - startProgress;
        // 如果有額外Bundle，則GameBundle和ExBundle各佔50%
        if (null != reqExBundle)
        {
            reqExBundle.IsPreload = isPreload;
            unitProgress = (endProgrees - startProgress) / 2;
        }

        bool isAllSuccess = true;
        cs_g_assetbundle_manager manager = cs_main.getInstance.getCsAM;

        yield return CoroutineV2.Single(manager.LoadFromDownload(reqBundle, (x) =>
        {
            onProgress(startProgress + (int)(unitProgress * x));
        })).Start();

        if (reqBundle.IsSuccess)
        {
            // A preload only fetches; a normal download also caches the bundle for play.
            if (!isPreload)
            {
                manager.CacheGameBundle(reqBundle);
            }
        }
        else
        {
            isAllSuccess = false;
            errorMsgs.Add(string.Format("[{0}] ", reqBundle.BundleName));
        }

        if (null != reqExBundle)
        {
            // The extra bundle is fetched even if the main bundle failed.
            yield return CoroutineV2.Single(manager.LoadFromDownload(reqExBundle, (x) =>
            {
                onProgress(startProgress + unitProgress + (int)(unitProgress * x));
            })).Start();

            if (reqExBundle.IsSuccess)
            {
                if (!isPreload)
                {
                    // The extra bundle is attached to the main request only on a normal download.
                    reqBundle.InsertExBundle(reqExBundle);
                }
            }
            else
            {
                isAllSuccess = false;
                errorMsgs.Add(string.Format("[{0}] ", reqExBundle.BundleName));
            }
        }

        // 出現錯誤就不要記錄版本
        if (isAllSuccess)
        {
            // The main bundle's version is what gets stored, and it must be at least the XML
            // version for CheckCacheData to treat the table as cached.
            State = TableState.DownloadComplete;
            string filename = string.Format("plate{0}.asset", GetCacheSubKey());
            PlayerPrefs.SetInt(filename, reqBundle.Ver);
            PlayerPrefs.Save();
        }

        onProgress(endProgrees);
    }

    public virtual GameExBundleRequest GetExBundleRequest()
    {
        return null;
    }

    public virtual GameLoadPageBundleRequest GetLoadPageRequest()
    {
        return null;
    }

    /// <summary>
    /// Maps a server game id to a lobby table Id. The listed group resolves through getBetID(id);
    /// game 15 with id 3 gives 70003. Unknown ids log an error and return 0.
    /// </summary>
    public static int GameIdToId(int gameId, int id = 0)
    {
        switch (gameId)
        {
            case 3:
            case 7:
            case 8:
            case 9:
            case 10:
            case 12:
            case 13:
            case 14:
            case 17:
            case 19:
            case 24:
            case 25:
                return cs_xml_data.getInstance.getBetID(id);

            case 4:
                return 20000;

            case 5:// 輪盤
                return 10000;

            case 11:
                return 60000;

            case 15:// 刮刮樂
                return 70000 + id;

            case 16: // 賽馬
                return 80000;

            case 18: // 大富翁
                return 80001;

            case 20: // 麻將賓果
                return 90001;

            case 21: // 打魚機
                return 100001;

            case 22: // 象棋麻將機
                return 110001;

            case 63: // 攀岩機
                return 40000;

            case 23: // OMG打魚機
                return 120001;

            default:
                Debug.LogError("未知的GameID: " + gameId);
                return 0;
        }
    }

    /// <summary>
    /// Returns gameId * 1000 + id, so game 16 gives 16001. Game 7 instead adds getBetID(id) and
    /// subtracts 200.
    /// </summary>
    public static int GameIdToPlayerLogId(int gameId, int id = 1)
    {
        switch (gameId)
        {
            case 7:
                return gameId * 1000 + cs_xml_data.getInstance.getBetID(id) - 200;
        }

        return gameId * 1000 + id;
    }
}
