/*
 * Runs the boss-fight lobby window. It shows a scrolling list of scheduled bosses, one card per
 * currently running boss session with countdown and hearts, the 3D model of the selected boss, and
 * leaderboard and info pages that are created on first use. BOSSFIGHT notifications drive it: 1000
 * shows the window, 1002 supplies the live session ids and rebuilds the list and cards, and 1010
 * delivers leaderboard data. While the panel is active, Update ticks every countdown each frame.
 * It sends client action 71 every three seconds and action 73 every ten seconds while the
 * leaderboard is open. Pages and models are hidden by moving them to a far-off position rather
 * than by deactivating them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_bossFight_lobby : cs_ngui_base {
    GameObject _btnClose;
    GameObject _btnLeaderBoard;
    GameObject _btnLeaderBoardClose;
    GameObject _btnInfo;
    GameObject _btnInfoClose;
    GameObject _panelAllBoss;
    GameObject _panelCurBoss;

    UIWidget _allBossInfoWidge;
    GameObject _bossAnchor;

    GameObject _leaderBoardPage;
    GameObject _infoPage;

    UILabel _labRemainTime;
    UILabel _labMyRank;

    /// <summary>
    /// Cloned boss models keyed by boss id. They are added once by OnBossDownloadComplete and
    /// afterwards only moved between their saved position and _hidePos.
    /// </summary>
    Dictionary<int, GameObject> _bossBuf = new Dictionary<int, GameObject>();
    /// <summary>
    /// Leaderboard rows keyed by rank, starting at 1 (1..N), built once in CreateLeaderBoard.
    /// </summary>
    Dictionary<int, BossRank> _bossRankBuf = new Dictionary<int, BossRank>();

    /// <summary>
    /// One card per slot index, matched by position with _curSessionIDArray.
    /// </summary>
    List<BossInfoCurBoss> _infoCurBossBuf = new List<BossInfoCurBoss>();
    /// <summary>
    /// Keyed by the scroll item's GameObject name, so a recycled item reuses its entry instead of
    /// adding a new one.
    /// </summary>
    Dictionary<string, BossInfoAllBoss> _infoAllBossBuf = new Dictionary<string, BossInfoAllBoss>();

    List<BossStartTime> _bossSetData;

    /// <summary>
    /// Replaced on each 1002 notification; ShowCurBoss and UpdateCurBoss index into it by slot.
    /// </summary>
    int[] _curSessionIDArray;
    /// <summary>
    /// Stays -1 until the player taps a list entry; while it is -1, list item 0 gets auto-selected.
    /// </summary>
    int _curTouchSessionId = -1;

    cs_bossfight_data _csBossData;

    float _timerforUpdate = 0f;
    float _timerforRankUpdate = 0f;

    Vector3 _hidePos = new Vector3(100000f, 100000f, 100000f);

    /// <summary>
    /// Leaderboard seconds remaining; -1 means no countdown has been started yet.
    /// </summary>
    int _curTime = -1;
    int _rankOverallMember = 0;
    float _tempTime = 0;
    /// <summary>
    /// Version of the last leaderboard data applied. It is sent with every action 73 request, and a
    /// 1010 reply with the same version skips the table refresh.
    /// </summary>
    int _rankVersion = 0;


    /// <summary>
    /// Allows only one boss bundle download at a time; ShowBoss drops requests for unloaded bosses
    /// while it is true.
    /// </summary>
    bool _isDownloading = false;

    /// <summary>
    /// Each model's original local position, needed to bring it back after hiding has overwritten
    /// localPosition.
    /// </summary>
    Dictionary<int, Vector3> _bossPosDic = new Dictionary<int, Vector3>();

    UjScrollView _ujsv_re_grid;

    public cs_ngui_bossFight_lobby()
        : base(msg: false, bundle: false, panelPrefab: null) {
        // ui prefab's name
        this._prefabName = "bossFight/BossFightLobby";

        // ngui panel will auto pixel ..so clear flag here
        this._pixelPerfect = false;
        // V_OnNguiBridge only reacts to subjects of kind BOSSFIGHT.
        attachObesrvCb(LobbyTableObs.Instance);
        attachObesrvCb(BossFightObs.Instance);
    }



    protected override void V_Create() {
        _ujsv_re_grid = bindGameObject("AllBossInfo/ScrollContent/obj_scroll_view").GetComponent<UjScrollView>();
        _ujsv_re_grid.Reposition(null);
        _btnInfo = bindGameObject("Info");
        _btnLeaderBoard = bindGameObject("LeaderBoard");

        // Source for all server-side boss lookups by session id and for the server clock used to
        // build the schedule.
        _csBossData = cs_main.getInstance.getBossFightData;

        _panelCurBoss = bindGameObject("NowBossInfo/Anchor");
        _btnClose = bindGameObject("Close");

        _bossAnchor = bindGameObject("AllBossInfo/SelectedBoss/anim3d_main/Anchor");

        // defautl closed
        visible = false;

        // The window starts hidden (set just above) and becomes visible only on notification 1000.
        this.setOrder(DefNguiOrder.ACTIVITY);
    }

    /// <summary>
    /// A slot index at or past the card count creates a new card; otherwise the existing card is
    /// refreshed. Cards sit 365 units apart: index 0 at x = -365, 1 at 0, 2 at 365.
    /// </summary>
    public void ShowCurBoss(int index) {
        if (_infoCurBossBuf.Count <= index) {
            string prefabName = "_prefab/ngui/bossFight/list_now_boss_info";
            GameObject res = ResourcesBundleLoader.Load(prefabName, typeof(GameObject)) as GameObject;
            if (res != null) {
                GameObject go = GameObject.Instantiate(res) as GameObject;
                go.transform.parent = _panelCurBoss.transform;
                go.transform.localPosition = new Vector3(-365 + (365 * index), -70, 0);
                go.transform.localScale = Vector3.one;

                BossSettingData svrBossData = _csBossData.GetCurBossData(_curSessionIDArray[index]);
                cs_boss_setting_data_xml xmlBossData = cs_xml_data.getInstance.getBossSetting(_curSessionIDArray[index]);
                // If either the server data or the XML data for the session is missing, the clone
                // is destroyed and never added to the buffer. A later call for the same slot
                // then creates another clone.
                if (svrBossData != null && xmlBossData != null) {
                    BossInfoCurBoss info = new BossInfoCurBoss(xmlBossData, svrBossData, go);
                    info.InitTable();
                    // The card's session id comes from the XML entry, and the server data is
                    // looked up again by it to fill the first countdown, hearts and state.
                    BossSettingData data = _csBossData.GetCurBossData(info.getSessionId);
                    info.UpdateContent(data.RemainingTime, data.CurHp, data.State);
                    _infoCurBossBuf.Add(info);
                } else {
                    GameObject.Destroy(go);
                }
            } else {
                Debug.LogError(string.Format("missing prefab: {0}", prefabName));
            }
        } else {
            UpdateCurBoss(index);
        }
    }

    /// <summary>
    /// Reactivates a card that HideAllCurBoss may have turned off. If the slot now holds another
    /// session, the card is rebound; then it is refreshed from the server data.
    /// </summary>
    public void UpdateCurBoss(int index) {
        BossInfoCurBoss curBoss = _infoCurBossBuf[index];
        if (!curBoss.Go.activeSelf) {
            curBoss.Go.SetActive(true);
        }

        // 如果session id跟現有不一樣表示換遊戲
        if (curBoss.getSessionId != _curSessionIDArray[index]) {
            if (GameConfig.DEBUG) {
                Debug.LogWarning("lobby UpdateCurBoss 變更機台");
            }

            BossSettingData svrData = _csBossData.GetCurBossData(_curSessionIDArray[index]);
            cs_boss_setting_data_xml xmlData = cs_xml_data.getInstance.getBossSetting(_curSessionIDArray[index]);

            curBoss.ChangeGame(xmlData, svrData);
        }

        BossSettingData data2 = _csBossData.GetCurBossData(_curSessionIDArray[index]);
        curBoss.UpdateContent(data2.RemainingTime, data2.CurHp, data2.State);
    }


    protected override bool V_OnNguiWndEvent(aNguiEvent e) {
        if ((e.evnetType == NguiEventType.onClick)) {
            // Buttons are checked in a fixed order. Any click that matches none of them is tested
            // against the boss list entries, and every click returns true.
            if (e.fromGameObj.Equals(_btnClose)) {
                ArrayList arg = new ArrayList();
                arg.Add(false);
                BossFightSubject.Instance.SubjectNotify(1001, arg);
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BossClose);
                visible = false;
                DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_4);
            } else if (e.fromGameObj.Equals(_btnLeaderBoard)) {
                if (_leaderBoardPage == null) {
                    CreateLeaderBoard();
                } else {
                    // Reopening just moves the page back to the origin. Update uses exactly this
                    // position to decide whether to poll the leaderboard.
                    _leaderBoardPage.gameObject.transform.localPosition = Vector3.zero;
                }

                // The 3D model would draw over the page, so the whole boss anchor is moved away.
                Hide3DBoss(true);
                // Asks for leaderboard data; the answer comes back as notification 1010.
                cs_net_sender.getInstance.sendClientAction(73u, _rankVersion);
            } else if (e.fromGameObj.Equals(_btnLeaderBoardClose)) {
                _leaderBoardPage.gameObject.transform.localPosition = _hidePos;

                Hide3DBoss(false);
            } else if (e.fromGameObj.Equals(_btnInfo)) {
                if (_infoPage == null) {
                    CreateInfoPage();
                } else {
                    _infoPage.gameObject.transform.localPosition = Vector3.zero;
                }

                Hide3DBoss(true);
            } else if ((_btnInfoClose != null) && e.fromGameObj.Equals(_btnInfoClose)) {
                _infoPage.gameObject.transform.localPosition = _hidePos;

                Hide3DBoss(false);
            } else {
                // The tapped entry becomes selected and its model is shown; every other entry is
                // deselected.
                foreach (KeyValuePair<string, BossInfoAllBoss> kvp in _infoAllBossBuf) {
                    BossInfoAllBoss curBoss = _infoAllBossBuf[kvp.Key];
                    if (e.fromGameObj.Equals(curBoss.Go)) {
                        _curTouchSessionId = curBoss.SessionId;
                        ShowBoss(curBoss.BossId);
                        curBoss.IsSelect(true);
                    } else {
                        curBoss.IsSelect(false);
                    }
                }
            }

            return true;
        }

        return false;
    }
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
        if (suject.getSubjectKind() == SubjectKind.BOSSFIGHT) {
            switch (notify_kind) {
                case 1000:
                    visible = true;
                    break;
                case 1002:
                    // The schedule list is rebuilt before the session ids are replaced.
                    UpdateAllBossInfo();
                    _curSessionIDArray = (int[])args[0];

                    // When the session count shrinks, every card is hidden first and ShowCurBoss
                    // reactivates only the ones still in range. For example, with 3 cards and 2
                    // sessions, card 2 stays hidden.
                    if (_curSessionIDArray.Length < _infoCurBossBuf.Count) {
                        HideAllCurBoss();
                    }

                    // The bound i <= Count lets the loop append one new card per step. Count grows
                    // after each success, so with 0 cards and 3 sessions it creates cards 0, 1 and
                    // 2. If creation at slot i fails, Count stays i and the loop ends.
                    for (int i = 0; i < _curSessionIDArray.Length && i <= _infoCurBossBuf.Count; i++) {
                        ShowCurBoss(i);
                    }

                    break;
                case 1010:
                    // Argument layout: [0] version, [1] my rank, [2] remaining seconds, [3] entry
                    // count, [4] rank array. The player's rank is updated on every reply.
                    int version = (int)args[0];
                    int myRank = (int)args[1];
                    UpdateLeaderBoardMyRank(myRank);
                    if (_rankVersion != version) {
                        int t = (int)args[2];
                        SetLeaderBoardTime(t);
                        UpdateLeaderBoard((int)args[3], (BossOverallRankData[])args[4]);
                        _rankVersion = version;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible) {
        // Deactivating the panel also stops Update, which returns early when the panel is
        // inactive, so the countdowns and polling pause while the window is hidden.
        _panelGameObj.SetActive(isVisible);
    }


    protected override void V_Destroy() {
    }

    void UpdateAllBossInfo() {
        // The XML schedule is filtered by the server's current weekday and time, then the scroll
        // view is told how many items to bind through UpdateRequest.
        _bossSetData = cs_xml_data.getInstance.getBossAllList(_csBossData.WeekDay, _csBossData.Hour, _csBossData.Min, _csBossData.Sec);
        _ujsv_re_grid.SetContent(_bossSetData.Count, UpdateRequest);
    }

    /// <summary>
    /// Binds one recycled scroll item to schedule entry index and fills its labels from the XML
    /// boss settings.
    /// </summary>
    void UpdateRequest(Transform t, int index) {
        BossStartTime curData = _bossSetData[index];
        GameObject selectedImg = t.Find("SelectBg").gameObject;
        UILabel bossName = t.Find("Name").GetComponent<UILabel>();
        UILabel machineSlot = t.Find("Slot").GetComponent<UILabel>();
        UILabel bossPrize = t.Find("Prize").GetComponent<UILabel>();
        UILabel startTime = t.Find("StartTime").GetComponent<UILabel>();
        cs_boss_setting_data_xml bossSetting = cs_xml_data.getInstance.getBossSetting(curData.SessionID);
        bossName.text = bossSetting.getName;
        machineSlot.text = cs_xml_data.getInstance.getSlotsFullGameNameBySlotsDataID(bossSetting.getSlotId);
        bossPrize.text = GMethod.conversionCashPoint(bossSetting.getPrize.ToString(), 3);
        startTime.text = GMethod.getTimeFromSec(curData.Time);
        // A recycled item may still show another entry's highlight, so it is cleared before the
        // selection is decided again.
        selectedImg.SetActive(false);

        string objName = t.gameObject.name;
        // On rebind, the existing entry is repointed at the new session and its countdown is
        // restarted with SetTime.
        if (_infoAllBossBuf.ContainsKey(objName)) {
            _infoAllBossBuf[objName].SessionId = curData.SessionID;
            _infoAllBossBuf[objName].BossId = bossSetting.getBossId;
            _infoAllBossBuf[objName].Go = t.gameObject;
            _infoAllBossBuf[objName].SelectedBg = selectedImg;
            _infoAllBossBuf[objName].TimeLabel = startTime;
            _infoAllBossBuf[objName].SetTime(curData.Time);
        } else {
            _infoAllBossBuf.Add(objName, new BossInfoAllBoss() {
                SessionId = curData.SessionID,
                BossId = bossSetting.getBossId,
                Go = t.gameObject,
                SelectedBg = selectedImg,
                TimeLabel = startTime
            });
        }

        // With nothing tapped yet, the first entry is highlighted and its boss model is shown.
        if ((_curTouchSessionId == -1) && (index == 0)) {
            selectedImg.SetActive(true);
            ShowBoss(bossSetting.getBossId);
        }

        // Keeps the tapped session highlighted when its item is bound again after scrolling.
        if (_curTouchSessionId == curData.SessionID) {
            selectedImg.SetActive(true);
        }
    }

    /// <summary>
    /// Cards are only deactivated and stay in the buffer, so UpdateCurBoss can reuse them.
    /// </summary>
    void HideAllCurBoss() {
        for (int i = 0; i < _infoCurBossBuf.Count; i++) {
            BossInfoCurBoss curBoss = _infoCurBossBuf[i];
            curBoss.Go.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every loaded model, then shows the requested one, or starts loading it if no clone
    /// exists yet.
    /// </summary>
    void ShowBoss(int bossId) {
        // 關掉所有的boss顯示
        hideAllBossAnim();

        // 如果buf有就顯示該boss, 沒有就載入
        if (_bossBuf.ContainsKey(bossId)) {
            _bossBuf[bossId].gameObject.transform.localPosition = _bossPosDic[bossId];
        } else {
            // The request is dropped, not queued. Because every model was just hidden, nothing is
            // shown until the running download finishes, and that download then shows the boss it
            // loaded.
            if (_isDownloading) {
                return;
            }
            _isDownloading = true;

            // The bundle load runs first, then the callback. On failure the flag is cleared so a
            // later selection can try again.
            var req = new BossBundleRequest(bossId);
            CoroutineV2.Serial(
                cs_main.getInstance.getCsAM.Load(req),
                CoroutineV2.Action(() => {
                    if (req.IsSuccess) {
                        OnBossDownloadComplete(bossId);
                    } else {
                        _isDownloading = false;
                    }
                }, 0)
            ).Start();
        }
    }

    /// <summary>
    /// Clones bundle prefab "_boss{id}" (boss 12 loads "_boss12") under the boss anchor and records
    /// it in both the model and position buffers.
    /// </summary>
    void OnBossDownloadComplete(int bossId) {
        string prefabName = string.Format("_boss{0}", bossId);
        GameObject res = cs_main.getInstance.getCsAM.getUIAssetbundle(prefabName);
        if (res == null) {
            Debug.LogError(string.Format("missing prefab: {0}", prefabName));
            _isDownloading = false;
            return;
        }
        GameObject clone = GameObject.Instantiate(res) as GameObject;
        // Setting transform.parent keeps world position, so the prefab's local position and scale
        // are saved first and put back relative to the anchor.
        Vector3 pos = clone.transform.localPosition;
        Vector3 scale = clone.transform.localScale;
        clone.transform.parent = _bossAnchor.transform;
        clone.transform.localPosition = pos;
        clone.transform.localScale = scale;
        _bossBuf.Add(bossId, clone);
        _bossPosDic.Add(bossId, pos);
        _isDownloading = false;
    }

    // 更新時間, 三秒發一次更新
    new public void Update() {
        if (_panelGameObj == null || _panelGameObj.activeInHierarchy == false) {
            return;
        }

        // update lobby bossInfo
        foreach (KeyValuePair<string, BossInfoAllBoss> kvp in _infoAllBossBuf) {
            BossInfoAllBoss curBoss = _infoAllBossBuf[kvp.Key];
            curBoss.TimeUpdate();
        }

        for (int i = 0; i < _infoCurBossBuf.Count; i++) {
            _infoCurBossBuf[i].TimeUpdate();
        }

        LeaderBoardTimeUpdate();

        _timerforUpdate += Time.deltaTime;

        if (_timerforUpdate > 3.0f) {
            // Subtracting rather than zeroing keeps the overshoot: 3.02 seconds leaves 0.02 toward
            // the next request.
            _timerforUpdate -= 3.0f;
            cs_net_sender.getInstance.sendClientAction(71u);
        }

        // 排行榜update, 畫面可見才呼叫
        if (_leaderBoardPage != null && _leaderBoardPage.transform.localPosition == Vector3.zero) {
            // This timer only advances while the page is at the origin, and it keeps its value
            // while the page is hidden.
            _timerforRankUpdate += Time.deltaTime;

            if (_timerforRankUpdate > 10.0f) {
                _timerforRankUpdate -= 10.0f;
                cs_net_sender.getInstance.sendClientAction(73u, _rankVersion);
            }
        }
    }

    /// <summary>
    /// Returns the slot of the first card whose bet id matches, or -1 when none does.
    /// </summary>
    int findIndex(int bet_id) {
        int index = -1;
        for (int i = 0; i < _infoCurBossBuf.Count; i++) {
            if (bet_id == _infoCurBossBuf[i].getBetId) {
                index = i;
                break;
            }
        }

        return index;
    }

    // 關閉所有彩現
    void hideAllBossAnim() {
        // Models are moved away rather than deactivated, which is why ShowBoss restores them from
        // _bossPosDic.
        foreach (KeyValuePair<int, GameObject> kvp in _bossBuf) {
            _bossBuf[kvp.Key].gameObject.transform.localPosition = _hidePos;
        }
    }

    void Hide3DBoss(bool isHide) {
        if (isHide) {
            _bossAnchor.transform.localPosition = _hidePos;
        } else {
            // The two-argument Vector3 leaves z at 0.
            _bossAnchor.transform.localPosition = new Vector3(-340.0f, 23.0f);
        }
    }

    /// <summary>
    /// Clones the info page once and binds its close button by Unity's "(Clone)" name suffix. The
    /// button's forwarding component is pointed at this window's panel.
    /// </summary>
    void CreateInfoPage() {
        string prefabName = "_prefab/ngui/bossFight/InfoPage";
        _infoPage = InitCloneObject(prefabName, _panelGameObj, Vector3.one, Vector3.zero);
        _btnInfoClose = bindGameObject("InfoPage(Clone)/Close");
        _btnInfoClose.gameObject.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = panelGameObj;
    }

    void CreateLeaderBoard() {
        string prefabName = "_prefab/ngui/bossFight/LeaderBoard";
        _leaderBoardPage = InitCloneObject(prefabName, _panelGameObj, Vector3.one, Vector3.zero);
        _btnLeaderBoardClose = bindGameObject("LeaderBoard(Clone)/Close");
        _btnLeaderBoardClose.gameObject.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = panelGameObj;

        // Each UIPanel inside the page is pushed up by the page panel's depth, so the page's
        // scroll contents draw above the lobby.
        UIPanel[] panels = _leaderBoardPage.gameObject.GetComponentsInChildren<UIPanel>();
        for (int i = 0; i < panels.Length; i++) {
            panels[i].depth += _leaderBoardPage.GetComponent<UIPanel>().depth;
        }

        _labRemainTime = _leaderBoardPage.transform.Find("Content/RemainTime").GetComponent<UILabel>();
        _labMyRank = _leaderBoardPage.transform.Find("Content/MyRank").GetComponent<UILabel>();
        Transform gridPanel = _leaderBoardPage.transform.Find("Content/ScrollContent/UIGrid");

        _rankOverallMember = cs_xml_data.getInstance.getBossOverallMember();

        string listPrefabName = "_prefab/ngui/bossFight/list_LeaderBoard";

        // Builds one row per overall member count from XML, keyed 1..N. Rows stay hidden until
        // data arrives.
        for (int i = 0; i < _rankOverallMember; i++) {
            GameObject res = ResourcesBundleLoader.Load(listPrefabName, typeof(GameObject)) as GameObject;

            if (res == null && GameConfig.DEBUG) {
                Debug.LogError(string.Format("missing prefab: {0}", listPrefabName));
            }

            GameObject x = GameObject.Instantiate(res) as GameObject;
            x.transform.parent = gridPanel;
            x.transform.localPosition = new Vector3(0, 0, 0);
            x.transform.localScale = Vector3.one;

            BossRank rank = new BossRank(i + 1, x,
                x.transform.Find("Ranking").GetComponent<UILabel>(),
                x.transform.Find("Name").GetComponent<UILabel>(),
                x.transform.Find("Score").GetComponent<UILabel>()
               , x.transform.Find("Money").GetComponent<UILabel>()
                , x.transform.Find("PointFace").gameObject
            );
            rank.SetActive(false);

            _bossRankBuf.Add(i + 1, rank);
        }

        // The note text is string 10544 formatted with the member count.
        _leaderBoardPage.transform.Find("Content/Note").GetComponent<UILabel>().text = string.Format(cs_xml_data.getInstance.getStr(10544), _rankOverallMember);
    }

    /// <summary>
    /// Hides every row, then fills and shows the first total rows: with 20 rows and total 5, rows
    /// 1-5 are shown. dataArray needs at least that many entries.
    /// </summary>
    void UpdateLeaderBoard(int total, BossOverallRankData[] dataArray) {
        for (int i = 0; i < _bossRankBuf.Count; i++) {
            _bossRankBuf[i + 1].SetActive(false);
            if (i < total) {
                _bossRankBuf[i + 1].updateData(dataArray[i]);
                _bossRankBuf[i + 1].SetActive(true);
            }
        }
    }

    void UpdateLeaderBoardMyRank(int myRank) {
        if (_labMyRank != null) {
            // A rank of 0 shows "NO. 999+" and 7 shows "NO. 7". The null check covers 1010 replies
            // that arrive before the page exists.
            _labMyRank.text = "NO. " + (myRank == 0 ? "999+" : myRank.ToString());
        }
    }

    GameObject InitCloneObject(string path, GameObject parent, Vector3 scale, Vector3 pos) {
        GameObject res = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
        GameObject go = GameObject.Instantiate(res) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localScale = scale;
        go.transform.localPosition = pos;
        // The clone's depth is always the lobby panel's depth plus 5, whatever parent is passed.
        go.GetComponent<UIPanel>().depth = _panelGameObj.GetComponent<UIPanel>().depth + 5;
        return go;
    }

    /// <summary>
    /// Ticks once per second: the label shows the current value and then it is decremented.
    /// Starting from 5, it shows 5, 4, 3, 2, 1, then writes zeros every second, because _curTime
    /// stays at 0.
    /// </summary>
    public void LeaderBoardTimeUpdate() {
        if (_curTime < 0) {
            return;
        }

        _tempTime += Time.deltaTime;

        if (_tempTime >= 1.0f) {
            _tempTime = 0;
            if (_curTime >= 1) {
                _labRemainTime.text = GMethod.getTimeFromSec(_curTime);
                _curTime--;
            } else {
                // 可能時間還沒過,但server已排程重傳資料
                _labRemainTime.text = "00:00:00";
            }
        }
    }

    /// <summary>
    /// A value of 0 writes zeros at once and leaves _curTime unchanged.
    /// </summary>
    private void SetLeaderBoardTime(int sec) {
        //強迫下次進來的時候能先update一次
        _tempTime = 1.0f;

        if (sec != 0) {
            _curTime = sec;
        } else {
            _labRemainTime.text = "00:00:00";
        }
    }

    /// <summary>
    /// State for one schedule list item. Its fields are reassigned whenever the scroll view rebinds
    /// the item, and its countdown uses the same once-per-second scheme as the leaderboard.
    /// </summary>
    private class BossInfoAllBoss {
        public int SessionId;
        public int BossId;

        GameObject _go;
        GameObject _selectedBg;

        UILabel _labStartTime;
        float _tempTime = 0f;
        int _curTime = -1;

        public GameObject Go { get { return _go; } set { _go = value; } }
        public GameObject SelectedBg { get { return _selectedBg; } set { _selectedBg = value; } }
        public UILabel TimeLabel { get { return _labStartTime; } set { _labStartTime = value; } }

        public void IsSelect(bool isSelect) {
            _selectedBg.SetActive(isSelect);
        }

        public void TimeUpdate() {
            if (_curTime < 0) {
                return;
            }
            _tempTime += Time.deltaTime;

            if (_tempTime >= 1.0f) {
                _tempTime = 0;
                if (_curTime >= 1) {
                    _labStartTime.text = GMethod.getTimeFromSec(_curTime);
                    _curTime--;
                } else {
                    _labStartTime.text = "00:00:00";
                }
            }
        }

        /// <summary>
        /// Resets the start-time countdown. Setting _tempTime to 1 makes the next TimeUpdate redraw
        /// at once, and a value of 0 shows zeros without touching _curTime.
        /// </summary>
        public void SetTime(int sec) {
            //強迫下次進來的時候能先update一次
            _tempTime = 1.0f;

            if (sec != 0) {
                _curTime = sec;
            } else {
                _labStartTime.text = "00:00:00";
            }
        }
    }

    /// <summary>
    /// One running-boss card, holding the XML and server data it shows, its table control and its
    /// countdown. The heart arrays get 8 slots in the constructor, before Init replaces
    /// _bossMaxHeart with the XML total.
    /// </summary>
    private class BossInfoCurBoss {
        private cs_boss_setting_data_xml _xmlBossData;
        private BossSettingData _svrBossData;
        private GameObject _go;
        private GameObject _gameRoot;
        private GameObject _gameShadow;
        private UILabel _labName;
        private UILabel _labPrize;
        private UILabel _labTime;
        private GameObject[] _heart;
        private GameObject[] _heartBg;
        private GameObject _BossAlive;
        private GameObject _BossDied;
        private int _betId;
        private ObjectSimpleTableControl _table;

        private int _bossMaxHeart = 8;

        private int _sessionId;
        private int _bossId;

        private string _name;
        private int _curTime = -1;
        private int _curHeart;
        private int _state;

        private float _tempTime = 0;
        private Color _timeColor;

        public GameObject Go { get { return _go; } }
        public int getBetId { get { return _betId; } }
        public int getSessionId { get { return _sessionId; } }

        /// <summary>
        /// The bet id is derived from the XML slot id. The label's original colour is saved so
        /// TimeUpdate can restore it after showing red.
        /// </summary>
        public BossInfoCurBoss(cs_boss_setting_data_xml xmlBossData, BossSettingData svrBossData, GameObject go) {
            _xmlBossData = xmlBossData;
            _svrBossData = svrBossData;
            _go = go;
            int betId = cs_xml_data.getInstance.getBetID(xmlBossData.getSlotId);
            _betId = betId;

            _labName = go.transform.Find("Name").GetComponent<UILabel>();
            _labTime = go.transform.Find("Time").GetComponent<UILabel>();
            _labPrize = go.transform.Find("Prize").GetComponent<UILabel>();
            _BossAlive = go.transform.Find("BossAlive").gameObject;
            _BossDied = go.transform.Find("BossDied").gameObject;
            _timeColor = _labTime.color;

            _heart = new GameObject[_bossMaxHeart];
            _heartBg = new GameObject[_bossMaxHeart];

            for (int i = 0; i < _bossMaxHeart; i++) {
                // Finds "BossAlive/Hp/Heart_1" through "Heart_8" and the matching HpBg entries.
                _heart[i] = go.transform.Find("BossAlive/Hp" + "/Heart_" + (i + 1).ToString()).gameObject;
                _heartBg[i] = go.transform.Find("BossAlive/HpBg" + "/Heart_" + (i + 1).ToString()).gameObject;
            }
            Init();
        }

        /// <summary>
        /// Refills the card from XML, preferring the server prize when server data exists. It
        /// resets the time label and colour and shows the alive state. Hearts past the maximum are
        /// hidden with their backgrounds: with a maximum of 5, hearts 6-8 are hidden.
        /// </summary>
        private void Init() {
            _sessionId = _xmlBossData.getSessionId;
            _bossId = _xmlBossData.getBossId;
            _bossMaxHeart = _xmlBossData.getTotalHeart;
            _labName.text = _xmlBossData.getName;
            if (_svrBossData != null) {
                _labPrize.text = GMethod.conversionCashPoint(_svrBossData.Prize);
            } else {
                _labPrize.text = GMethod.conversionCashPoint(_xmlBossData.getPrize);
            }
            _labTime.text = "0:00:00";
            _labTime.color = _timeColor;
            _BossAlive.SetActive(true);
            _BossDied.SetActive(false);

            // 只顯示最大血量
            for (int i = 0; i < 8; i++) {
                if (i >= _bossMaxHeart) {
                    _heart[i].SetActive(false);
                    _heartBg[i].SetActive(false);
                } else {
                    _heart[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Must run before ChangeGame, which calls SetData on _table.
        /// </summary>
        public void InitTable() {
            _table = new ObjectSimpleTableControl(_go.transform.Find("Anchor").gameObject);
            _table.Create().Show();
            _table.SetData(DatasManager.Get<GameTableDatas>().GetData(_betId));
        }

        /// <summary>
        /// Init also updates _sessionId from the new XML entry. The table data is reloaded only
        /// when the bet id actually changes.
        /// </summary>
        public void ChangeGame(cs_boss_setting_data_xml bossData, BossSettingData svrBoss) {
            var slotID = cs_xml_data.getInstance.getBetID(bossData.getSlotId);
            _xmlBossData = bossData;
            _svrBossData = svrBoss;
            Init();

            if (_betId != slotID) {
                _betId = slotID;
                _table.SetData(DatasManager.Get<GameTableDatas>().GetData(_betId));
            }
        }

        /// <summary>
        /// Idle before a countdown is set and while state is 1. Under 60 seconds the time turns
        /// red. At 0 it shows string 10536 and still decrements to -1, which stops further ticking.
        /// </summary>
        public void TimeUpdate() {
            if (_curTime < 0) {
                return;
            }

            if (_state == 1) {
                return;
            }

            _tempTime += Time.deltaTime;

            if (_tempTime >= 1.0f) {
                _tempTime = 0;
                if (_curTime >= 1) {

                    _labTime.text = GMethod.getTimeFromSec(_curTime);
                    if (_curTime < 60) {
                        _labTime.color = Color.red;
                    } else {
                        _labTime.color = _timeColor;
                    }
                } else {
                    // 應該由更新時間去更新
                    _labTime.text = cs_xml_data.getInstance.getStr(10536);
                }

                _curTime--;
            }
        }

        /// <summary>
        /// State 1 shows string 10535 in the normal colour instead of a countdown; any other state
        /// restarts the countdown. Hearts are refreshed either way.
        /// </summary>
        public void UpdateContent(int sec, int heart, int state) {
            _state = state;
            if (state == 1) {
                _labTime.text = cs_xml_data.getInstance.getStr(10535);
                _labTime.color = _timeColor;
            } else {
                SetTime(sec);
            }
            ShowHeart(heart);
        }

        /// <summary>
        /// A value of 0 shows string 10536 at once and leaves _curTime unchanged.
        /// </summary>
        private void SetTime(int sec) {
            //強迫下次進來的時候能先update一次
            _tempTime = 1.0f;

            if (sec != 0) {
                _curTime = sec;
            } else {
                _labTime.text = cs_xml_data.getInstance.getStr(10536);
            }
        }

        /// <summary>
        /// A count above the maximum is stored but changes nothing on screen. With a maximum of 5
        /// and a count of 3, hearts 1-3 are shown and 4-5 hidden. Zero or fewer switches the card
        /// to the died state.
        /// </summary>
        void ShowHeart(int heartNum) {
            _curHeart = heartNum;
            if (_bossMaxHeart < heartNum) {
                return;
            }

            for (int i = 0; i < _bossMaxHeart; i++) {
                if (i < heartNum) {
                    _heart[i].SetActive(true);
                } else {
                    _heart[i].SetActive(false);
                }
            }

            if (heartNum <= 0) {
                if (_BossAlive.activeInHierarchy) {
                    _BossAlive.SetActive(false);
                }
                if (!_BossDied.activeInHierarchy) {
                    _BossDied.SetActive(true);
                }
            } else {
                if (!_BossAlive.activeSelf) {
                    _BossAlive.SetActive(true);
                }
                if (_BossDied.activeSelf) {
                    _BossDied.SetActive(false);
                }
            }
        }

    }


    /// <summary>
    /// One leaderboard row for a fixed rank.
    /// </summary>
    private class BossRank {
        UILabel _labRank;
        UILabel _labName;
        UILabel _labScore;
        UILabel _labMoney;
        GameObject _go;
        GameObject _thRank;
        ObjectFaceControl _face;
        int _id;

        public BossRank(int id, GameObject obj, UILabel rankNum, UILabel name, UILabel score, UILabel money, GameObject pointFace) {
            _id = id;
            _go = obj;
            _labRank = rankNum;
            _labName = name;
            _labScore = score;
            _labMoney = money;
            _face = new ObjectFaceControl(pointFace);
            _face.Create();
            _face.OffsetDepth(4);
            _thRank = obj.transform.Find("WinNum/RankNum").gameObject;

            init();
        }

        /// <summary>
        /// The prize for this rank comes from XML, and "0" shows as "-----". Ranks 1-3 show sprite
        /// Num1 to Num3 instead of the number label.
        /// </summary>
        void init() {
            _labRank.text = _id.ToString();
            string money = GMethod.conversionCash(cs_xml_data.getInstance.getBossOverallPrizeRank(_id));
            if (money == "0") {
                money = "-----";
            }

            _labMoney.text = money;

            if (_id < 4) {
                _thRank.transform.parent.gameObject.SetActive(true);
                _thRank.GetComponent<UISprite>().spriteName = string.Format("Num{0}", _id);
                _labRank.gameObject.SetActive(false);
            } else {
                _thRank.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the score, name and face from one server entry; the caller handles visibility.
        /// </summary>
        public void updateData(BossOverallRankData data) {
            _labScore.text = GMethod.conversionCash(data.Score);
            _labName.text = data.PersonData.ShowName;
            _face.Show();
            _face.SetData(data.PersonData);
        }

        public void SetActive(bool value) {
            _go.SetActive(value);
        }
    }
}
