/*
 * Drives the top bar shown across lobby and game scenes. The constructor resolves the slot id from
 * the current bet and attaches to five observers. V_Create then binds the buttons, builds the face
 * and buffer sub-controls, zeroes the counters, and sets carousel, icons, sort order and mask from
 * the current scene name. After that, V_OnNguiBridge turns subject notifications into label
 * updates, reward animations and back-button changes, while register events refresh buffer,
 * discount and red-point state. Leaving goes through BackToLobby, which calls leaveGame inside a
 * table scene and otherwise notifies the lobby-table subject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelTopBarControl : UIBasePanelControl
{
    private ObjectFaceControl _profileFace;
    private ObjectBufferEffectControl _objBufferEffect;

    /// <summary>
    /// Selects the "full" variant of the share-coin effect prefab in playShares.
    /// </summary>
    private bool _isFull = false;
    /// <summary>
    /// Counts consecutive level updates for the local player so their XP popups are staggered; it
    /// cycles through 0..4.
    /// </summary>
    private int timeIndex;
    private PanelTopBar _uiPanel;
    /// <summary>
    /// Resolved once in the constructor from the bet id and not refreshed later, so every
    /// scene-specific check uses the value from creation time.
    /// </summary>
    private int _slotId;

    public PanelTopBarControl()
        : base(false, false)
    {
        // Maps the current table's bet id to a slot id through the XML data; this runs before
        // V_Create, so the scene checks there can read it.
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slotId = cs_xml_data.getInstance.getSlotID(bet_id);

        // Attaches to the observers whose subjects V_OnNguiBridge handles: player info, common,
        // lobby table, rank and rename.
        AttachObesrvCb(PlayInfoObs.Instance);
        AttachObesrvCb(CommonObs.Instance);
        AttachObesrvCb(LobbyTableObs.Instance);

        AttachObesrvCb(RankObs.Instance);
        AttachObesrvCb(RenameObs.Instance);
    }

    protected override string PrefabName
    {
        get { return "share/TopBar/PanelTopBar"; }
    }

    public bool InTable
    {
        // Re-evaluated on each access, so it follows the scene name at call time rather than at
        // creation.
        get { return DefSceneName.IsInGame(cs_main.getInstance.getPM.scene_name); }
    }

    /// <summary>
    /// Read by leaveGame in the scratch scene: 0 leaves to the lobby directly and resets this to
    /// -1, 1 sends a leave action to the server, and any other value, including the initial -1,
    /// does nothing.
    /// </summary>
    private int _scratch_state = -1;

    public int ScratchState
    {
        get { return _scratch_state; }
        set { _scratch_state = value; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        // Runs after base.V_Create because it uses _uiObj; each register event simply re-runs the
        // matching refresh method below.
        _uiObj.AddEvent(BufferRegister.Instance, (int)BufferRegister.EventType.OnCreateBuffer, x => UpdateBufferState());
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, (int)DiscountPurchaseRegister.EventType.OnCreateDiscount, x => UpdateDiscountState());
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, (int)DiscountPurchaseRegister.EventType.OnRedPointChanged, x => UpdateDiscountRedPoint());
        _uiObj.AddEvent(AvaterDataRegister.Instance, (int)AvaterDataRegister.EventType.OnRedPointChanged, x => UpdateFaceRedPoint());

        // Every later button and label access goes through _uiPanel, so nothing that uses it may
        // run before this cast.
        _uiPanel = (PanelTopBar)_uiObj;

        _uiPanel.ButtonPlayer.AddEvent(OnClickPlayer);
        _uiPanel.ButtonLeaderboard.AddEvent(OnClickLeaderboard);
        _uiPanel.ButtonBuyCoins.AddEvent(OnClickBuyCoins);
        _uiPanel.ButtonDeal.AddEvent(OnClickDailyPurchase);
        _uiPanel.ButtonLuckybank.AddEvent(OnClickLuckybank);
        _uiPanel.ButtonSetting.AddEvent(OnClickSetting);
        // Both settings buttons open the side bar; UpdateDiscountState keeps exactly one of them
        // active.
        _uiPanel.ButtonSettingDiscount.AddEvent(OnClickSetting);
        _uiPanel.ButtonNews.AddEvent(OnClickNews);
        _uiPanel.ButtonBacklobby.AddEvent(OnClickBack);

        // Filled from the player's full show info; RENAME notification 1001 re-binds it later.
        _profileFace = new ObjectFaceControl(_uiPanel.PointFace, ObjectFaceControl.GotoType.None);
        _profileFace.Create();
        _profileFace.Show();
        _profileFace.SetData(cs_player_self_data.getInstance.full_show_info);

        _objBufferEffect = new ObjectBufferEffectControl(_uiPanel.PointBufferEffect);
        _objBufferEffect.Create();
        // Starts with its timer hidden; UpdateBufferState decides whether the effect is shown.
        _objBufferEffect.HideTimer();

        // Counters start at 0 and are then moved by player-info notifications 1001, 1003 and 1004.
        _uiPanel.LabelCoin.InitDisplayValue(0);
        _uiPanel.LabelJP.InitDisplayValue(0);
        _uiPanel.LabelLotteryJP.InitDisplayValue(0);

        // The daily purchase request is answered through common notification 1068. The scene
        // methods that follow read the scene name as it is at this moment.
        InitDailyPurchase();
        CheckShowRankHint();
        UpdateBufferState();
        UpdateDiscountState();
        UpdateDiscountRedPoint();
        UpdateFaceRedPoint();
        SetCarouselForScene();
        SetIconForScene();
        SetOrderForScene();

        // Registers for escape handling; EscapeHandle below is this control's override.
        EscapeManager.Instance.Register(this);

        // Decided from the scene name and, for some scenes, _slotId.
        CheckInGameMask();
    }

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        // On becoming visible, removes leftover instantiated add_exp and add_gold objects under
        // the panel, such as the XP popups from SetLevelNum. Find matches only direct children by
        // name, and only the first match of each name is destroyed.
        if (isVisible)
        {
            Transform ts = _uiObj.transform.Find("add_exp(Clone)");
            if (ts != null)
            {
                GameObject.Destroy(ts.gameObject);
            }
            Transform ts2 = _uiObj.transform.Find("add_gold(Clone)");
            if (ts2 != null)
            {
                GameObject.Destroy(ts2.gameObject);
            }
        }
    }

    protected override void V_Destroy()
    {
        base.V_Destroy();
        // Also closes the daily purchase window that OnClickDailyPurchase may have opened.
        cs_main.getInstance.GetDailyPurchaseMgr.DestoryWindow();
    }

    private void UpdateBufferState()
    {
        // Hides first, so the effect stays hidden when there is no Exp buffer; a present buffer is
        // re-bound and shown.
        _objBufferEffect.Hide(false);
        BaseBuffer buffer = DatasManager.Get<BufferDatas>().GetData(BufferType.Exp);
        if (buffer != null)
        {
            _objBufferEffect.SetData(buffer);
            _objBufferEffect.Show();
        }
    }

    private void UpdateDiscountState()
    {
        // The discount variant of the settings button shows while any discount data is alive, and
        // the plain one otherwise.
        bool haveAlive = DatasManager.Get<DiscountPurchaseDatas>().HaveAliveData();
        _uiPanel.ButtonSetting.gameObject.SetActive(!haveAlive);
        _uiPanel.ButtonSettingDiscount.gameObject.SetActive(haveAlive);
    }

    private void UpdateDiscountRedPoint()
    {
        _uiPanel.ObjectDiscountNotification.gameObject.SetActive(DatasManager.Get<DiscountPurchaseDatas>().HaveRedPoint());
    }

    private void UpdateFaceRedPoint()
    {
        // A missing PlayerPrefs key reads as 0, so the face red point stays hidden until the key
        // is stored as 1.
        _uiPanel.ObjectFaceNotification.gameObject.SetActive(PlayerPrefs.GetInt("GetNewAvaterFrame") == 1);
    }

    private void SetCarouselForScene()
    {
        // Enabled by default; only the listed scenes turn it off, two of them just for one slot
        // id. Example: scene _InGame with _slotId 119 disables it, while any other id leaves it
        // on.
        _uiPanel.Carousel.enabled = true;

        switch (cs_main.getInstance.getPM.scene_name)
        {
            case "_InGameMario":
                {
                    if (_slotId == 112)
                        _uiPanel.Carousel.enabled = false;
                    break;
                }
            //training game
            case "_InGameBlackjack":
            case "_InGameRoulette":
            case "_InGameCluster":
                _uiPanel.Carousel.enabled = false;
                break;

            case "_InGame":
                {
                    if (_slotId == 119)
                        _uiPanel.Carousel.enabled = false;
                    break;
                }
        }
    }

    private void SetIconForScene()
    {
        // Resets the icons and hides all three jackpot groups before the switch, so exactly one
        // jackpot group ends up visible. Lucky bank shows whenever ActivityType is not -1.
        _uiPanel.ButtonBacklobby.gameObject.SetActive(true);
        _uiPanel.ButtonLuckybank.gameObject.SetActive(cs_main.getInstance.getCsCBManager.ActivityType != -1);
        _uiPanel.ButtonNews.gameObject.SetActive(true);


        // Jackpot labels are toggled through their parent objects, which hides each whole group.
        _uiPanel.LabelJP.transform.parent.gameObject.SetActive(false);
        _uiPanel.LabelLotteryJP.transform.parent.gameObject.SetActive(false);
        _uiPanel.LabelFishJP.transform.parent.gameObject.SetActive(false);

        switch (cs_main.getInstance.getPM.scene_name)
        {
            // The lobby hides the back button and shows the general jackpot. Lottery and fish
            // hunter scenes show their own jackpot, and every other scene shows the general one.
            case "_Lobby":
                _uiPanel.ButtonBacklobby.gameObject.SetActive(false);
                _uiPanel.LabelJP.transform.parent.gameObject.SetActive(true);
                break;
            case "_InGameLottery":
                _uiPanel.LabelLotteryJP.transform.parent.gameObject.SetActive(true);
                break;
            case "_InGameFishHunter":
                _uiPanel.LabelFishJP.transform.parent.gameObject.SetActive(true);
                break;
            default:
                _uiPanel.LabelJP.transform.parent.gameObject.SetActive(true);
                break;
        }
    }

    private void SetOrderForScene()
    {
        // Bingo and lottery scenes use their own top-bar order; every other scene uses the default
        // one.
        switch (cs_main.getInstance.getPM.scene_name)
        {
            case "_InGameBingo":
                _uiPanel.SetOrder(DefNguiOrder.BINGO_TOP_BAR);
                break;
            case "_InGameLottery":
                _uiPanel.SetOrder(DefNguiOrder.LOTTERY_TOP_BAR);
                break;
            default:
                _uiPanel.SetOrder(DefNguiOrder.TOP_BAR);
                break;

        }
    }

    private void CheckInGameMask()
    {
        // In the four listed scenes, the mask is hidden when DefInGameMask.NOT_USE_MASK contains
        // _slotId and shown otherwise. In all other scenes it is shown exactly when InTable is
        // true.
        switch (cs_main.getInstance.getPM.scene_name)
        {
            case "_InGameMatch3":
            case "_InGameNineSquare":
            case "_InGameClassic":
            case "_InGameCluster":
                {
                    if (DefInGameMask.NOT_USE_MASK.Contains(_slotId))
                    {
                        _uiPanel.InGameMask.SetActive(false);
                    }
                    else
                    {
                        _uiPanel.InGameMask.SetActive(true);
                    }
                    break;
                }
            default:
                _uiPanel.InGameMask.SetActive(InTable);
                break;
        }
    }

    public void OnClickPlayer(GameObject button)
    {
        // Each click handler logs its button id with sendNewPlayerLog before acting.
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarPlayerInfo);
        PanelPlayerInfoControl.ShowProfile((int)cs_player_self_data.getInstance.full_show_info.accID);
    }

    public void OnClickLeaderboard(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarLeaderboard);
        PanelRankControl.ShowUI();
        // Opening the leaderboard clears the rank hint; CheckShowRankHint also keeps it off while
        // that panel is open.
        setHintShow(false);
    }

    public void OnClickBuyCoins(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarBuyCoins);
        cs_main.getInstance.getCsIAP.requestPayment();
    }

    public void OnClickDailyPurchase(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarDailyPurchase);
        cs_main.getInstance.GetDailyPurchaseMgr.StartSystem();
    }

    public void OnClickClock(GameObject button)
    {
    }

    public void OnClickLuckybank(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarLuckybank);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ACTIVITY_TYPE.LUCKY_BANK, 0);
    }

    public void OnClickSetting(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarSetting);
        cs_main.getInstance.getSideBarMng.ShowSideBar();
    }

    public void OnClickNews(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarNews);
        PanelAdsControl.ShowUI();
    }

    public void OnClickBack(GameObject button)
    {
        // The same path is used by escape outside the lobby and by common notification 1037.
        BackToLobby();
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Dispatches first on subject kind, then on notify_kind, and the same number means
        // different things per kind (1000 is a level update here but a rank refresh under RANK).
        // Arguments are unboxed by position, so a sender passing a different boxed type makes the
        // cast throw.
        if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
        {
            switch (notify_kind)
            {
                case 1000:
                    {
                        // Only the local player's net id is applied; args are net id, level and
                        // added XP.
                        UInt32 pNetId = (UInt32)args[0];
                        if (pNetId == cs_player_self_data.getInstance.net_id)
                        {
                            // Delays run 0, 0.1, 0.2, 0.3 and 0.4 s. The sixth consecutive update
                            // sees 5, resets to 0 and starts again without delay.
                            if (timeIndex > 4)
                            {
                                timeIndex = 0;
                            }
                            float delayTime = timeIndex * 0.1f;
                            SetLevelNum((uint)args[1], (int)args[2], delayTime);
                            timeIndex++;
                        }
                        break;
                    }
                case 1001:
                    {
                        UInt32 pNetId = (UInt32)args[0];
                        if (pNetId == cs_player_self_data.getInstance.net_id)
                        {
                            SetMoneyNum((double)args[1]);
                        }
                        break;
                    }
                case 1002:
                    {
                        // With one argument a single amount is animated; otherwise the two-value
                        // overload receives the first two.
                        if (args.Count == 1)
                        {
                            GMethod.setAddMoneyAnime(_uiObj.gameObject, (double)args[0]);
                        }
                        else
                        {
                            GMethod.setAddMoneyAnime(_uiObj.gameObject, (double)args[0], (double)args[1]);
                        }
                    }
                    break;
                case 1003:
                    {
                        SetJPNum((double)args[0]);
                    }
                    break;
                case 1004:
                    SetLotteryJPNum((double)args[0]);
                    break;

                case 1007:
                    SetFishJPNum((double)args[0]);
                    break;
                case 1005:
                    getBingoExpInBingoGame();
                    break;
                case 1006:
                    
                    break;
                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1032:
                    // Share coins play only inside a table scene while the boss fight session id
                    // is 0; args are position, coin type, machine, coin count and money.
                    if (InTable && cs_main.getInstance.getBossFightData.InGameBossData.SessionId == 0)
                    {
                        playShares((int)args[0], (int)args[1], (int)args[2], (int)args[3], (double)args[4]);
                    }
                    break;
                case 1034:
                    break;
                case 1035:
                    break;
                case 1037:
                    BackToLobby();
                    break;
                case 1068:
                    UpdateDailyPurchaseTopBar((bool)args[0], (int)args[1]);
                    break;
                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case 1006:
                case 1010:
                case 1012:
                case 1013:
                case 1015:
                case 1030:
                    // Lobby-table notifications only toggle the back button: 1007 hides it, and
                    // the other listed kinds show it.
                    _uiPanel.ButtonBacklobby.gameObject.SetActive(true);
                    break;
                case 1007:
                    _uiPanel.ButtonBacklobby.gameObject.SetActive(false);
                    break;
                case 1033:
                    _uiPanel.ButtonBacklobby.gameObject.SetActive(true);
                    break;

                case 1031:
                    break;
                case 1032:
                    break;
                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.RANK)
        {
            switch (notify_kind)
            {
                case 1000:
                    CheckShowRankHint();
                    break;
                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.RENAME)
        {
            switch (notify_kind)
            {
                case 1001:
                    _profileFace.SetData(cs_player_self_data.getInstance.full_show_info);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Runs a scene-specific exit. Outside a table it only resets the special background music.
    /// Some branches load the lobby directly, others send a request, queue a message or hand off to
    /// the game's own LeaveGame, and most record LastGameIndex for the game being left.
    /// </summary>
    public void leaveGame()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("leaveGame");
        }
        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);

        if (InTable)
        {
            if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
            {
                if (_scratch_state == 0)
                {
                    _scratch_state = -1;
                    // Clears the table game id and sets the next scene before runScene starts the
                    // loader.
                    cs_player_self_data.getInstance.table_Info.game_id = 0;
                    cs_main.getInstance.getPM.next_scene = "_Lobby";
                    cs_main.getInstance.getPM.runScene("loadScene");
                    cs_player_self_data.getInstance.LastGameIndex = 70000;
                }
                else if (_scratch_state == 1)
                {
                    // Sends the leave action only when connected and the scratch leave lock is not
                    // held; otherwise the request is dropped.
                    if (cs_net_sender.getInstance.isNetConnected() == true && cs_scratch_main.getInstance.checkLeaveLock() == false)
                    {
                        cs_net_sender.getInstance.sendClientAction(9, 3);
                    }
                }
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameLottery")
            {
                cs_player_self_data.getInstance.table_Info.game_id = 0;
                cs_main.getInstance.getPM.next_scene = "_Lobby";
                cs_main.getInstance.getPM.runScene("loadScene");
                cs_player_self_data.getInstance.LastGameIndex = 40000;
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameBingo")
            {
                // On bingo page 1, leaving asks for confirmation and CB_BingoLeaveGame exits only
                // on CONFIRM. On any other page it cancels the buy for the current bet selection
                // and quits at once.
                if (cs_main.getInstance.getCsBingo.CurPage == 1)
                {
                    ArrayList msgInfo = new ArrayList();
                    msgInfo.Add(1);
                    msgInfo.Add(553); //Bingo exit
                    msgInfo.Add(false);

                    cs_main.getInstance.getCsMM.addMessage(0, msgInfo, MsgUniqueType.NORMAL, CB_BingoLeaveGame);
                }
                else
                {
                    cs_net_sender_bingo.getInstance.SendBingoBuyCancel(cs_main.getInstance.getCsBingo.BetSelection);
                    cs_main.getInstance.getCsBingo.quitBingoGame();
                }
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameHorseBet")
            {
                // While the race is looping, a message is shown instead of leaving. Otherwise
                // leaving needs a connection, and without one nothing happens.
                if (cs_main.getInstance.getCsHorseRacing.IsLoop)
                {
                    ArrayList msgInfo = new ArrayList();
                    msgInfo.Add(0);
                    msgInfo.Add(0);
                    msgInfo.Add(false);

                    cs_main.getInstance.getCsMM.addMessage(111, msgInfo, MsgUniqueType.NORMAL, null);
                }
                else
                {
                    if (cs_net_sender.getInstance.isNetConnected() == true)
                    {
                        cs_net_sender.getInstance.sendClientAction((uint)ClientActionType.CT_LEAVE_HORSE_GAME, cs_main.getInstance.getCsHorseRacing.tableType);
                        cs_main.getInstance.getPM.next_scene = "_Lobby";
                        cs_player_self_data.getInstance.table_Info.game_table_id = 0;
                        cs_player_self_data.getInstance.table_Info.game_id = 0;
                        cs_main.getInstance.getPM.runScene("loadScene");
                        cs_player_self_data.getInstance.LastGameIndex = 80000;
                    }
                }
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameMonopoly")
            {
                // Monopoly only queues a message and records LastGameIndex; the scene is not
                // changed here.
                ArrayList msgInfo = new ArrayList();
                msgInfo.Add(0);
                msgInfo.Add(1281);
                msgInfo.Add(false);

                cs_main.getInstance.getCsMM.addMessage(0, msgInfo, MsgUniqueType.NORMAL, null);
                cs_player_self_data.getInstance.LastGameIndex = 80001;
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameMJBingo")
            {
                cs_mjbingo_main.getInstance.LeaveGame();
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameXiangqiMJ")
            {
                cs_xiangqimj_main.getInstance.LeaveGame();
            }
            else
            {
                // Generic games send table operation 3 when connected, then record LastGameIndex
                // by scene. The fallback stores the bet id, so a slot at bet id 5 records 5.
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender.getInstance.sendClientAction((uint)ClientActionType.CT_TABLE_OPERATION, 3);
                }
                if (cs_main.getInstance.getPM.scene_name == "_InGameFishHunter") 
                {
                    cs_player_self_data.getInstance.LastGameIndex = 100001;
                }
                else if (cs_main.getInstance.getPM.scene_name == "_InGameRoulette")
                {
                    cs_player_self_data.getInstance.LastGameIndex = 10000;
                }
                else if (cs_main.getInstance.getPM.scene_name == "_InGame5Poker")
                {
                    cs_player_self_data.getInstance.LastGameIndex = 30000;
                }
                else if (cs_main.getInstance.getPM.scene_name == "_InGameBlackjack")
                {
                    cs_player_self_data.getInstance.LastGameIndex = 20000;
                }
                else
                {
                    cs_player_self_data.getInstance.LastGameIndex = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                }
            }
        }
    }

    /// <summary>
    /// Always sets the level label. A positive gain also spawns an add_exp popup reading "+ N XP"
    /// that starts after delayTime; zero or negative gains only update the label. Example: add_num
    /// 25 with delay 0.2 shows "+ 25 XP" 0.2 s later.
    /// </summary>
    public void SetLevelNum(UInt32 num, int add_num, float delayTime)
    {
        _uiPanel.LabelLevel.ExBBBoldText(num.ToString());

        if (add_num > 0)
        {
            string prefab_name = "_prefab/tweens/score/add_exp";
            GameObject prefab = GMethod.loadPrefab(prefab_name);
            GameObject _Obj = GameObject.Instantiate(prefab) as GameObject;
            // Assigning transform.parent keeps the world transform, so the local position and
            // scale are set explicitly afterwards.
            _Obj.transform.parent = _uiObj.transform;
            _Obj.transform.localPosition = new Vector3(-780.0f, 300.0f, 0.0f);
            _Obj.transform.localScale = Vector3.one;

            UILabel _label = _Obj.transform.Find("tween/Label").GetComponent<UILabel>();
            _label.text = "+ " + add_num + " XP";

            FenmeRel_HOTweenAnimation obj_tween_anim = _Obj.GetComponent<FenmeRel_HOTweenAnimation>();
            obj_tween_anim.startTweenDelayTime = delayTime;
            obj_tween_anim.showTween();
        }
    }

    public void ShowBar()
    {
        // Toggles only the Content child, leaving the panel and its event bindings in place.
        _uiPanel.Content.SetActive(true);
    }

    public void HideBar()
    {
        _uiPanel.Content.SetActive(false);
    }

    private void SetMoneyNum(double num)
    {
        // Values arrive through player-info notification 1001; the label starts from the 0 set in
        // V_Create.
        _uiPanel.LabelCoin.PlayScrollValue(num);
    }

    private void SetJPNum(double num)
    {
        _uiPanel.LabelJP.PlayScrollValue(num);
    }

    private void SetLotteryJPNum(double num)
    {
        _uiPanel.LabelLotteryJP.PlayScrollValue(num);
    }

    private void SetFishJPNum(double num)
    {
        _uiPanel.LabelFishJP.PlayScrollValue(num);
    }

    /// <summary>
    /// Moves each object under the sub-menu content and stacks them 98 units apart at x 60: index 0
    /// at y -40, index 1 at -138, index 2 at -236.
    /// </summary>
    private void sortSubSet(List<GameObject> obj)
    {
        GameObject subContent = _uiObj.BindGameObject("sub_menu_set/Scroll_menu/content");
        for (int i = 0; i < obj.Count; ++i)
        {
            obj[i].transform.parent = subContent.transform;
            obj[i].transform.localPosition = new Vector3(60.0f, -40.0f - 98.0f * i, 0);
            obj[i].SetActive(true);
        }
    }
    #region MyRegion

    /// <summary>
    /// Spawns nCoinNum coins of the chosen type at anchor nPos and tweens each along the share
    /// effect, and each completion pays out through onCompleteShares. nPos must be 0 to 3 because
    /// it indexes VPos.
    /// </summary>
    public void playShares(int nPos, int nType = 0, int nMachine = 0, int nCoinNum = 0, double fMoney = 0)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("分紅 , nType = " + nType + ", slot_id = " + _slotId);
        }
        // nType 0 gives gold, 1 silver, 2 copper, and 3 diamond (gold when _slotId is 95); any
        // other value keeps copper.
        string szCioin = "copper";
        switch (nType)
        {
            case 0:
                szCioin = "gold";
                break;
            case 1:
                szCioin = "silver";
                break;
            case 2:
                szCioin = "copper";
                break;
            case 3:
                szCioin = (_slotId == 95) ? "gold" : "diamond";
                break;
        }

        // Four anchors in a column. Example: nPos 2 places coins at y -140 with x randomly between
        // 500 and 560.
        Vector3[] VPos = new Vector3[]
        {
            new Vector3(530.0f, 200.0f, -10.0f),
            new Vector3(530.0f, 30.0f, -10.0f),
            new Vector3(530.0f, -140.0f, -10.0f),
            new Vector3(530.0f, -310.0f, -10.0f)
        };

        string szEffect = "";
        // Combines the full flag and position; nPos 1 gives share_coin_site_1, or
        // share_coin_site_full_1 when _isFull is set.
        if (_isFull)
        {
            szEffect = "share_coin_site_full_" + nPos.ToString();
        }
        else
        {
            szEffect = "share_coin_site_" + nPos.ToString();
        }

        string szLoadCoin = string.Format("_prefab/tweens/share_coin/{0}", szCioin);
        GameObject prefabCoin = GMethod.loadPrefab(szLoadCoin);
        string szLoadRote = string.Format("_prefab/tweens/share_coin/action/{0}", szEffect);
        GameObject prefabRote = GMethod.loadPrefab(szLoadRote);
        // If either prefab fails to load, the whole animation is skipped, and so is the payout
        // reported on completion; an nCoinNum of 0 also spawns nothing.
        if (prefabCoin != null && prefabRote != null)
        {
            for (int i = 0; i < nCoinNum; ++i)
            {
                GameObject coin = GameObject.Instantiate(prefabCoin) as GameObject;
                coin.transform.parent = _uiObj.transform;
                coin.transform.localPosition = new Vector3(VPos[nPos].x + UnityEngine.Random.Range(-30.0f, 30.0f), VPos[nPos].y, VPos[nPos].z);
                coin.transform.localScale = Vector3.one;
                FenmeRel_HOTweenAnimation Tween = coin.GetComponent<FenmeRel_HOTweenAnimation>();
                Tween.showTweenMediator = prefabRote.GetComponent<tween_mediator>();
                // Coin i starts after 3 s plus i times a fresh random 0.3 to 0.6 s, so coin 2
                // starts between 3.6 and 4.2 s.
                Tween.startTweenDelayTime = 3.0f + UnityEngine.Random.Range(0.3f, 0.6f) * i;
                // Every coin carries the same fMoney, so onCompleteShares runs once per coin with
                // that amount.
                Tween.showTween(onCompleteShares, new object[] { fMoney });
            }
        }
    }

    #endregion

    /// <summary>
    /// Destroys the finished coin, animates the added money, and reports it with
    /// CT_LOBBY_BUFF_EARN. The amount is truncated to int for the action, so 12.7 is sent as 12.
    /// </summary>
    public void onCompleteShares(HOTweenAnimEvent e)
    {
        UnityEngine.Object.Destroy(e.sourse);
        double fMoney = (double)e.param[0];
        GMethod.setAddMoneyAnime(_uiObj.gameObject, fMoney);
        cs_net_sender.getInstance.sendClientAction((uint)ClientActionType.CT_LOBBY_BUFF_EARN, (int)fMoney);
    }

    private void getBingoExpInBingoGame() // tween show player exp increase in bingo game
    {
        // Same popup as SetLevelNum, but without an amount and with a fixed 0.4 s delay, because
        // player-info notification 1005 carries no XP value.
        string prefab_name = "_prefab/tweens/score/add_exp";
        GameObject prefab = GMethod.loadPrefab(prefab_name);
        GameObject _Obj = GameObject.Instantiate(prefab) as GameObject;
        _Obj.transform.parent = _uiObj.transform;
        _Obj.transform.localPosition = new Vector3(-780.0f, 300.0f, 0.0f);
        _Obj.transform.localScale = Vector3.one;

        UILabel _label = _Obj.transform.Find("tween/Label").GetComponent<UILabel>();
        _label.text = "+ XP";

        FenmeRel_HOTweenAnimation tween = _Obj.GetComponent<FenmeRel_HOTweenAnimation>();
        tween.startTweenDelayTime = 0.4f;
        tween.showTween();
    }

    private void BackToLobby()
    {
        if (GameConfig.DEBUG)
            Debug.Log("BackToLobby");

        // Reset first so it applies whether leaveGame runs or a lobby-table notification is sent.
        cs_main.getInstance.inGameChgTableID = -1;

        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.TopBarBack);

        // Inside a table, leaveGame handles the exit. Otherwise the current house picks the
        // notification: 1007 for slot, other, tournament and unknown houses; 1030 with a game
        // index for the table-game houses (for example 20000 for blackjack, the same value
        // leaveGame records); and nothing for the plain lobby.
        if (InTable)
        {
            leaveGame();
        }
        else
        {
            switch (cs_main.getInstance.NowHouse)
            {
                case DefGameHouse.Lobby:
                    break;
                case DefGameHouse.Slot:
                    LobbyTableSubject.Instance.SubjectNotify(1007, null);
                    break;
                case DefGameHouse.Other:
                    LobbyTableSubject.Instance.SubjectNotify(1007, null);
                    break;
                case DefGameHouse.BlackJack:
                    LobbyTableSubject.Instance.SubjectNotify(1030,
                        new ArrayList { 20000 });
                    break;
                case DefGameHouse.Roulette:
                    LobbyTableSubject.Instance.SubjectNotify(1030,
                        new ArrayList { 10000 });
                    break;
                case DefGameHouse.Bingo:
                    LobbyTableSubject.Instance.SubjectNotify(1030,
                        new ArrayList { 60000 });
                    break;
                case DefGameHouse.Monopoly:
                    LobbyTableSubject.Instance.SubjectNotify(1030,
                        new ArrayList { 80001 });
                    break;
                case DefGameHouse.Tournament:
                    LobbyTableSubject.Instance.SubjectNotify(1007,
                        new ArrayList { 80001 });
                    break;
                case DefGameHouse.Fishhunter2:
                    LobbyTableSubject.Instance.SubjectNotify(1030,
                        new ArrayList { 120001 });
                    break;
                default:
                    LobbyTableSubject.Instance.SubjectNotify(1007, null);
                    break;
            }
        }

        // Cleared on every back action, whichever branch ran.
        if (cs_main.getInstance.isNewChar)
        {
            cs_main.getInstance.isNewChar = false;
        }
    }

    public override void EscapeHandle()
    {
        // In the plain lobby, escape shows message 2018 unless a message is already working, so
        // repeated presses don't stack. Anywhere else it acts like the back button.
        if (cs_main.getInstance.NowHouse == DefGameHouse.Lobby && !InTable)
        {
            if (!cs_main.getInstance.getCsMM.isWorkMsg())
            {
                ArrayList msgInfo = new ArrayList();
                msgInfo.Add(0);
                msgInfo.Add(2018);
                msgInfo.Add(false);

                cs_main.getInstance.getCsMM.addMessage(0, msgInfo, MsgUniqueType.NORMAL, null);
            }
        }
        else
        {
            BackToLobby();
        }
    }

    private void InitDailyPurchase()
    {
        cs_net_sender_dailypurchase.GetInstance.SendGetState();
    }

    private void UpdateDailyPurchaseTopBar(bool State, int RemainTime)
    {
        // The deal button follows the daily purchase state reported through common notification
        // 1068.
        _uiPanel.ButtonDeal.gameObject.SetActive(State);
    }

    private void CheckShowRankHint()
    {
        // The hint stays off while the rank panel is open; otherwise it shows exactly when the
        // rank manager reports an award can be collected.
        if (cs_main.getInstance.getPM.objProcNow.IsPanelOpen<PanelRankControl>())
        {
            setHintShow(false);
            return;
        }

        cs_rank_manager mng = cs_main.getInstance.getCsRM;
        int rank = mng.RankThisWeek;
        bool bAwardCanGot = mng.CanAward;

        if (bAwardCanGot)
        {
            setHintShow(true);
        }
        else
        {
            setHintShow(false);
        }
    }

    private void showRankHintText(string strRank, bool isNum)
    {
        setHintShow(true);
    }

    private void setHintShow(bool bShow)
    {
        _uiPanel.ObjectRankNotification.SetActive(bShow);
    }

    private void BingoLeaveGame()
    {
        // Sends the in-game exit for the current bet selection, clears the results, then quits;
        // reached through the confirmation callback.
        cs_net_sender_bingo.getInstance.SendBingoInGameExit(cs_main.getInstance.getCsBingo.BetSelection);
        cs_main.getInstance.getCsBingo.RemoveResult();
        cs_main.getInstance.getCsBingo.quitBingoGame();
    }

    private void CB_BingoLeaveGame(MsgUserResponse _response)
    {
        // Any response other than CONFIRM leaves the player in the bingo game.
        if (_response == MsgUserResponse.CONFIRM)
        {
            BingoLeaveGame();
        }
    }
}
