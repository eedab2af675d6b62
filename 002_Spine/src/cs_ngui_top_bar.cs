/*
 * Drives the shared top bar: gold and jackpot counters, the level or lucky-star button, profile
 * picture, purchase countdown clock, coin bank button and back button, both in the lobby
 * (_in_Table false) and inside a game (_in_Table true). The constructor registers for player-info,
 * common, lobby-table and tournament notifications. V_Create binds the child objects and lays out
 * the lobby or table variant. V_OnNguiBridge routes each notification to the setters and float
 * animations, and V_OnNguiWndEvent turns clicks into purchases, message boxes or leaving through
 * BackToLobby and leaveGame. The countdown lives in the shared player data PRemainSec, and the
 * lucky-star icon follows the tournament LuckyStarState.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class cs_ngui_top_bar : cs_ngui_base
{
    private GameObject _btn_face;
    private GameObject _face;
    private GameObject _btn_level;
    private GameObject _btn_inAppPurchase;
    private GameObject _btn_back;
    private GameObject _btn_clock;
    private GameObject _btn_coinbank;
    private UILabel _clock_sec;
    private cs_scroll_value _label_gold;
    private GameObject _label_level;
    private cs_scroll_value _label_jp;
    private TweenPosition[] _tps;
    private bool _in_Table;
    /// <summary>
    /// When true, playShares picks the share_coin_site_full_ action prefabs instead of
    /// share_coin_site_.
    /// </summary>
    private bool _isFull;
    /// <summary>
    /// UTC seconds of the last problem report sent by ShowReportProblem; starting at 0 lets the
    /// first call through the 30-second gate.
    /// </summary>
    private double _last_report_time = 0;
    private double _last_exchange_time = 0;
    /// <summary>
    /// One-second countdown for the purchase clock. V_Create configures it but leaves it stopped;
    /// only StartTimer, called on a purchase notification, runs it, and V_Destroy closes it.
    /// </summary>
    private PELMEVOTimer _timer = new PELMEVOTimer();
    /// <summary>
    /// Stays -1 until set through ScratchState. In the scratch scene leaveGame treats 0 as "load
    /// the lobby now" and 1 as "ask the server to leave"; any other value makes it do nothing.
    /// </summary>
    private int _scratch_state = -1;

    /// <summary>
    /// These jackpot objects are public so other code can switch between the regular (jp, jp_text)
    /// and lottery (jp_lottery, jp_text_lottery) displays. V_OnNguiBridge reads
    /// _jp_LOT_GO.activeSelf to decide which jackpot feed may update the shared label.
    /// </summary>
    public GameObject _jpGO;
    public GameObject _jpTextGO;
    public UILabel _jpNumGO;
    public GameObject _jp_LOT_GO;
    public GameObject _jpText_LOT_GO;

    private UISprite _spCoinBankImage;

    /// <summary>
    /// Only BackToLobby reads this, in lobby mode, to pick the hall notification to send; a value
    /// outside 0 to 3 makes the back button do nothing there.
    /// </summary>
    public static int last_house = 0;

    /// <summary>
    /// Values of last_house set by the lobby select-table screens: the hall a game was entered
    /// from (main lobby, slot hall, circle-slot hall, VIP hall).
    /// </summary>
    public class LASTHOUSE
    {
        public const int NONE = 0;
        public const int SLOT = 1;
        public const int CIRCLE_SLOT = 2;
        public const int VIP_SLOT = 3;
    }

    /// <summary>
    /// Counts the player's own SET_LEVEL notifications and wraps after 4, so consecutive XP floats
    /// start 0.1 s apart.
    /// </summary>
    private int timeIndex = 0;
    /// <summary>
    /// Resolved once at construction. V_Create uses it to decide whether the clock shows in a
    /// table, and playShares uses it to pick the chip colour.
    /// </summary>
    private int slot_id = 0;
    private UISpriteAnimation _spIconAnim;

    /// <summary>
    /// Lucky-star countdown label; setLevelContent shows it in place of the level number while the
    /// lucky star runs.
    /// </summary>
    private UILabel _label_luckyStar_sec;

    //VIP_LEVEL_ICON_STATE
    //0:是一般Level
    //1:是幸運Level
    private int _luckyStarIconState = 0;

    /// <summary>
    /// Child of the face button; shown while the player has an item card, and toggled later by
    /// ITEMCARD_STATE_ACTIVE.
    /// </summary>
    private GameObject _itemcardeffect;

    /// <summary>
    /// Subscribing to the four subjects is what feeds V_OnNguiBridge; each subject kind it switches
    /// on comes from one of these registrations.
    /// </summary>
    public cs_ngui_top_bar(bool in_Table) : base(false, false, null)
    {
        _prefabName = "share/panel_top_bar";
        _pixelPerfect = false;
        _in_Table = in_Table;

        // Uses whatever table the player data holds at construction time, before V_Create runs;
        // nothing here refreshes slot_id later.
        int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        this.slot_id = cs_xml_data.getInstance.getSlotID(betId);

        // 玩家資訊改變通知
        attachObesrvCb(PlayInfoObs.Instance);
        // 一般通知
        attachObesrvCb(CommonObs.Instance);

        //監聽大廳與牌桌狀態
        attachObesrvCb(LobbyTableObs.Instance);

        //監聽討會事件
        attachObesrvCb(TournamentObs.Instance);
    }

    public int ScratchState
    {
        get { return _scratch_state; }
        set { _scratch_state = value; }
    }

    /// <summary>
    /// The handlers and setters below dereference the fields bound here, so they rely on this
    /// binding having run first.
    /// </summary>
    protected override void V_Create()
    {
        _btn_face = bindGameObject("button_face");
        // The face image and the item card effect are looked up as children of the face button,
        // not of the panel root.
        _face = _btn_face.transform.Find("face").gameObject;
        _itemcardeffect = _btn_face.transform.Find("itemcardeffect").gameObject;
        _btn_level = bindGameObject("button_level");
        _btn_inAppPurchase = bindGameObject("button_inAppPurchase");
        _btn_back = bindGameObject("button_back");
        _btn_clock = bindGameObject("button_clock");
        _clock_sec = bindLabel("button_clock/Label");

        // Gold and jackpot totals use cs_scroll_value components, so setMoneyNum and setJPNum go
        // through PlayScrollValue and never set text directly.
        _label_gold = _panelGameObj.transform.Find("label_gold_num").GetComponent<cs_scroll_value>();
        _label_jp = _panelGameObj.transform.Find("label_jp_num").GetComponent<cs_scroll_value>();

        //slot
        _jpGO = bindGameObject("jp");
        _jpTextGO = bindGameObject("jp_text");
        _jpNumGO = bindGameObject("label_jp_num").GetComponent<UILabel>();

        //lottery
        _jp_LOT_GO = bindGameObject("jp_lottery");
        _jpText_LOT_GO = bindGameObject("jp_text_lottery");

        //CoinBank
        _btn_coinbank = bindGameObject("button_coinback");
        _spCoinBankImage = bindSprite("button_coinback/Background");

        //幸運星
        _spIconAnim = _btn_level.transform.Find("Background").gameObject.GetComponent<UISpriteAnimation>();
        _spIconAnim.enabled = false;
        _btn_level.transform.Find("BackgroundShine").gameObject.SetActive(false);

        this._label_luckyStar_sec = bindLabel("label_luckystar_time");
        this._label_luckyStar_sec.gameObject.SetActive(false);

        updateProfileImage();

        // Lobby layout: the clock sits at (610, 255, 0) with its background, there is no back
        // button, and the coin bank depends on the current activity.
        if (!_in_Table)
        {
            //clock
            setClockPosition(new UnityEngine.Vector3(610, 255, 0));
            _btn_clock.transform.Find("Bg").gameObject.SetActive(true);

            _btn_back.SetActive(false);

            UIFont temp_font;
            // Sets defaultSize 42 on the font object returned by the loader.
            temp_font = ResourcesBundleLoader.Load("_font/DSF_B_label", typeof(UIFont)) as UIFont;
            temp_font.defaultSize = 42;


            //CoinBank初始化
            int activity_type = cs_main.getInstance.getCsCBManager.ActivityType;
            if (activity_type != -1)
            {
                _btn_coinbank.SetActive(true);
                updateCoinBankImage();
            }
        }
        else
        {
            //小豬只在大廳出現
            if (cs_player_self_data.getInstance.table_Info.game_id != 4
                && cs_player_self_data.getInstance.table_Info.game_id != 5
                && cs_player_self_data.getInstance.table_Info.game_id != 9
                && cs_player_self_data.getInstance.table_Info.game_id != 16
                && cs_player_self_data.getInstance.table_Info.game_id != 15
                && slot_id != 83
                && slot_id != 85
                && slot_id != 86
                && slot_id != 87
                && slot_id != 88)
            {
                //在大廳出現的遊戲，clock位置與cb同
                //clock
                setClockPosition(new UnityEngine.Vector3(285, 285, 0));
                _btn_clock.transform.Find("Bg").gameObject.SetActive(false);
            }
            else
            {
                _btn_clock.SetActive(false);
            }

            // Inside a game the coin bank button is hidden regardless of the activity.
            _btn_coinbank.SetActive(false);
        }

        _timer.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        // Enabled followed by Stop leaves the timer configured but idle, so onDecSec fires only
        // after StartTimer.
        _timer.Stop();

        // Redraws the clock from the stored remaining seconds. If they are 0 or less, TimeUp hides
        // the clock, sets ClockType to -1 and notifies the payment UI. A positive value is only
        // displayed, because the timer is not running yet.
        setLuckyPaySec(cs_player_self_data.getInstance.PRemainSec);

        //檢查幸運星狀態
        setLuckyStarState();

        if(cs_player_self_data.getInstance.itemCardID != 0) 
        {
            _itemcardeffect.SetActive(true);
        }

        // Sets the draw order to TOP_BAR as the last step, after all children are bound and laid
        // out.
        setOrder(DefNguiOrder.TOP_BAR);
    }

    /// <summary>
    /// Only click events are handled. Any click returns true, even one on an object that matches
    /// none of the buttons; every other event type returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_face))
            {
                if (GameConfig.DEBUG)
                    Debug.Log("_btn_face");

                // Sends common notification 1000 whose only parameter is the player's account id
                // as an int.
                ArrayList param = new ArrayList();
                param.Add((int)cs_player_self_data.getInstance.full_show_info.accID);
                CommonSubject.Instance.SubjectNotify(1000, param);
            }
            else if (e.fromGameObj.Equals(_btn_level))
            {
                // The same button does two things: with the normal icon (state 0) it opens the
                // level message box, and with the lucky icon (state 1) it sends client action 61
                // and sets the tournament IsCallMessage flag.
                if (this._luckyStarIconState == 0)
                {
                    int level = (int)cs_player_self_data.getInstance.full_show_info.main_level; //level
                    if (GameConfig.DEBUG)
                        Debug.Log("_btn_level");

                    //在座位上(true)or非在座位上(false)
                    ArrayList param = new ArrayList();
                    param.Add(false);
                    param.Add(level);

                    cs_main.getInstance.getCsMM.addMessage((int)cs_def_xml.XML_BASE_MESSAGE_BOX.SHOW_LEVEL, param, MsgUniqueType.NORMAL, null);
                }
                else if (this._luckyStarIconState == 1)
                {
                    cs_net_sender.getInstance.sendClientAction(61);
                    cs_main.getInstance.getTournamentData.IsCallMessage = true;
                }
            }
            else if (e.fromGameObj.Equals(_btn_inAppPurchase))
            {
                if (GameConfig.DEBUG)
                    Debug.Log("_btn_inAppPurchase");

                cs_main.getInstance.getCsIAP.requestPayment();
            }
            else if (e.fromGameObj.Equals(_btn_back))
            {
                if (GameConfig.DEBUG)
                    Debug.Log("_btn_back");

                BackToLobby();
            }
            else if (e.fromGameObj.Equals(_btn_clock))
            {
                cs_player_self_data slef_data = cs_player_self_data.getInstance;

                // ClockType picks which purchase the clock opens: 0 for the lucky payment, 1 for
                // the first payment. After TimeUp it is -1, and a click does nothing.
                if (slef_data.ClockType == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("幸運儲值");

                    cs_main.getInstance.getCsIAP.requestLuckyPayment(true, true);
                }
                else if (slef_data.ClockType == 1)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("首儲");

                    cs_main.getInstance.getCsIAP.requestFirstPayment();
                }
            }
            else if (e.fromGameObj.Equals(_btn_coinbank))
            {
                if (GameConfig.DEBUG)
                    Debug.Log("小豬儲值");

                // Opens activity UI number 12 with sub-index 0 through the activity manager.
                cs_main.getInstance.getActivityMng.OpenActUIFromNo(12, 0); // 小豬儲值
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Arguments are unboxed with exact casts, so every sender must box the exact type read here:
    /// uint ids, int levels and seconds, double money. A mismatched box throws
    /// InvalidCastException.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
        {
            switch (notify_kind)
            {
                //設定等級
                case (int)GameCommonSubject.SET_LEVEL:

                    uint changeUid = (uint)args[0];

                    // Level changes for other players arrive on the same subject and are ignored
                    // here.
                    if (changeUid == cs_player_self_data.getInstance.net_id)
                    {
                        // timeIndex values 0, 1, 2, 3, 4 give delays 0.0, 0.1, 0.2, 0.3 and 0.4 s.
                        // The sixth call sees 5, resets to 0 and starts again at 0.0.
                        if (this.timeIndex > 4)
                            this.timeIndex = 0;

                        float _time = this.timeIndex * 0.1f;
                        setLevelNum((uint)args[1], (int)args[2], _time);

                        // setLevelNum builds a new, visible number object. During RUN or OVERTIME,
                        // setLevelContent(true) hides it again so the lucky-star countdown stays
                        // in its place.
                        int _lsState = cs_main.getInstance.getTournamentData.LuckyStarState;
                        if (_lsState == (int)TournamentActState.RUN || _lsState == (int)TournamentActState.OVERTIME)
                        {
                            setLevelContent(true);
                        }
                        
                        this.timeIndex++;
                    }

                    break;

                //設定金幣
                case (int)GameCommonSubject.SET_MONEY:

                    uint money_uid = (uint)args[0];

                    if (money_uid == cs_player_self_data.getInstance.net_id)
                    {
                        setMoneyNum((double)args[1]);
                    }

                    break;

                //金幣增加
                case (int)GameCommonSubject.ADDITEM_MONEY:
                    // With one argument the float shows the plain amount (ratio defaults to 1); a
                    // second argument is the multiplier shown in the float.
                    if (args.Count == 1)
                        setAddMoneyAnime((double)args[0]);
                    else
                        setAddMoneyAnime((double)args[0], (double)args[1]);

                    break;

                //JP
                case (int)GameCommonSubject.SET_JP:
                    
                    // Both jackpot feeds write the same _label_jp. Whether the lottery jackpot
                    // object is active decides which feed is accepted, so only one drives the
                    // label at a time.
                    if (!this._jp_LOT_GO.activeSelf)
                    {
                        setJPNum((double)args[0]);
                    }
                    break;

                //LOT JP
                case (int)GameCommonSubject.SET_LOT_JP:
                    if (this._jp_LOT_GO.activeSelf)
                    {
                        setJPNum((double)args[0]);
                    }
                    break;
                case (int)GameCommonSubject.GET_BINGO_EXP_IN_BINGO_GAME:
                    getBingoExpInBingoGame();
                    break;
                case (int)GameCommonSubject.ITEMCARD_STATE_ACTIVE:
                    _itemcardeffect.SetActive((bool)args[0]);
                    break;

                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                //購買幸運儲值
                case (int)GameCommonSubject.PURCHASE_LUCKYCLOCK:
                    //在開啟SHOP UI的時候，重新設定首儲鞋蓋UI顯示
                    cs_player_self_data.getInstance.ClockType = 0;

                    int rTimeSec = (int)args[0];

                    _btn_clock.SetActive(true);
                    StartTimer();
                    setLuckyPaySec(rTimeSec);
                    break;
                //購買首儲禮
                case (int)GameCommonSubject.PURCHASE_FIRSTCLOCK:
                    //在開啟SHOP UI的時候，重新設定首儲鞋蓋UI顯示
                    cs_player_self_data.getInstance.ClockType = 1;

                    int rTimeSec2 = (int)args[0];

                    _btn_clock.SetActive(true);
                    StartTimer();
                    setLuckyPaySec(rTimeSec2);
                    break;
                //獲取籌碼動畫
                case (int)GameCommonSubject.PAYSHARE:
                    // Chip animations play only inside a table, and only when the boss fight data
                    // has no session (SessionId 0).
                    if (_in_Table && cs_main.getInstance.getBossFightData.InGameBossData.SessionId == 0)
                    {
                        playShares((int)args[0], (int)args[1], (int)args[2], (int)args[3], (double)args[4]);
                    }

                    break;

                case (int)GameCommonSubject.COINBANK_SHOW:
                    // Same check as in V_Create: ActivityType -1 leaves the button as it is.
                    int rActivity_type = cs_main.getInstance.getCsCBManager.ActivityType;
                    if (rActivity_type != -1)
                    {
                        _btn_coinbank.SetActive(true);
                        updateCoinBankImage();
                    }
                    break;
                case (int)GameCommonSubject.COINBANK_HIDE:
                    _btn_coinbank.SetActive(false);
                    break;

                case (int)GameCommonSubject.GO_LOBBY:
                    BackToLobby();
                    break;

                default:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                //非小遊戲
                case (int)LobbyTebleSubject.ENTER_SLOT:
                case (int)LobbyTebleSubject.ENTER_BJ:
                case (int)LobbyTebleSubject.ENTER_KENO:
                case (int)LobbyTebleSubject.ENTER_FRUIT:
                case (int)LobbyTebleSubject.ENTER_LOTTERY:
                case (int)LobbyTebleSubject.ENTER_SCRATCH:
                case (int)LobbyTebleSubject.ENTER_FISH:
                    _btn_back.SetActive(true);
                    break;
                //回到大廳
                case (int)LobbyTebleSubject.END_IN_LOBBY:
                    _btn_back.SetActive(false);
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                //離開討會遊戲
                case (int)TournamentSubject.LEAVE_TOURNANET:
                    // The last game type is cleared and isTournamentStarGo is set before leaveGame
                    // runs the scene-specific exit.
                    cs_player_self_data.getInstance.lastGameTypeID = 0;
                    cs_player_self_data.getInstance.isTournamentStarGo = true;
                    leaveGame();
                    break;

                //進入幸運星,遠開幸運星
                case (int)TournamentSubject.ENTER_LUCKYSTAR:
                // Entering, overtime and finishing all go through setLuckyStarState, which chooses
                // open or close from the current state.
                case (int)TournamentSubject.OVERTIME_LUCKYSTAR:
                case (int)TournamentSubject.FINISH_LUCKYSTAR:
                    setLuckyStarState();
                    break;

                //Update幸運星倒數顯示
                case (int)TournamentSubject.UPDATE_LUCKYSTAR_TIME:
                    // While the lucky star is only READY, the countdown is not drawn and the icon
                    // state is not checked.
                    if (cs_main.getInstance.getTournamentData.LuckyStarState == (int)TournamentActState.READY)
                        return;

                    int luckyStarSec = cs_main.getInstance.LSRemainSec;
                    this._label_luckyStar_sec.text = GMethod.getTimeFromSec(luckyStarSec);

					//有可能在進行中的時候離開遊戲狀態未改變而當機
					checkLuckyIconState();

                    break;


            }
        }
    }

    /// <summary>
    /// Before the panel is shown, it removes leftover XP and gold floats (Unity names instantiated
    /// copies with a "(Clone)" suffix), so floats spawned before hiding are not shown again.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            #region 刪除Tweens

            Transform expObj = _panelGameObj.transform.Find("add_exp(Clone)");
            if (expObj != null)
            {
                UnityEngine.Object.Destroy(expObj.gameObject);
            }

            Transform goldObj = _panelGameObj.transform.Find("add_gold(Clone)");
            if (goldObj != null)
            {
                UnityEngine.Object.Destroy(goldObj.gameObject);
            }

            #endregion
        }

        // The whole panel root follows the visibility flag, after the cleanup above.
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// The timer must be stopped and closed here, or cs_timer's coroutine keeps firing onDecSec
    /// after the panel is gone.
    /// </summary>
    protected override void V_Destroy()
    {
        _timer.Stop();
        _timer.Close();
    }

    /// <summary>
    /// Only acts inside a game; in the lobby it just stops the special BGM. It dispatches on the
    /// current scene name. Some branches load the lobby directly, others only show a confirm box or
    /// hand over to the game's own leave code. The default branch only tells the server and records
    /// the last game.
    /// </summary>
    public void leaveGame()
    {
        if (GameConfig.DEBUG)
            Debug.Log("leaveGame");

        // 停止特別BGM
        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);

        if (_in_Table)
        {
            //刮刮
            if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
            {
                // State 0 leaves locally with no server message. State 1 asks the server, and the
                // scene change is left to code outside this method.
                if (_scratch_state == 0)
                {
                    this._scratch_state = -1;

                    //跳到大廳，且遊戲狀態為0
                    cs_player_self_data.getInstance.table_Info.game_id = 0;
                    // next_scene must be set before runScene("loadScene") so the loading scene
                    // knows to go to the lobby.
                    cs_main.getInstance.getPM.next_scene = "_Lobby";
                    cs_main.getInstance.getPM.runScene("loadScene");
                    cs_player_self_data.getInstance.lastGameTypeID = 15;
                }
                else if (_scratch_state == 1)
                {
					// The leave request is sent only when connected and when the scratch game's
					// leave lock is not set; otherwise the click is dropped.
					if (cs_net_sender.getInstance.isNetConnected() && !cs_scratch_main.getInstance.checkLeaveLock())
					{
	                    cs_net_sender.getInstance.sendClientAction((int)SCRATCH_EVENT.LEAVE_GAME, (int)SCRATCH_LEAVE.LEAVE);
					}

                }
                
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameLottery")
            {
                //跳到大廳，且遊戲狀態為0
                cs_player_self_data.getInstance.table_Info.game_id = 0;
                cs_main.getInstance.getPM.next_scene = "_Lobby";
                cs_main.getInstance.getPM.runScene("loadScene");
                cs_player_self_data.getInstance.lastGameTypeID = 63;//樂透的遊戲ID
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameBingo")
            {
                // On the bingo animation page the player gets a confirm box instead of leaving. On
                // any other page the bet selection is cancelled with the server before the bingo
                // game quits.
                if (cs_main.getInstance.getCsBingo.CurPage == (int)cs_bingo_main.Page.ANIMATION)
                {
                    //提示訊息
                    ArrayList param = new ArrayList();
                    param.Add(1);//顯示兩個按鈕
                    param.Add(553);//String Table ID
                    param.Add(false);//是否是在welcome輸入密碼用的
                    cs_main.getInstance.getCsMM.addMessage((int)cs_def_xml.XML_BASE_MESSAGE_BOX.COMMON_CONFIRM_MESSAGE_BOX, param,
                                                       MsgUniqueType.NORMAL, null);
                }
                else
                {
                    cs_net_sender_bingo.getInstance.SendBingoBuyCancel(cs_main.getInstance.getCsBingo.BetSelection);
                    //離開
                    cs_main.getInstance.getCsBingo.quitBingoGame();
                }
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameHorseBet")
            {
                // While the race loops, only a message box appears. Otherwise the stop request,
                // the cleared table and game ids and the lobby load all happen only when
                // connected; offline nothing happens.
                if (cs_main.getInstance.getCsHorseRacing.IsLoop == true)
                {
                    //提示訊息
                    ArrayList param = new ArrayList();
                    param.Add(0);//不用加T牌值
                    param.Add(0);//String Table ID
                    param.Add(false);//是否出現兩排按鈕
                    cs_main.getInstance.getCsMM.addMessage((int)cs_def_xml.XML_BASE_MESSAGE_BOX.BINGO_SELECT_NUMBER, param,
                                                   MsgUniqueType.NORMAL, null);

                }
                else
                {
                    if (cs_net_sender.getInstance.isNetConnected() == true)
                    {
                        cs_net_sender.getInstance.sendClientAction((int)cs_def_net_control.c_request_client_action.stop_bet_horse_racing,
                                                           cs_main.getInstance.getCsHorseRacing.tableType);

                        //跳到大廳，且遊戲狀態為0
                        cs_main.getInstance.getPM.next_scene = "_Lobby";
                        // Unlike the scratch and lottery branches, horse racing also clears
                        // game_table_id before loading.
                        cs_player_self_data.getInstance.table_Info.game_table_id = 0;
                        cs_player_self_data.getInstance.table_Info.game_id = 0;
                        cs_main.getInstance.getPM.runScene("loadScene");
                        cs_player_self_data.getInstance.lastGameTypeID = 16;//賽馬的遊戲ID                     
                    }
                }
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameMonopoly")
            {
                //Func關閉
                ArrayList param = new ArrayList();
                param.Add(0);//不用加T牌值
                param.Add(1281);//Table ID
                param.Add(false);//是否出現兩排按鈕
                cs_main.getInstance.getCsMM.addMessage((int)cs_def_xml.XML_BASE_MESSAGE_BOX.COMMON_CONFIRM_MESSAGE_BOX, param,
                                               MsgUniqueType.NORMAL, null);
            }
            else if (cs_main.getInstance.getPM.scene_name == "_InGameMJBingo")
            {
                // Mahjong bingo handles its own exit.
                cs_mjbingo_main.getInstance.LeaveGame();
            }
            else
            {
                //送給server關閉遊戲
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender.getInstance.sendClientAction((int)cs_def_net_control.c_request_client_action.stop_bet,
                                                           cs_def.BET_STOP_TING.OTHER_REASON);

                }

                cs_player_self_data.getInstance.lastGameTypeID = cs_player_self_data.getInstance.table_Info.game_id;
                int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                // The last slot id is derived from the current bet id the same way the constructor
                // derives slot_id.
                cs_player_self_data.getInstance.lastGameSlotID = cs_xml_data.getInstance.getSlotID(betId);
            }


        }
    }

    /// <summary>
    /// Rebuilds the level number from scratch: the old holder is destroyed and a new empty child of
    /// the level button receives digits from createNumber. A positive add_num also spawns an XP
    /// float, for example 25 gives "+ 25 XP"; zero or a negative value only updates the number.
    /// </summary>
    public void setLevelNum(uint num, int add_num)
    {
        if (_label_level != null)
        {
            // Destroy takes effect at the end of the frame, so the reference is cleared at once
            // and a new holder is created rather than reused.
            GameObject.Destroy(_label_level);
            _label_level = null;
        }

        _label_level = new GameObject();

        _label_level.transform.parent = _btn_level.transform;
        _label_level.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _label_level.transform.localPosition = new Vector3(0.0f, -5.0f, 0.0f);

        createNumber("share_no_num", (int)num, -1.0f, _label_level, 15);

        //飄經驗效果
        if (add_num > 0)
        {
            string public_share_flow = "_prefab/tweens/score/add_exp";
            GameObject bg_moveObj = GMethod.loadPrefab(public_share_flow);
            GameObject f_bg_moveObj = UnityEngine.Object.Instantiate(bg_moveObj) as GameObject;

            f_bg_moveObj.transform.parent = _panelGameObj.transform;
            f_bg_moveObj.transform.localPosition = new Vector3(-490, 300, 0);
            f_bg_moveObj.transform.localScale = new Vector3(1, 1, 1);

            UILabel moveObjLabel = f_bg_moveObj.transform.Find("tween").transform.Find("Label").GetComponent<UILabel>();
            moveObjLabel.text = "+ " + add_num.ToString() + " XP";

            FenmeRel_HOTweenAnimation anim = f_bg_moveObj.GetComponent<FenmeRel_HOTweenAnimation>();
            anim.showTween(null, null);
        }
    }

    /// <summary>
    /// Same as the two-argument overload, except the XP float waits _time seconds before its tween;
    /// V_OnNguiBridge passes the staggered delay here.
    /// </summary>
    public void setLevelNum(uint num, int add_num, float _time)
    {
        if (_label_level != null)
        {
            GameObject.Destroy(_label_level);
            _label_level = null;
        }

        _label_level = new GameObject();

        _label_level.transform.parent = _btn_level.transform;
        _label_level.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        _label_level.transform.localPosition = new Vector3(0.0f, -5.0f, 0.0f);

        createNumber("share_no_num", (int)num, -1.0f, _label_level, 15);

        //飄經驗效果
        if (add_num > 0)
        {
            string public_share_flow = "_prefab/tweens/score/add_exp";
            GameObject bg_moveObj = GMethod.loadPrefab(public_share_flow);
            GameObject f_bg_moveObj = UnityEngine.Object.Instantiate(bg_moveObj) as GameObject;

            f_bg_moveObj.transform.parent = _panelGameObj.transform;
            f_bg_moveObj.transform.localPosition = new Vector3(-490, 300, 0);
            f_bg_moveObj.transform.localScale = new Vector3(1, 1, 1);

            UILabel moveObjLabel = f_bg_moveObj.transform.Find("tween").transform.Find("Label").GetComponent<UILabel>();
            moveObjLabel.text = "+ " + add_num.ToString() + " XP";

            FenmeRel_HOTweenAnimation anim = f_bg_moveObj.GetComponent<FenmeRel_HOTweenAnimation>();
            anim.startTweenDelayTime = _time;
            anim.showTween(null, null);
        }
    }

    public void setMoneyNum(double num)
    {
        //頂部面板--金幣
        _label_gold.PlayScrollValue(num);
    }

    public void setJPNum(double num)
    {
        _label_jp.PlayScrollValue(num);
    }

    /// <summary>
    /// Nothing is spawned for 0 or negative amounts. With ratio 3 and num 300 the float reads "+
    /// 100 x 3 = 300". The base is truncated by the int cast, so num 250 with ratio 3 reads "+ 83 x
    /// 3 = 250".
    /// </summary>
    public void setAddMoneyAnime(double num, double ratio = 1)
    {
        if (num > 0)
        {
            string public_share_flow = "_prefab/tweens/score/add_gold";
            GameObject bg_moveObj = GMethod.loadPrefab(public_share_flow);
            GameObject f_bg_moveObj = UnityEngine.Object.Instantiate(bg_moveObj) as GameObject;

            f_bg_moveObj.transform.parent = _panelGameObj.transform;
            f_bg_moveObj.transform.localPosition = new Vector3(-293, 300, -2);
            f_bg_moveObj.transform.localScale = new Vector3(1, 1, 1);

            UILabel moveObjLabel = f_bg_moveObj.transform.Find("tween").transform.Find("Label").GetComponent<UILabel>();
            // A ratio of 0 is treated like 1, which also keeps num / ratio from dividing by zero.
            if (ratio == 1 || ratio == 0)
                moveObjLabel.text = "+ " + num.ToString();
            else
                moveObjLabel.text = "+ " + ((int)(num / ratio)).ToString() + " x " + ratio.ToString() + " = " + num.ToString();

            FenmeRel_HOTweenAnimation anim = f_bg_moveObj.GetComponent<FenmeRel_HOTweenAnimation>();
            anim.showTween(null, null);
        }
    }

    /// <summary>
    /// Moves each object under the settings scroll content and stacks them 98 units apart: i = 0
    /// sits at y -40, i = 2 at y -236.
    /// </summary>
    private void sortSubSet(List<GameObject> obj)
    {
        GameObject objSetMenu = bindGameObject("sub_menu_set/Scroll_menu/content");

        for (int i = 0; i < obj.Count; ++i)
        {
            obj[i].transform.parent = objSetMenu.transform;
            obj[i].transform.localPosition = new Vector3(60, -40 - (98 * i), 0);

            //不用自己的XML內容
            obj[i].SetActive(true);
        }
    }

    /// <summary>
    /// Writes the value back to the shared PRemainSec before drawing it, so onDecSec and the next
    /// V_Create start from the same number.
    /// </summary>
    private void setLuckyPaySec(int sec)
    {
        cs_player_self_data.getInstance.PRemainSec = sec;

        _clock_sec.text = GMethod.getTimeFromSec(sec);

        if (sec <= 0)
        {
            TimeUp();
        }
    }

    /// <summary>
    /// Stopping first restarts the one-second interval, so a new purchase does not inherit a partly
    /// elapsed tick.
    /// </summary>
    private void StartTimer()
    {
        _timer.Stop();
        _timer.Interval = 1000;
        _timer.Start();
    }

    /// <summary>
    /// Runs on the main thread (cs_timer's coroutine steps PELMEVOTimer), once per second while the timer
    /// runs. Each tick takes one second off PRemainSec and redraws the clock; at zero it stops the
    /// timer and hides the clock.
    /// </summary>
    private void onDecSec(object source, System.Timers.ElapsedEventArgs e)
    {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        // With 2 seconds left, ticks show 1 and then 0; the tick that reaches 0 calls TimeUp
        // through setLuckyPaySec. The else branch covers a tick arriving when the count is already
        // 0.
        if (self_data.PRemainSec > 0)
        {
            self_data.PRemainSec--;
            setLuckyPaySec(self_data.PRemainSec);
        }
        else
        {
            TimeUp();
        }
    }

    /// <summary>
    /// ClockType -1 makes later clock clicks do nothing. The payment notification lets payment UIs
    /// refresh, and the clock button is hidden until a purchase notification shows it again.
    /// </summary>
    private void TimeUp()
    {
        _timer.Stop();

        cs_player_self_data.getInstance.ClockType = -1;
        PayMentSubject.Instance.SubjectNotify((int)PAYMENT_NOTIFY.UPDATA_UI, null);

        _btn_clock.SetActive(false);
    }

    #region 幸運星控制

    /// <summary>
    /// 判斷這個時間是否有在幸運星時間內
    /// </summary>
    private void setLuckyStarState()
    {
        // READY and COUNTING close, RUN and OVERTIME open; any other state leaves the icon as it
        // is.
        int _lsState = cs_main.getInstance.getTournamentData.LuckyStarState;

        switch (_lsState)
        {
            case (int)TournamentActState.READY:
            case (int)TournamentActState.COUNTING:
                luckyStarClose();
                break;
            case (int)TournamentActState.RUN:
            case (int)TournamentActState.OVERTIME:
                luckyStarOpen();
                break;
        }
    }

    /// <summary>
    /// Opening always animates; the tween's completion handler then switches the icon to its lucky
    /// form.
    /// </summary>
    private void luckyStarOpen()
    {
        this.playLevelStarAnimation();
    }

    private void luckyStarClose()
    {
       // Closing is skipped when the icon already shows the normal level, so it does not play an
       // animation for nothing.
       if (_luckyStarIconState == 0)
           return ;

       this.playLevelStarAnimation();
    }

    /// <summary>
    /// The same sprite animation and 0.35 s scale tween serve both opening and closing. The final
    /// look is decided on completion by checkLuckyIconState, from whatever LuckyStarState is
    /// current at that moment.
    /// </summary>
    private void playLevelStarAnimation()
    {
        this._spIconAnim.enabled = true;
        this._spIconAnim.ResetToBeginning();
        this._spIconAnim.Play();

        TweenParms tp = new TweenParms();
        tp.Prop("localScale", Vector3.one);
        tp.OnComplete(this.checkLuckyIconState);
        HOTween.To(this._spIconAnim.gameObject.transform, 0.35f, tp);           
    }

    /// <summary>
    /// Switches only on a change of _luckyStarIconState, so repeated calls from the countdown
    /// updates do no extra work.
    /// </summary>
    private void checkLuckyIconState()
    {
		int _lsState = cs_main.getInstance.getTournamentData.LuckyStarState;
        if ( _lsState == (int)TournamentActState.RUN || _lsState == (int)TournamentActState.OVERTIME)
        {         
            if(_luckyStarIconState != 1)
            {
                this.setLevelContent(true);
                this._btn_level.transform.Find("BackgroundShine").gameObject.SetActive(true);
                this._luckyStarIconState = 1;
            }
        }
        else 
        {
            if(_luckyStarIconState != 0)
            { 
                this.resetLuckyStar();
                this._luckyStarIconState = 0;
            }
        }
    }
    
    /// <summary>
    /// A level label may not exist yet before the first SET_LEVEL; the countdown label is toggled
    /// either way.
    /// </summary>
    private void setLevelContent(bool isLuckystar)
    {
        if(_label_level != null)
            this._label_level.SetActive(!isLuckystar);

        this._label_luckyStar_sec.gameObject.SetActive(isLuckystar);
    }

    /// <summary>
    /// Restores the normal look: the level number comes back, the countdown hides, the background
    /// sprite returns to "star_normal" and the shine turns off.
    /// </summary>
    private void resetLuckyStar()
    {
        setLevelContent(false);

        //VIP_LEVEL_ICON_STATE
        //0:是一般Level
        //1:是幸運Level
        this._luckyStarIconState = 0;
        this._btn_level.transform.Find("Background").gameObject.GetComponent<UISlicedSprite>().spriteName = "star_normal";
        this._btn_level.transform.Find("BackgroundShine").gameObject.SetActive(false);
    }
    #endregion

    public void setClockPosition(UnityEngine.Vector3 pos)
    {
        _btn_clock.transform.localPosition = pos;
    }

    /// <summary>
    /// Outside the scratch lobby the clock is moved to (1000, 1000, 0) instead of being
    /// deactivated, so its active state and timer are left as they are.
    /// </summary>
    public void setScratchClockPosition(bool isScratchLobby)
    {
        if (isScratchLobby == true)
        {
            setClockPosition(new UnityEngine.Vector3(610, 255, 0));
            _btn_clock.transform.Find("Bg").gameObject.SetActive(true);
        }
        else
        {
            setClockPosition(new UnityEngine.Vector3(1000, 1000, 0));
        }
    }

    /// <summary>
    /// nType picks the chip prefab: 0 gold, 1 silver, 2 copper, 3 diamond (gold for slot 95); any
    /// other type keeps copper. nPos indexes the four start positions, so it must be 0 to 3.
    /// </summary>
    public void playShares(int nPos, int nType = 0,int nMachine = 0, int nCoinNum = 0, double fMoney = 0)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("分紅 , nType = " + nType + ", slot_id = " + slot_id);


        string strTween = "copper";     //基本分紅都為銅

        switch (nType)
        {
            case 0: 
                strTween = "gold";
                break;
            case 1:
                strTween = "silver";
                break;
            case 2:
                strTween = "copper";
                break;
            case 3:
                if (slot_id == 95)
                    strTween = "gold";              //只有95是金色籌碼
                else
                    strTween = "diamond";           //其他是鑽石籌碼
                break;
        }

        // The start points share x 530 and step down 170 units in y, from 200 for seat 0 to -310
        // for seat 3.
        Vector3[] vPos = new Vector3[] { new Vector3(530, 200, -10),
                                             new Vector3(530, 30, -10),
                                             new Vector3(530,-140, -10),
                                             new Vector3(530,-310, -10) };
        string str_prefab_name = "";
        if(_isFull)
            str_prefab_name = "share_coin_site_full_" + nPos.ToString();
        else
            str_prefab_name = "share_coin_site_" + nPos.ToString();
        GameObject coinObj = GMethod.loadPrefab(String.Format("_prefab/tweens/share_coin/{0}", strTween));
        GameObject actionObj = GMethod.loadPrefab(String.Format("_prefab/tweens/share_coin/action/{0}", str_prefab_name));

        // If either the chip prefab or the action prefab fails to load, no chips are spawned.
        if (coinObj != null && actionObj != null)
        {
            for (int i = 0; i < nCoinNum; ++i)
            {

                GameObject e_coinObj = UnityEngine.Object.Instantiate(coinObj) as GameObject;

                e_coinObj.transform.parent = _panelGameObj.transform;
                // Each chip starts at its seat's point, jittered by up to 30 units on x.
                e_coinObj.transform.localPosition = new Vector3(vPos[nPos].x + UnityEngine.Random.Range(-30.0f, 30.0f), vPos[nPos].y, vPos[nPos].z);
                e_coinObj.transform.localScale = new Vector3(1, 1, 1);

                FenmeRel_HOTweenAnimation anim = e_coinObj.GetComponent<FenmeRel_HOTweenAnimation>();
                anim.showTweenMediator = actionObj.GetComponent<tween_mediator>();
                // Chips start one after another: chip 0 at 3.0 s, chip 2 somewhere between 3.6 and
                // 4.2 s.
                anim.startTweenDelayTime = 3.0f + UnityEngine.Random.Range(0.3f, 0.6f) * i;
                // Every chip carries the same fMoney into onCompleteShares when its tween
                // completes.
                anim.showTween(new HOTweenCallbackFun(onCompleteShares), new object[] { fMoney });
            }
        }

    }

    /// <summary>
    /// A Facebook login loads the picture through the web service, with the face object renamed to
    /// the UID. Otherwise a local image is used: the stored profile image for named players, or the
    /// fixed image 98 for guests.
    /// </summary>
    public void updateProfileImage()
    {
        if (cs_main.getInstance.getCsGs.isFacebookLogin())
        {
            _face.name = cs_player_self_data.getInstance.UID;
            cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
        }
        else
        {
            // NUL padding is trimmed from the nickname before the ordinal comparison with "Guest".
            if (cs_player_self_data.getInstance.full_show_info.nickname.Trim('\0').CompareTo("Guest") != 0)
            {
                //正式登入讀取頭像
                GMethod.showLocalProfileImage(_face, cs_player_self_data.getInstance.full_show_info.profileImage, 0);
            }
            else
            {
                //guest登入讀取頭像
                GMethod.showLocalProfileImage(_face, 98, 0);
            }
        }
    }

    /// <summary>
    /// Runs once per finished chip: it destroys that chip, shows a plain gold float and reports the
    /// amount to the server, cast to int, which truncates any fraction.
    /// </summary>
    public void onCompleteShares(HOTweenAnimEvent e)
    {
        UnityEngine.Object.Destroy(e.sourse);
        double money = (double)e.param[0];
        setAddMoneyAnime(money, 1);

        // 遊戲中取得分享時,將取得的金幣送至server
        cs_net_sender.getInstance.sendClientAction((int)cs_def_net_control.c_request_client_action.get_share_money, (int)money);
    }

    /// <summary>
    /// Does nothing while the button is inactive. The fill ratio comes from the first coin bank
    /// entry: 400 saved of a 1000 limit gives 0.4 and the "_half" sprite, and 600 gives 0.6 and
    /// "_full".
    /// </summary>
    private void updateCoinBankImage()
    {
        if (_btn_coinbank.activeSelf)
        {
            double nowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin; // 已存的金幣數量
            double limitCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin; // 滿額金幣數量

            double offsetInfo = nowCoin / limitCoin;

            // A negative ratio is logged and replaced with 0.3, which falls in the half range.
            if (offsetInfo < 0)
            {
                Debug.LogError("offset is error : " + offsetInfo);
                offsetInfo = 0.3f;
            }

            //預設值:銅板
            string sprFixToName = "coinbank";

            // TextureType 0 or less keeps the default "coinbank" prefix; a positive type takes its
            // small texture name from the coin bank XML.
            int nActType = cs_main.getInstance.getCsCBManager.TextureType;
            if(nActType > 0)
            {
                cs_coinbank_data_xml dt = cs_xml_data.getInstance.getCoinBankData(nActType);
                sprFixToName = dt.getLittleTexture;
            }

            // The sprite switches to the coin bank atlas before the sprite name is set, so the
            // name is resolved in that atlas.
            GameObject assetbundle = cs_main.getInstance.getCsAM.getUIAssetbundle("_coinbank_2dui");
            UIAtlas atlas = assetbundle.GetComponent<UIAtlas>();

            this._spCoinBankImage.atlas = atlas;

            if (offsetInfo >= 0.5f)
            {
                //FULL
                this._spCoinBankImage.spriteName = sprFixToName + "_full";
            }
            else
            {
                //HALF
                this._spCoinBankImage.spriteName = sprFixToName + "_half";
            }
        }
    }

    /// <summary>
    /// Uses the same XP float as setLevelNum, but with no amount ("+ XP") and a fixed 0.4 s delay.
    /// </summary>
    private void getBingoExpInBingoGame()
    {
        string public_share_flow = "_prefab/tweens/score/add_exp";
        GameObject bg_moveObj = GMethod.loadPrefab(public_share_flow);
        GameObject f_bg_moveObj = UnityEngine.Object.Instantiate(bg_moveObj) as GameObject;

        f_bg_moveObj.transform.parent = _panelGameObj.transform;
        f_bg_moveObj.transform.localPosition = new Vector3(-490, 300, 0);
        f_bg_moveObj.transform.localScale = new Vector3(1, 1, 1);

        UILabel moveObjLabel = f_bg_moveObj.transform.Find("tween").transform.Find("Label").GetComponent<UILabel>();
        moveObjLabel.text = "+ " + "XP";

        FenmeRel_HOTweenAnimation anim = f_bg_moveObj.GetComponent<FenmeRel_HOTweenAnimation>();
        anim.startTweenDelayTime = 0.4f;
        anim.showTween(null, null);
    }

    private void BackToLobby()
    {
        if (GameConfig.DEBUG)
            Debug.Log("BackToLobby");

        // Clears the in-game table change id before either path runs.
        cs_main.getInstance.inGameChgTableID = -1;

        if (_in_Table)
        {
            leaveGame();
        }
        else
        {
            //切換遊戲到大廳點選的上排按鈕
            switch (last_house)
            {
                case 0:
                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTebleSubject.END_IN_LOBBY, null);
                    CommonSubject.Instance.SubjectNotify((int)GameCommonSubject.COINBANK_SHOW, null);
                    break;
                case 1:
                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTebleSubject.ENTER_LOTTERY, null);
                    break;
                case 2:
                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTebleSubject.ENTER_SCRATCH, null);
                    break;
                case 3:
                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTebleSubject.ENTER_BJ, null);
                    break;
            }
        }

    }

    /// <summary>
    /// Opens the fan page and then asks cs_main to check whether the Facebook app opened.
    /// </summary>
    private void ShowFanPage()
    {
        if (GameConfig.DEBUG)
            Debug.Log("_btn_fan_page");

        GMethod.gotoFanPageForApp();

        //確認FB APP是否開啟
        cs_main.getInstance.CheckFBAppIsOpen();
    }

    private void ShowReportProblem()
    {
        if (GameConfig.DEBUG)
            Debug.Log("_btn_contect");

        // Reports are throttled to one per 30 seconds: after a report at t = 100, a call at t =
        // 120 is ignored and one at t = 131 is sent.
        double current_time = GMethod.getNowUTCTime();

        // 超過30秒就送出一次
        if (current_time - _last_report_time > 30)
        {
            cs_web_service web_serv = cs_main.getInstance.getCsWS;
            //要帶的參數
            ArrayList paramObj = new ArrayList();
            paramObj.Add(0);
            paramObj.Add(current_time);
            paramObj.Add(5);

            web_serv.UjReportMP(paramObj);
            // The timestamp updates only when a report is actually sent, so ignored clicks do not
            // push the window forward.
            _last_report_time = current_time;
        }
    }
}
