/*
 * Runs the leaderboard panel. ShowUI creates it and starts ReqOpenRank, which asks the rank
 * manager to open, waits until the observer callback completes _reqOpenRank, loads the default
 * category, waits for ladder and self-rank data and only then shows the panel. A category change,
 * the sub-type arrows and drags on the sub-type strip lead to SwitchRank, which either redraws
 * from cached data or runs ReqSwitchRank to clear, re-request and wait. NowMainType and NowSubType
 * are the shared selection that every redraw reads. UpdateData spreads the selected data over the
 * top-three slots, the player's own row, the scrolling list of the rest and the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void DelegateSwitchMainType();

public class PanelRankControl : UIBasePanelControl {
    /// <summary>
    /// Upper bound, in frames, for the data wait loops, since each loop pass yields one frame.
    /// </summary>
    private const int DELAY_TO_LOAD_INFO = 300;

    cs_rank_manager _rankManager;

    PELMEVOTimer _updateTimer;
    int _remainSec;
    bool _isLoading;
    WaitForRequest<int> _reqOpenRank;

    public PanelRank _panelRank;
    /// <summary>
    /// Face controls for the three top-ladder slots, indexed like HighLadderAnchorFace.
    /// </summary>
    ObjectFaceControl[] HighLadderFaceControl = new ObjectFaceControl[3];
    ObjectFaceControl SelfFaceControl;

    /// <summary>
    /// Per-category setup run after NowMainType changes; each handler sets the default sub type,
    /// the countdown title and the sub-type strip contents.
    /// </summary>
    Dictionary<cs_rank_def.MAIN_TYPE, DelegateSwitchMainType> AfterSwitchMainType = new Dictionary<cs_rank_def.MAIN_TYPE, DelegateSwitchMainType>();
    /// <summary>
    /// Maps each sub-type strip item to the sub-type index it currently shows;
    /// CallbackUpdateSubRankType keeps it and OnDragFinishSwitchSubRankType reads it. The list
    /// holds the same transforms so they can be iterated.
    /// </summary>
    Dictionary<Transform, int> RankTypeScrollViewItemDataIndex = new Dictionary<Transform, int>();
    List<Transform> RankTypeScrollViewTransfromList = new List<Transform>();
    cs_rank_def.MAIN_TYPE NowMainType;
    int NowSubType;

    PanelRankRewardControl RewardControl;
    /// <summary>
    /// String ids of sub-type names per category, indexed by sub type; UNDER_RANKED has no entry.
    /// </summary>
    Dictionary<cs_rank_def.MAIN_TYPE, int[]> SubRankTypeNameList = new Dictionary<cs_rank_def.MAIN_TYPE, int[]>();

    public PanelRankControl(object[] param) : base() {
        _rankManager = cs_main.getInstance.getCsRM;

        // Rank notifications from this observer arrive in V_OnNguiBridge.
        AttachObesrvCb(RankObs.Instance);
    }

    protected override string PrefabName
    {
        get { return "share/Rank/PanelRank"; }
    }

    protected override bool IsSupportEscape
    {
        get { return true; }
    }

    protected override void V_Create()
    {
        _panelRank = (PanelRank)_uiObj;

        _updateTimer = new PELMEVOTimer();
        _updateTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnDecSec);
        // The interval is set to one second, but Stop leaves the timer idle until StartTimer runs.
        _updateTimer.Interval = 1000;
        _updateTimer.Enabled = true;
        _updateTimer.Stop();

        _panelRank.BtnClose.AddEvent(OnClickClose);
        _panelRank.BtnRegional.AddEvent(OnClickBtnRegional);
        _panelRank.BtnGlobal.AddEvent(OnClickBtnGlobal);
        _panelRank.BtnHallOfFame.AddEvent(OnClickBtnHallOfFame);
        _panelRank.BtnGetAward.AddEvent(OnClickBtnGetAward);
        _panelRank.BtnSubTypeSlideLeft.AddEvent(OnClickBtnSubTypeTurnLeft);
        _panelRank.BtnSubTypeSlideRight.AddEvent(OnClickBtnSubTypeTurnRight);

        SelfFaceControl = new ObjectFaceControl(_panelRank.SelfAnchorFace, ObjectFaceControl.GotoType.GoToProfile);
        SelfFaceControl.Create().Show(null);
        SelfFaceControl.OffsetDepth(10);

        // Assumes HighLadderAnchorFace has at least three entries.
        for (int i = 0; i < 3; i++) {
            HighLadderFaceControl[i] = new ObjectFaceControl(_panelRank.HighLadderAnchorFace[i], ObjectFaceControl.GotoType.GoToProfile);
            HighLadderFaceControl[i].Create().Show(null);
            HighLadderFaceControl[i].OffsetDepth(10);
        }

        _panelRank.ScrollViewSubType.Reposition(null);
        _panelRank.ScrollViewSubType.onDragFinishIndex = OnDragFinishSwitchSubRankType;

        // Rows are built by OnCreatePlayerInfo, which wraps each one in an
        // ObjectRankPlayerInfoControl; CallbackUpdatePlayerInfo reaches that control through
        // UIControl.
        _panelRank.ScrollViewPlayerInfo.onItemCreate = OnCreatePlayerInfo;
        _panelRank.ScrollViewPlayerInfo.Reposition(null);

        AfterSwitchMainType.Add(cs_rank_def.MAIN_TYPE.REGIONAL, SwitchMainTypeRegional);
        AfterSwitchMainType.Add(cs_rank_def.MAIN_TYPE.GLOBAL, SwitchMainTypeGlobal);
        AfterSwitchMainType.Add(cs_rank_def.MAIN_TYPE.HALL_OF_FAME, SwitchMainTypeHallOfFame);
        AfterSwitchMainType.Add(cs_rank_def.MAIN_TYPE.UNDER_RANKED, SwitchMainTypeUnderRanked);

        SubRankTypeNameList.Add(cs_rank_def.MAIN_TYPE.REGIONAL, cs_rank_def.REGIONAL_RANK_TYPE_NAME);
        SubRankTypeNameList.Add(cs_rank_def.MAIN_TYPE.GLOBAL, cs_rank_def.GLOBAL_RANK_TYPE_NAME);
        SubRankTypeNameList.Add(cs_rank_def.MAIN_TYPE.HALL_OF_FAME, cs_rank_def.HALL_OF_FAME_RANK_TYPE_NAME);

        RewardControl = new PanelRankRewardControl();
        // The reward panel is created hidden once here and shown again on each award click.
        RewardControl.Create().Hide(false);

        _panelRank.SetOrder(DefNguiOrder.RANK);
    }

    public override void EscapeHandle()
    {
        StopTimer();
        // Reports action 0 with the rank code MainType * 100 + SubType; for example main type 1
        // with sub type 2 gives 102.
        cs_net_sender.getInstance.sendRankActType(0, (int)NowMainType * 100 + NowSubType);
        Hide(false);
    }

    public IEnumerator ReqOpenRank() {
        // The load page covers the panel until the whole open sequence ends.
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        _isLoading = true;
        _rankManager.ReqOpen();

        // V_OnNguiBridge completes this on notify kind 1001, passing the first notification
        // argument.
        _reqOpenRank = new WaitForRequest<int>();
        yield return _reqOpenRank;

        if (GameConfig.DEBUG) Debug.LogWarning("[PanelRank] Server response : Rank panel can open ! ");

        // Steps run in order: init the default category and report action 2, wait for the data,
        // then UpdateData and Show, so the panel appears only after its data is drawn.
        yield return CoroutineV2.Serial(
            CoroutineV2.Action(delegate () {
                InitOnOpenRank();
                cs_net_sender.getInstance.sendRankActType(2, cs_rank_def.DEFAULT_OPEN_MAIN_RANK_TYPE * 100 + cs_rank_def.DEFAULT_GLOBAL_SUB_RANK_TYPE);
            }),
            WaitForRankData(),
            CoroutineV2.Action(delegate () {
                UpdateData();
                Show();
            })).Start();

        _isLoading = false;
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
    }
    IEnumerator ReqSwitchRank(cs_rank_def.MAIN_TYPE MainType, int SubType)
    {
        if (GameConfig.DEBUG) Debug.Log("[Rank] ReqSwitchRank to RankType = " + ((int)MainType * 100 + SubType));
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        _isLoading = true;
        
        yield return CoroutineV2.Serial(
            CoroutineV2.Action(delegate () {
                // The cached ladder and self rank for this type are cleared before action 3 is
                // sent, and the wait below then polls the same type.
                _rankManager.ClearDataLadder(MainType, SubType);
                _rankManager.ClearDataSelfRank(MainType, SubType);
                cs_net_sender.getInstance.sendRankActType(3, (int)MainType * 100 + SubType);
            }),
            WaitForGetSwitchRankData(MainType, SubType),
            CoroutineV2.Action(delegate () {
                UpdateData();
            })).Start();
        // A fixed 0.3 second pause comes before the load page is hidden.
        yield return new WaitForSeconds(0.3f);
        
        _isLoading = false;
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
    }
    void InitOnOpenRank()
    {
        // NowMainType is set directly and its handler is called, so unlike SwitchMainCategory no
        // SwitchRank request goes out; the open sequence sends its own request and waits itself.
        NowMainType = (cs_rank_def.MAIN_TYPE)cs_rank_def.DEFAULT_OPEN_MAIN_RANK_TYPE;
        RefreshMainTypeButtonUI(NowMainType);
        AfterSwitchMainType[NowMainType]();
        SetAwardBtn(_rankManager.CanAward, _rankManager.RankLastWeek);
        // The countdown starts at 0; UpdateData later sets the real remaining time through
        // SetNewTimer.
        StartTimer(0);
    }
    void UpdateData()
    {
        SwitchMainCategory(NowMainType);
        // Example: 10 players give 7 scroll rows for ranks 4 to 10, and 2 players clamp to 0 rows.
        int index = _rankManager.GetPlayerCount(NowMainType, NowSubType) - 3; //前三個有獨立顯示
        index = index < 0 ? 0 : index;
        _panelRank.ScrollViewPlayerInfo.SetContent<ObjectRankPlayerInfo>(index, CallbackUpdatePlayerInfo);
        SetupPersonal(NowMainType, NowSubType);
        SetupHighLadder(NowMainType, NowSubType);

        // The countdown is reset only when the manager holds a remaining time for this category.
        if (_rankManager.RemainTime.ContainsKey(NowMainType)) {
            SetNewTimer(_rankManager.RemainTime[NowMainType]);
        }
    }
    IEnumerator WaitForRankData() {
        int delay = 0;
        // Loops while IsLoadingLadder or IsLoadingSelfRankData is still false, one frame per pass,
        // and gives up after 300 passes; the next step of the sequence runs either way.
        while ((!_rankManager.IsLoadingLadder(NowMainType, NowSubType) || !_rankManager.IsLoadingSelfRankData(NowMainType, NowSubType)) && delay < DELAY_TO_LOAD_INFO) {
            delay++;
            yield return null;
        }
        if (GameConfig.DEBUG) Debug.Log("[rank] Open Rank Wnd : waiting data Delay time = " + delay);
    }
    IEnumerator WaitForGetSwitchRankData(cs_rank_def.MAIN_TYPE mainType, int subType)
    {
        int delay = 0;
        // Same wait as WaitForRankData, but for an explicit type instead of the current selection.
        while ((!_rankManager.IsLoadingLadder(mainType, subType) || !_rankManager.IsLoadingSelfRankData(mainType, subType)) && delay < DELAY_TO_LOAD_INFO) {
            delay++;
            yield return null;
        }
        if (GameConfig.DEBUG) Debug.Log("[rank] SwitchRankType : waiting data Delay time = " + delay);
    }
    void SetupHighLadder(cs_rank_def.MAIN_TYPE MainType, int SubType)
    {
        // Every slot starts as dashes, so unfilled positions keep a placeholder.
        ClearHighLadder();
        int LadderPlayerCount = _rankManager.GetPlayerCount(MainType, SubType);
        if (LadderPlayerCount > 0)
        {
            // Capped to the slot count, so 50 players fill only slots 0 to 2.
            if (LadderPlayerCount > _panelRank.HighLadderName.Length)
            {
                LadderPlayerCount = _panelRank.HighLadderName.Length;
            }

            for (int i = 0; i<LadderPlayerCount; ++i)
            {
                _panelRank.HighLadderName[i].text = _rankManager.AllRankData[NowMainType][SubType]._info[i]._sNickName;
                _panelRank.HighLadderTotalScore[i].text = GMethod.conversionCashPoint(_rankManager.AllRankData[NowMainType][SubType]._info[i]._fScore.ToString(), 3, ",");
                HighLadderFaceControl[i].Show();
                HighLadderFaceControl[i].SetData(_rankManager.AllRankData[NowMainType][SubType]._info[i]);
            }
        }
        // Faces of unfilled slots are hidden; with 2 players, slot 2 shows dashes and no face.
        for(int i = LadderPlayerCount; i < 3; i++)
        HighLadderFaceControl[i].Hide();
    }
    void ClearHighLadder()
    {
        for (int i=0; i<3; ++i)
        {
            _panelRank.HighLadderName[i].text = "-------";
            _panelRank.HighLadderTotalScore[i].text = "-------";
        }
    }
    void SetupPersonal(cs_rank_def.MAIN_TYPE MainType, int SubType)
    {
        _panelRank.SelfInfoName.text = cs_player_self_data.getInstance.full_show_info.nickname;
        // Name and club flag come from the local player and club data, not from the rank record.
        GMethod.showClubFlag(_panelRank.SelfInfoClubFlag, cs_main.getInstance.getCC.myClub.flag_style, cs_main.getInstance.getCC.myClub.flag_pattern, cs_main.getInstance.getCC.myClub.flag_color);

        // If there is no record for this sub type, or the rank is 0 or below, GetRankStrV2(10001)
        // is shown with 0 points.
        if(_rankManager.SelfRankData[MainType].ContainsKey(SubType)) {

            cs_rank_player_info Info = _rankManager.SelfRankData[MainType][SubType];
            if((int)Info._nRank > 0) {
                _panelRank.SelfInfoRank.text = cs_rank_def.GetRankStrV2((int)Info._nRank);
                _panelRank.SelfInfoPointNumber.text = GMethod.conversionCashPoint(Info._fScore.ToString(), 3, ",");
            }
            else {
                _panelRank.SelfInfoRank.text = cs_rank_def.GetRankStrV2(10001);
                _panelRank.SelfInfoPointNumber.text = "0";
            }
        }
        else {
            _panelRank.SelfInfoRank.text = cs_rank_def.GetRankStrV2(10001);
            _panelRank.SelfInfoPointNumber.text = "0";
        }

        SelfFaceControl.SetData(cs_player_self_data.getInstance.full_show_info);
    }
    private void SetAwardBtn(bool bEnable, int nRankLastWeek)
    {
        bool bEnableBtn = bEnable;
        bool bNoRank = false;
        // Traced outcomes: an enabled award with rank 5 gives "101054"; rank 0 or above 10000
        // gives "101055"; rank -3, or a disabled award with rank 5, gives "101057".
        if (nRankLastWeek <= 0)
        {
            bEnableBtn = false;
        }

        if (nRankLastWeek > 10000 || nRankLastWeek == 0)
        {
            bEnableBtn = false;
            bNoRank = true;
        }

        if (bEnableBtn == true)
        {
            _panelRank.BtnTextGetAward.key = "101054";  //can tap
        }
        else if (bNoRank)
        {
            _panelRank.BtnTextGetAward.key = "101055";  //no rank
        }
        else
        {
            _panelRank.BtnTextGetAward.key = "101057";  //already tap       
        }
    }
    public void OnGottenAward()
    {
        SetAwardBtn(_rankManager.CanAward, _rankManager.RankLastWeek);
    }

    //時間計數器==========================================================start
    ///秒數遞減
    public void OnDecSec(object source, System.Timers.ElapsedEventArgs e)
    {
        // The label shows the value before it is decremented. Stop, interval and Start restart a
        // full one-second wait only while time remains, so at 0 the label is redrawn but no
        // further counting happens.
        _panelRank.LabelRankTime.text = GMethod.getTimeFromSec(_remainSec);
        if (_remainSec > 0)
        {
            _remainSec--;
            _updateTimer.Stop();
            _updateTimer.Interval = 1000;
            _updateTimer.Start();
        }
        else
        {
        }
    }

    private void StartTimer(int _int_time)
    {
        _remainSec = _int_time;
        _updateTimer.Start();
    }

    private void StopTimer()
    {
        // Zeroing the count means a later tick cannot decrement it.
        _remainSec = 0;
        _updateTimer.Stop();
    }
    private void SetNewTimer(int _int_time)
    {
        _remainSec = _int_time;
        // Changes only the count and the label; whether the timer runs is left as it is.
        _panelRank.LabelRankTime.text = GMethod.getTimeFromSec(_remainSec);
    }
    //時間計數器==========================================================end

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Only rank notifications are handled: 1001 completes the pending open request with its
        // first argument, and 1004 refreshes the award button.
        if (suject.getSubjectKind() == SubjectKind.RANK)
        {
            switch (notify_kind)
            {
                case 1001:
                    if (GameConfig.DEBUG) Debug.Log("[RANK] RankSubject.NotifyKind_OpenRank ");
                    _reqOpenRank.SetResultData((int)args[0]);
                    break;
                case 1004:
                    OnGottenAward();
                    break;
            }
        }
    }

    void OnClickClose(GameObject button) {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.LeaderboardClose, 0);
        // Closing takes the same path as the escape key, so the timer stops and the close action
        // is reported.
        EscapeHandle();
    }
    void OnClickBtnRegional(GameObject button) {
        SwitchMainCategory(cs_rank_def.MAIN_TYPE.REGIONAL);
    }
    void OnClickBtnGlobal(GameObject button) {
        SwitchMainCategory(cs_rank_def.MAIN_TYPE.GLOBAL);
    }
    void OnClickBtnHallOfFame(GameObject button) {
        SwitchMainCategory(cs_rank_def.MAIN_TYPE.HALL_OF_FAME);
    }
    void OnClickBtnGetAward(GameObject button)
    {
        // The reward panel gets the current award flag as its only parameter.
        RewardControl.Show(new object[] { _rankManager.CanAward });
    }
    void OnClickBtnSubTypeTurnLeft(GameObject button)
    {
        SwitchSubTypeToLeftOrRight(-1);
    }
    void OnClickBtnSubTypeTurnRight(GameObject button)
    {
        SwitchSubTypeToLeftOrRight(+1);
    }

    public static Coroutine ShowUI()
    {
        // Returns the coroutine running the open sequence, or null when the current proc returns
        // no panel.
        PanelRankControl PanelRank = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelRankControl>(null);
        if (PanelRank != null)
        {
            if (GameConfig.DEBUG) Debug.LogWarning("[PanelRank] 點擊topbar去開啟排行榜");
            return PanelRank.ReqOpenRank().Single().Start();
        }
        return null;
    }

    public static void HideUI()
    {
        cs_main.getInstance.getPM.objProcNow.HidePanel<PanelRankControl>();
    }

    void CallbackUpdateSubRankType(Transform t, int index)
    {
        // The sub-type name and icon both come from the current category's tables, indexed by the
        // strip index.
        t.Find("text").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(SubRankTypeNameList[NowMainType][index]);
        t.Find("icon").GetComponent<UISprite>().spriteName = GetNowSubRankTypeIconName(NowMainType, index);

        //先判斷是否已存在，如果存在的話不創造新的
        if (!RankTypeScrollViewTransfromList.Contains(t))
        {
            // The strip reuses item transforms, so a known transform only gets its new index;
            // calling Dictionary.Add again would throw on the duplicate key.
            RankTypeScrollViewTransfromList.Add(t);
            RankTypeScrollViewItemDataIndex.Add(t, index);
        }
        else
        {
            RankTypeScrollViewItemDataIndex[t] = index;
        }
    }

    private void CallbackUpdatePlayerInfo(ObjectRankPlayerInfo t, int index) //前三個有獨立顯示
    {
        // After the shift, scroll row 0 reads ladder entry 3, which SetData labels as rank 4.
        index += 3;
        ((ObjectRankPlayerInfoControl)t.UIControl).SetData(index, _rankManager.AllRankData[NowMainType][NowSubType]._info[index], GetNowSubRankTypeIconName(NowMainType, NowSubType));
    }

    Transform OnCreatePlayerInfo(Transform parent) {
        // Each row gets its own control, and the scroll view keeps the returned transform.
        ObjectRankPlayerInfoControl infoCtrl = new ObjectRankPlayerInfoControl(parent.gameObject);
        infoCtrl.Create().Show();
        return infoCtrl.UIObj.transform;
    }

    void SwitchMainCategory(cs_rank_def.MAIN_TYPE SwitchType) {
        // Clicking the category that is already shown does nothing.
        if (NowMainType == SwitchType) {
            return;
        }
        NowMainType = SwitchType;
        // Old strip items are forgotten before the handler refills the strip for the new category.
        RankTypeScrollViewItemDataIndex.Clear();
        RankTypeScrollViewTransfromList.Clear();

        AfterSwitchMainType[NowMainType]();
        RefreshMainTypeButtonUI(NowMainType);
        // NowSubType here is the default that the handler has just set.
        SwitchRank(NowMainType, NowSubType);
    }
    void SwitchMainTypeRegional()
    {
        NowSubType = cs_rank_def.DEFAULT_REGIONAL_SUB_RANK_TYPE;
        // Regional and global share title string 2925; hall of fame uses 2930.
        _panelRank.LabelRankTimeTitle.text = cs_xml_data.getInstance.GetStrV2(2925);
        _panelRank.ScrollViewSubType.SetContent(cs_rank_def.REGIONAL_RANK_TYPE_TOTAL_NUMBER, CallbackUpdateSubRankType);        
    }
    void SwitchMainTypeGlobal()
    {
        NowSubType = cs_rank_def.DEFAULT_GLOBAL_SUB_RANK_TYPE;
        _panelRank.LabelRankTimeTitle.text = cs_xml_data.getInstance.GetStrV2(2925);
        _panelRank.ScrollViewSubType.SetContent(cs_rank_def.GLOBAL_RANK_TYPE_TOTAL_NUMBER, CallbackUpdateSubRankType);        
    }
    void SwitchMainTypeHallOfFame()
    {
        NowSubType = cs_rank_def.DEFAULT_HOF_SUB_RANK_TYPE;
        _panelRank.LabelRankTimeTitle.text = cs_xml_data.getInstance.GetStrV2(2930);
        _panelRank.ScrollViewSubType.SetContent(cs_rank_def.HALL_OF_FAME_RANK_TYPE_TOTAL_NUMBER, CallbackUpdateSubRankType);
    }
    void SwitchMainTypeUnderRanked()
    {
        // Switching to UNDER_RANKED only trips this assert; it sets no sub type and no strip
        // content.
        Debug.Assert(false);
    }
    void RefreshMainTypeButtonUI(cs_rank_def.MAIN_TYPE NowShowMainType)
    {
        // The enum's integer value is the button's index in MainTypeButtons, and each button's
        // "on" and "off" children are toggled as opposites.
        int NowMainTypeIndex = (int)NowShowMainType;
        // Reset all buttons
        for (int i=0; i<_panelRank.MainTypeButtons.Length; ++i)
        {
            if (NowMainTypeIndex == i)
            {
                _panelRank.MainTypeButtons[i].transform.Find("on").gameObject.SetActive(true);
                _panelRank.MainTypeButtons[i].transform.Find("off").gameObject.SetActive(false);
            }
            else
            {
                _panelRank.MainTypeButtons[i].transform.Find("on").gameObject.SetActive(false);
                _panelRank.MainTypeButtons[i].transform.Find("off").gameObject.SetActive(true); ;
            }
        }
    }

    void OnDragFinishSwitchSubRankType(int index) {
        // Ignores the index passed in and picks the strip item whose world x is closest to 0; with
        // items at -0.8, 0.1 and 1.2, the one at 0.1 wins. At least one item must already be
        // recorded.
        float minX = Mathf.Abs(RankTypeScrollViewTransfromList[0].position.x);
        int nearestIndex = RankTypeScrollViewItemDataIndex[RankTypeScrollViewTransfromList[0]];
        foreach (Transform t in RankTypeScrollViewTransfromList) {
            if (minX > Mathf.Abs(t.transform.position.x)) {
                minX = Mathf.Abs(t.transform.position.x);
                nearestIndex = RankTypeScrollViewItemDataIndex[t];
            }
        }
        // A drag that settles on the current sub type sends no request.
        if (NowSubType != nearestIndex) {
            NowSubType = nearestIndex;
            SwitchRank(NowMainType, NowSubType);
        }
    }

    string GetNowSubRankTypeIconName(cs_rank_def.MAIN_TYPE Type, int RankTypeIndex)
    {
        // Hall of fame has its own icon set; every other category, global included, uses the
        // regional icons.
        if(Type == cs_rank_def.MAIN_TYPE.HALL_OF_FAME)
        {
            return cs_rank_def.HALL_OF_FAME_RANK_SPRITE_NAME[RankTypeIndex];
        }
        return cs_rank_def.REGIONAL_RANK_SPRITE_NAME[RankTypeIndex];
    }

    void SwitchRank(cs_rank_def.MAIN_TYPE MainType, int SubType)
    {
        // Cached data is redrawn without a request when the ladder check is true and the interval
        // is non-zero and under 70, for example 30; 0 or 70 start ReqSwitchRank instead.
        if (_rankManager.IsLoadingLadder(MainType, SubType))
        {
            double delaySec = _rankManager.GetTimeIntervalForAskServer(MainType, SubType);
            if(delaySec < 70 && delaySec != 0)  //因server針對每次request會delay 1.2秒, client記時需較server多1秒以免誤差
            {
                UpdateData();
                return;
            }
        }
        ReqSwitchRank(MainType, SubType).Single().Start();
    }

    void SwitchSubTypeToLeftOrRight(int TurnPageNumber)
    {
        // Stays 0 for any category the switch does not list, such as UNDER_RANKED.
        int NowMainTypeHasSubTypeNumber = 0;
        switch(NowMainType)
        {
            case cs_rank_def.MAIN_TYPE.GLOBAL:
                NowMainTypeHasSubTypeNumber = cs_rank_def.GLOBAL_RANK_TYPE_TOTAL_NUMBER;
                break;
            case cs_rank_def.MAIN_TYPE.REGIONAL:
                NowMainTypeHasSubTypeNumber = cs_rank_def.REGIONAL_RANK_TYPE_TOTAL_NUMBER;
                break;
            case cs_rank_def.MAIN_TYPE.HALL_OF_FAME:
                NowMainTypeHasSubTypeNumber = cs_rank_def.HALL_OF_FAME_RANK_TYPE_TOTAL_NUMBER;
                break;
        }
        int AfterSwitchSubType = NowSubType + TurnPageNumber;
        // Wraps around: with 5 sub types, 4 + 1 goes to 0 and 0 - 1 goes to 4.
        if (AfterSwitchSubType > 0 && AfterSwitchSubType >= NowMainTypeHasSubTypeNumber)
        {
            NowSubType = 0;
        }
        else if (AfterSwitchSubType < 0)
        {
            NowSubType = NowMainTypeHasSubTypeNumber-1;
        }
        else
        {
            NowSubType = AfterSwitchSubType;
        }

        _panelRank.ScrollViewSubType.onDragFinishIndex = null;      //暫時取消滑動結束的事件
        _panelRank.ScrollViewSubType.TurnPage(TurnPageNumber);      //強制切換位置
        SwitchRank(NowMainType, NowSubType);
        _panelRank.ScrollViewSubType.onDragFinishIndex = OnDragFinishSwitchSubRankType;  //重新加入滑動結束的事件
    }
    
}
