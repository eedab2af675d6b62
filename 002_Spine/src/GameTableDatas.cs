/*
 * Registry of lobby game table data keyed by table id, plus a map from each entry's download id to
 * its table id. SetData fills it from slot and scratch XML records and a fixed list of other
 * games, then resets progress for slots already queued for download; GetAllData runs that and then
 * sends two requests. Once built, the object acts as an observer of LobbyTableObs, and OnBridge
 * applies each lobby notification to the matching entry and announces the changed id through
 * TableDataRegister. SetData needs empty maps, because AddData throws on repeated keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTableDatas : IDatas
{
    private ObserverImpl _observer;
    protected Dictionary<int, GameTableData> _gameTableDatas;
    /// <summary>
    /// Filled in step with _gameTableDatas by AddData so GetDataByDownloadId can turn download
    /// notifications into table entries.
    /// </summary>
    protected Dictionary<int, int> _downloadIdToBetId;


    #region 建構子
    public GameTableDatas()
    {
        this._gameTableDatas = new Dictionary<int, GameTableData>();
        this._downloadIdToBetId = new Dictionary<int, int>();
        this._observer = new ObserverImpl("GameTableDatas");
        // Subscribes to LobbyTableObs; notifications reach OnBridge through the OnSubjectNotify
        // callback assigned next.
        this._observer.AttachObesrvCb(LobbyTableObs.Instance);
        this._observer.OnSubjectNotify = this.OnBridge;
    }
    #endregion

    #region 建立資料
    /// <summary>
    /// 建立GameTableData資料
    /// </summary>
    public void SetData()
    {
        // CheckReadyWebDownload must come last so every entry it looks up already exists.
        this.AddSlotGameData();
        this.AddScratchData();
        this.AddOtherGameData();
        this.CheckReadyWebDownload();
    }
    #endregion

    /// <summary>
    /// Empties both maps together; SetData after Clear rebuilds them, while a second SetData
    /// without Clear throws on the repeated keys.
    /// </summary>
    public void Clear()
    {
        this._gameTableDatas.Clear();
        this._downloadIdToBetId.Clear();
    }


    /// <summary>
    /// 把遊戲資料GameTableData加入Dictionary中。並把更新需要的下載ID也加入Dictionary，對應到遊戲桌ID
    /// </summary>
    /// <param name="id"></param>
    /// <param name="data"></param>
    private void AddData(int id, GameTableData data)
    {
        // Dictionary.Add throws on a repeated table id or download id, so two entries sharing a
        // download id cannot both be stored.
        this._gameTableDatas.Add(id, data);
        this._downloadIdToBetId.Add(data.GetDownloadId(), id);
    }

    /// <summary>
    /// 將拉霸遊戲資料放入
    /// </summary>
    private void AddSlotGameData()
    {
        foreach (var tData in cs_xml_data.getInstance.XmlSlotDataDic)
        {
            // Each slot record is wrapped, initialised, then stored under the id the wrapper
            // reports.
            SlotTableData data = new SlotTableData(tData.Value);
            data.Initial();
            this.AddData(data.Id, data);
        }
    }

    /// <summary>
    /// 將刮刮樂遊戲資料放入
    /// </summary>
    private void AddScratchData()
    {
        foreach (var tData in cs_xml_data.getInstance.XmlScratchDic)
        {
            ScratchTableData data = new ScratchTableData(tData.Value);
            data.Initial();
            this.AddData(data.Id, data);
        }
    }
    
    /// <summary>
    /// 將其他遊戲資料放入
    /// </summary>
    private void AddOtherGameData()
    {
        // Names the factory does not recognise yield null and are skipped; known ones are keyed by
        // the list's key, not by data.Id.
        foreach (var gameName in DefOtherGame.OTHER_GAME_NAME)
        {
            GameTableData data = this.CreateOtherData(gameName.Value);
            if (data != null)
            {
                data.Initial();
                this.AddData(gameName.Key, data);
            }
        }
    }

    /// <summary>
    /// 建立其他遊戲資料
    /// </summary>
    /// <param name="gameName"></param>
    /// <returns></returns>
    private GameTableData CreateOtherData(string gameName)
    {
        // Any name not listed returns null, which AddOtherGameData treats as nothing to add.
        GameTableData data = null;
        switch (gameName)
        {
            case "roulette":
                data = new RouletteTableData();
                break;
            case "blackjack":
                data = new BlackJackTableData();
                break;
            case "fivepoker":
                data = new FivePokerTableData();
                break;
            case "lot":
                data = new LotteryTableData();
                break;
            case "bingo":
                data = new BingoTableData();
                break;
            case "scratch":
                data = new ScratchsTableData();
                break;
            case "realhorseracing":
                data = new HorseRacingTableData();
                break;
            case "monopoly":
                data = new MonopolyTableData();
                break;
            case "mjbingo":
                data = new MjBingoTableData();
                break;
            case "fishhunter":
                data = new FishHunterTableData();
                break;
            case "xiangqimj":
                data = new XiangqiMjTableData();
                break;
            case "fishhunter2":
                data = new FishHunter2TableData();
                break;
        }
        return data;
    }

    /// <summary>
    /// 取得遊戲資料
    /// </summary>
    public GameTableData GetData(int id)
    {
        // A missing id returns null rather than throwing; the warning is logged only when
        // GameConfig.DEBUG is set.
        if (this._gameTableDatas.ContainsKey(id))
        {
            return this._gameTableDatas[id];
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("找不到遊戲桌資料: " + id);
            }
            return null;
        }
    }

    /// <summary>
    /// 使用遊戲名稱取得遊戲資料
    /// </summary>
    /// <param name="themeName"></param>
    /// <returns></returns>
    public GameTableData GetDataByThemeName(string themeName)
    {
        // A theme name is mapped to a slot id through DefOtherGame.NameToId and then resolved like
        // any slot id; an unknown name returns null without a warning.
        if (DefOtherGame.NameToId.ContainsKey(themeName))
        {
            return GetDataBySlotId(DefOtherGame.NameToId[themeName]);
        }
        return null;
    }

    /// <summary>
    /// 使用slotID取得遊戲資料
    /// </summary>
    /// <param name="slotId"></param>
    /// <returns></returns>
    public GameTableData GetDataBySlotId(int slotId)
    {
        // Slot ids are turned into table ids by cs_xml_data.getBetID before the lookup.
        return this.GetData(cs_xml_data.getInstance.getBetID(slotId));
    }

    /// <summary>
    /// 使用ScratchID取得遊戲資料
    /// </summary>
    /// <param name="scratchId"></param>
    /// <returns></returns>
    public GameTableData GetDataByScratchId(int scratchId)
    {
        // Scratch table ids sit at a fixed offset, so scratch id 5 looks up table 70005.
        return this.GetData(scratchId + 70000);
    }

    /// <summary>
    /// 使用PackageID取得遊戲資料
    /// </summary>
    /// <returns></returns>
    public GameTableData GetDataByDownloadId(int downloadId)
    {
        // An unknown download id returns null without a warning.
        if (this._downloadIdToBetId.ContainsKey(downloadId))
        {
            return this.GetData(this._downloadIdToBetId[downloadId]);
        }
        return null;
    }

    /// <summary>
    /// 檢查是否有未下載完整的遊戲需要下載
    /// </summary>
    protected void CheckReadyWebDownload()
    {
        // Each slot id already queued for download gets SetProgress(0, false); ids without an
        // entry are skipped.
        int[] tRunSlotIds = cs_main.getInstance.getCsAM.getDownloadSlotId();

        for (int i = 0; i < tRunSlotIds.Length; i++)
        {
            var data = this.GetDataBySlotId(tRunSlotIds[i]);
            if (data != null)
            {
                data.SetProgress(0, false);
            }
        }
    }

    /// <summary>
    /// 更新遊戲資料
    /// </summary>
    private void UpdateTableEvent()
    {
        // A null buffer changes nothing; otherwise each record goes to the entry whose table id
        // equals its nBetID, along with its 1-based position, so the first record gets 1.
        var info = cs_main.getInstance.SlotEventDataBuf;
        if (info != null)
        {
            for (int i = 0, n = info.Length; i < n; i++)
            {
                cs_slots_event_data_lv_limit tEventData = info[i];
                GameTableData data = this.GetData(tEventData.nBetID);
                if (data != null)
                {
                    data.SetEventData(tEventData, i + 1);
                }
            }
        }
    }

    /// <summary>
    /// 更新遊戲收藏列表
    /// </summary>
    private void UpdateFavorite()
    {
        // Favourite ThemeIDs are resolved as slot ids; entries without a table are ignored, and
        // the others take the item's SortID.
        var favoriteList = cs_main.getInstance.GetFavoriteList;
        foreach (var itemInfo in favoriteList)
        {
            GameTableData data = GetDataBySlotId((int)itemInfo.ThemeID);
            if (data != null)
            {
                data.FavoriteSortID = itemInfo.SortID;
            }
        }
    }

    /// <summary>
    /// 接收C#端資料事件處理分派
    /// </summary>
    /// <param name="subject"></param>
    /// <param name="notify_kind"></param>
    /// <param name="args"></param>
    private void OnBridge(Subject subject, int notify_kind, ArrayList args)
    {
        // Only LOBBY_TABLE subjects are handled. The layout of args depends on notify_kind, and
        // each cast throws if the types differ; e.g. 1000 expects int, int and bool.
        if (subject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                // Each case that finds its entry updates it, then invokes TableDataRegister with
                // EventDefine.Lobby and that entry's id so listeners refresh that one table.
                case 1000: //設定遊戲下載進度
                    int downloadId = (int)args[0];
                    GameTableData data = this.GetDataByDownloadId(downloadId);
                    if (data != null)
                    {
                        data.SetProgress((int)args[1], (bool)args[2]);
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data.Id);
                    }
                    break;
                case 1001: //遊戲解壓縮失敗
                    int unZipFailDownloadId = (int)args[0];
                    GameTableData data2 = this.GetDataByDownloadId(unZipFailDownloadId);
                    if (data2 != null)
                    {
                        // A failed unzip sets the state back to NeedDownload instead of touching
                        // progress.
                        data2.State = GameTableData.TableState.NeedDownload;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data2.Id);
                    }
                    break;
                case 1002: //設定遊戲鎖定狀態
                    int tableId = (int)args[0];
                    bool isLock = (bool)args[1];
                    GameTableData data3 = this.GetData(tableId);
                    if (data3 != null)
                    {
                        data3.IsLock = isLock;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data3.Id);
                    }
                    break;
                case 1003: //遊戲開啟中
                    int openTableId = (int)args[0];
                    GameTableData data4 = this.GetData(openTableId);
                    if (data4 != null)
                    {
                        data4.IsClose = false;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data4.Id);
                    }
                    break;
                case 1004: //遊戲維護中
                    int closeTableId = (int)args[0];
                    GameTableData data5 = this.GetData(closeTableId);
                    if (data5 != null)
                    {
                        data5.IsClose = true;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data5.Id);
                    }
                    break;
                case 1009: //刷新燈泡遊戲
                    // Uses a fixed table id and casts to LotteryTableData without a type check, so
                    // that id must hold a lottery entry.
                    GameTableData data7 = this.GetData(40000);
                    if (data7 != null)
                    {
                        // LastTime is filled only when _nType is 1 and _nLastTime is non-zero,
                        // formatted as HH:MM:SS (e.g. 3725 becomes 01:02:05); otherwise it is
                        // cleared.
                        if (cs_main.getInstance.getCsLo._nType == 1 && cs_main.getInstance.getCsLo._nLastTime != 0)
                        {
                            ((LotteryTableData)data7).LastTime = cs_main.getInstance.getCsLo._nLastTime.ExFormatTimeHHMMSS();
                        }
                        else
                        {
                            ((LotteryTableData)data7).LastTime = string.Empty;
                        }

                        ((LotteryTableData)data7).Jackpot = cs_main.getInstance.getCsLo._nRewardJP;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data7.Id);
                    }
                    break;
                case 1018: //single角子機JP
                    int slotId = (int)args[0];
                    int type = (int)args[1];
                    int unUse = (int)args[2];
                    double jp = (double)args[3];
                    GameTableData data8 = this.GetDataBySlotId(slotId);
                    // Only SlotTableData entries take this jackpot value; other entry types are
                    // left alone and no event fires.
                    if (data8 != null && data8 is SlotTableData)
                    {
                        ((SlotTableData)data8).Jackpot = jp;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data8.Id);
                    }
                    break;
                case 1016: //大富翁JP
                    int jpType = (int)args[0];
                    double jpValue = (double)args[1];
                    GameTableData data10 = this.GetData(80001);
                    if (data10 != null)
                    {
                        // Type 1 sets JackpotC and type 2 sets JackpotD; any other type changes
                        // nothing but still fires the lobby event.
                        switch (jpType)
                        {
                            case 1:
                                ((MonopolyTableData)data10).JackpotC = jpValue;
                                break;
                            case 2:
                                ((MonopolyTableData)data10).JackpotD = jpValue;
                                break;
                        }

                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, data10.Id);
                    }
                    break;
                case 1019: //捕魚機JP
                    double jpValue2 = (double)args[0];
                    GameTableData fishData = this.GetData(100001);
                    if (fishData != null)
                    {
                        ((FishHunterTableData)fishData).Jackpot = jpValue2;
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, fishData.Id);
                    }
                    break;
                case 1031: //ScratchNumber
                    int packageId = (int)args[0]; //ScratchNumber
                    int unUse1 = (int)args[1];  //index
                    double milit = (double)args[2];
                    double winpot = (double)args[3];
                    // args[0] is resolved as a scratch id through the fixed offset, and
                    // SetScratchInfo receives args[1], args[3], then args[2], not the order they
                    // arrive in.
                    var tableData = this.GetDataByScratchId(packageId);
                    if (tableData != null)
                    {
                        ScratchTableData d = (ScratchTableData)tableData;
                        d.SetScratchInfo(unUse1, winpot, milit);
                        TableDataRegister.Instance.Invoke((int)EventDefine.Lobby, d.Id);
                    }
                    break;
                case 1017: //favorite
                    // Favourite and event refreshes read their data from cs_main rather than args
                    // and fire no per-table event here.
                    UpdateFavorite();
                    break;
                case 1032: //Event Data
                    UpdateTableEvent();
                    break;
            }
        }
    }

    public static IEnumerator GetAllData()
    {
        // 新增資料
        DatasManager.Get<GameTableDatas>().SetData();
        // The tables are built synchronously before the two requests are sent; the enumerator then
        // ends without yielding a value.
        cs_net_sender.getInstance.sendClientAction((uint)cs_net_sender.FunctionFlag.DOWNLOAD_3RDGAME_APK, 3, 0);
        cs_net_sender.getInstance.sendInquiryFavoriteGame();

        yield break;
    }
}
