/*
 * Builds and holds the one long-lived cs_main object that owns the app's managers. Create
 * instantiates the main prefab once, and Unity runs Awake during that instantiation. Awake
 * registers fourteen game controls by type id, keeps the object across scene loads, initialises
 * the static managers and binds the audio, asset bundle, network, purchase, web, social and push
 * prefabs as children. Most managers are reached through getters that log when their field is null
 * but still return it; the advertising and lottery getters build a replacement instead. V_Start
 * starts AppsFlyer and checks Firebase dependencies asynchronously, and Update drives per-frame
 * handlers that rely on objects Awake built.
 */
using UnityEngine;
using System.Collections;
using TcpNet;
using System;
using System.IO;
using LitJson;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;


/// <summary>
/// Resident Object
/// </summary>
public partial class cs_main : cs_proc_base
{
    /// <summary>
    /// Distinct codes 0, 1 and 2 that tell apart the reward, lucky star and boss fight reward delay
    /// kinds; each must stay unique or one kind would be read as another.
    /// </summary>
    const int DELAY_TYPE_REWARD = 0;
    const int DELAY_TYPE_LUCKYSTAR = 1;
    const int DELAY_TYPE_BOSSFIGHT_REWARD = 2;

    /// <summary>
    ///  流程管理員
    /// </summary>
    public cs_proc_manager getPM { get { if (_proc_manager == null) { Debug.LogError("scene_manager is null"); }; return _proc_manager; } }

    //DailyPurchase
    private readonly DailyPurchaseManager _dailyPurchaseMgr = new DailyPurchaseManager();
    /// <summary>
    /// Same pattern as most getters in this class: a null field only produces an error log, and the
    /// field is returned anyway, so a caller can still receive null and must not rely on the log to
    /// stop it.
    /// </summary>
    public DailyPurchaseManager GetDailyPurchaseMgr { get { if (_dailyPurchaseMgr == null) { Debug.LogError("_dailyPurchaseMgr is null"); };return _dailyPurchaseMgr; } }
    //活動管理員
    private ActivityManager _activityMng = new ActivityManager();
    public ActivityManager getActivityMng { get { if (_activityMng == null) { Debug.LogError("Main > ActivityMng is null"); }; return _activityMng; } }
    //購買側邊欄管理員
    private SideBarManager _sidebarMng = new SideBarManager();
    public SideBarManager getSideBarMng { get { if (_sidebarMng == null) { Debug.LogError("Main > SidebarMng is null"); }; return _sidebarMng; } }
    /// <summary>
    /// The coin bank manager and view are built by field initializers when the component is
    /// constructed, so they exist before Awake runs.
    /// </summary>
    private cs_coinbank_manager _cs_coinbank_manager = new cs_coinbank_manager();
    public cs_coinbank_manager getCsCBManager { get { if (_cs_coinbank_manager == null) { Debug.LogError("cs_coinbank_manager is null"); }; return _cs_coinbank_manager; } }
    private cs_coinbank_view _cs_coinbank_view = new cs_coinbank_view();
    public cs_coinbank_view getCsCBview { get { if (_cs_coinbank_view == null) { Debug.LogError("cs_coinbank_view is null"); }; return _cs_coinbank_view; } }
    /// <summary>
    ///  音樂管理員
    /// </summary>
    private cs_audio_manager _cs_audio_manager;
    /// <summary>
    /// Assigned in Awake from the bound audio prefab, so before Awake this getter logs and returns
    /// null.
    /// </summary>
    public cs_audio_manager getCsAudioM { get { if (_cs_audio_manager == null) { Debug.LogError("audio_manager is null"); }; return _cs_audio_manager; } }

    private cs_g_assetbundle_manager _cs_g_assetbundle_manager;
    /// <summary>
    /// Filled in Awake from the "_AssetBundle_Manager_Root" child; reads before that log and return
    /// null.
    /// </summary>
    public cs_g_assetbundle_manager getCsAM { get { if (_cs_g_assetbundle_manager == null) { Debug.LogError("assetbundle_manager is null"); }; return _cs_g_assetbundle_manager; } }

    private cs_advertising_manager _cs_advertising_manager;
    /// <summary>
    /// Unlike the plain getters, this one repairs itself: on null it logs and builds a fresh
    /// cs_advertising_manager, so it never returns null. Awake also assigns a new instance,
    /// replacing any built here earlier.
    /// </summary>
    public cs_advertising_manager getCsADM { get { if (_cs_advertising_manager == null) { Debug.LogError("advertising_manager is null"); _cs_advertising_manager = new cs_advertising_manager(); }; return _cs_advertising_manager; } }
    /// <summary>
    /// 各類小遊戲管理員 包括:
    /// _cs_game_control
    /// _cs_mario_control
    /// _cs_nineSquare_control
    /// _cs_bj_control
    /// _cs_roulette_control
    /// _cs_5Poker_control
    /// _cs_pachislot_control
    /// _cs_horseracing_control
    /// </summary>

    private Dictionary<int, GameControlBase> _gameControls = new Dictionary<int, GameControlBase>();

    /// <summary>
    /// Each typed control gets its DefGameControlType in a field initializer, so it is non-null
    /// when Awake adds it to _gameControls under that same type key.
    /// </summary>
    private cs_game_control _cs_game_control = new cs_game_control(DefGameControlType.Slot);
    public cs_game_control getCsGc { get { if (_cs_game_control == null) { Debug.LogError("game_control is null"); }; return _cs_game_control; } }

    private cs_mario_control _cs_mario_control = new cs_mario_control(DefGameControlType.Mario);
    public cs_mario_control getCsMc { get { if (_cs_mario_control == null) { Debug.LogError("mario_control is null"); }; return _cs_mario_control; } }

    private cs_nineSquare_control _cs_nineSquare_control = new cs_nineSquare_control(DefGameControlType.NineSquare);
    public cs_nineSquare_control getCsNSc { get { if (_cs_nineSquare_control == null) { Debug.LogError("nineSquare_control is null"); }; return _cs_nineSquare_control; } }


    private cs_blackjack_control _cs_bj_control = new cs_blackjack_control(DefGameControlType.BlackJack);
    public cs_blackjack_control getCsBjc { get { if (_cs_bj_control == null) { Debug.LogError("blackjack_control is null"); }; return _cs_bj_control; } }

    private cs_roulette_control _cs_roulette_control = new cs_roulette_control(DefGameControlType.Roulette);
    public cs_roulette_control getCsRc { get { if (_cs_roulette_control == null) { Debug.LogError("roulette_control is null"); }; return _cs_roulette_control; } }

    private cs_5Poker_control _cs_5Poker_control = new cs_5Poker_control(DefGameControlType.FivePK);
    public cs_5Poker_control getCs5Poker { get { if (_cs_5Poker_control == null) { Debug.LogError("5Poker_control is null"); }; return _cs_5Poker_control; } }

    private cs_pachiSlot_control _cs_pachislot_control = new cs_pachiSlot_control(DefGameControlType.PachiSlot);
    public cs_pachiSlot_control getCsPachiSlot { get { if (_cs_pachislot_control == null) { Debug.LogError("PachiSlot_control is null"); }; return _cs_pachislot_control; } }

    private cs_horseracing_control _cs_horseracing_control = new cs_horseracing_control(DefGameControlType.HorseRacing);
    public cs_horseracing_control getCsHorseRacing { get { if (_cs_horseracing_control == null) { Debug.LogError("horseracing_control is null"); }; return _cs_horseracing_control; } }

    private cs_rank_manager _cs_rank_manager = new cs_rank_manager();
    public cs_rank_manager getCsRM { get { if (_cs_rank_manager == null) { Debug.LogError("rank_manager is null"); }; return _cs_rank_manager; } }

    /// <summary>
    /// The club, bingo, scratch, daily rank and xiangqimj controls are built without a game type
    /// and are not added to _gameControls in Awake; they are reached through their own getters.
    /// </summary>
    private cs_club_control _cs_club_control = new cs_club_control();
    public cs_club_control getCC { get { if (_cs_club_control == null) { Debug.LogError("_cs_club_control is null"); }; return _cs_club_control; } }
    private cs_bingo_control _cs_bingo_control = new cs_bingo_control();
    public cs_bingo_control getCsBingo { get { if (_cs_bingo_control == null) { Debug.LogError("_cs_bingo_control is null"); }; return _cs_bingo_control; } }

    private cs_classic_control _cs_classic_control = new cs_classic_control(DefGameControlType.Classic);
    public cs_classic_control getCsClassic { get { if (_cs_classic_control == null) { Debug.LogError("_cs_classic_control is null"); }; return _cs_classic_control; } }

    private cs_monopoly_control _cs_monopoly_control = new cs_monopoly_control(DefGameControlType.Monopoly);
    public cs_monopoly_control getCsMonopoly { get { if (_cs_monopoly_control == null) { Debug.LogError("_cs_monopoly_control is null"); }; return _cs_monopoly_control; } }

    private cs_scratch_control _cs_scratch_control = new cs_scratch_control();
    public cs_scratch_control getCsScratch { get { if (_cs_scratch_control == null) { Debug.LogError("cs_scratch_control is null"); }; return _cs_scratch_control; } }

    private cs_dailyRank_control _cs_dailyRank_control = new cs_dailyRank_control();
    /// <summary>
    /// From here down the getters report a null field with Debug.Log rather than Debug.LogError, so
    /// the message does not show as an error.
    /// </summary>
    public cs_dailyRank_control getCsDailyRank { get { if (_cs_dailyRank_control == null) { Debug.Log("cs_dailyRank_control is null"); }; return _cs_dailyRank_control; } }



    private cs_mjbingo_control _cs_mjbingo_control = new cs_mjbingo_control(DefGameControlType.MJBingo);
    public cs_mjbingo_control getCsMJBingo { get { if (_cs_mjbingo_control == null) { Debug.Log("_cs_mjbingo_control is null"); }; return _cs_mjbingo_control; } }

    private cs_fishhunter_control _cs_fishhunter_control = new cs_fishhunter_control(DefGameControlType.FishHunter);
    public cs_fishhunter_control getCsFishHunter { get { if (_cs_fishhunter_control == null) { Debug.Log("_cs_fishhunter_control is null"); }; return _cs_fishhunter_control; } }

    private cs_xiangqimj_control _cs_xiangqimj_control = new cs_xiangqimj_control();
    public cs_xiangqimj_control getCsXiangqiMJ { get { if (_cs_xiangqimj_control == null) { Debug.Log("_cs_xiangqimj_control is null"); }; return _cs_xiangqimj_control; } }

    /// <summary>
    /// Stored in _gameControls as a GameControlBase under FishHunter2, so FH2Services must derive
    /// from that base for Awake to compile.
    /// </summary>
    private FH2Services _fishhunter2Services = new FH2Services(DefGameControlType.FishHunter2);
    public FH2Services getFH2Services { get { if (_fishhunter2Services == null) { Debug.Log("FishHunter2Control is null"); }; return _fishhunter2Services; } }

    private cs_candyplanet_control _cs_candyplanet_control = new cs_candyplanet_control(DefGameControlType.CandyPlanet);
    public cs_candyplanet_control getCsCandyplanet { get { if (_cs_candyplanet_control == null) { Debug.Log("cs_candyplanet_control is null"); }; return _cs_candyplanet_control; } }

    //redpacket
    private cs_gift_system _gift_system = new cs_gift_system();
    public cs_gift_system getCsGy { get { if (_gift_system == null) { Debug.LogError("gift_system is null"); }; return _gift_system; } }

    /// <summary>
    /// Built inline with the other field-initialised helpers; no getter exposes it.
    /// </summary>
    private cs_net_object_data_loader _net_obj_loader = new cs_net_object_data_loader();

    /// <summary>
    ///  通訊管理員
    /// </summary>
    private TcpNet.cs_net_agent _cs_net_agent;
    /// <summary>
    /// Set in Awake from the "_Net_Agnet" child, which is also given this object as its callback
    /// target.
    /// </summary>
    public TcpNet.cs_net_agent getCsNa { get { if (_cs_net_agent == null) { Debug.LogError("net_agent is null"); }; return _cs_net_agent; } }

    /// <summary>
    ///  內購管理員
    /// </summary>
    private cs_InAppPurchase_manager _cs_InAppPurchase_manager;
    /// <summary>
    /// Set in Awake from the "_InAppPurchase_Manager" child; null before then.
    /// </summary>
    public cs_InAppPurchase_manager getCsIAP { get { if (_cs_InAppPurchase_manager == null) { Debug.LogError("cs_InAppPurchase_manager is null"); }; return _cs_InAppPurchase_manager; } }

    /// <summary>
    ///  webservice 管理員
    /// </summary>
    private cs_web_service _cs_web_service;
    /// <summary>
    /// Set in Awake from the "_Web_Service" child.
    /// </summary>
    public cs_web_service getCsWS { get { if (_cs_web_service == null) { Debug.LogError("cs_web_service is null"); }; return _cs_web_service; } }

    /// <summary>
    /// 全球訊息管理員
    /// </summary>
    private cs_g_message_manager _cs_g_message_manager;
    /// <summary>
    /// Set in Awake from the MessageBox_Root instance, which is not parented under _Main.
    /// </summary>
    public cs_g_message_manager getCsMM { get { if (_cs_g_message_manager == null) { Debug.LogError("message_manager is null"); }; return _cs_g_message_manager; } }

    private cs_shop_item_container _ShopItemContainer = new cs_shop_item_container();
    /// <summary>
    /// No null check here; the container is built by its field initializer.
    /// </summary>
    public cs_shop_item_container getSIC { get { return _ShopItemContainer; } }

    /// <summary>
    /// udp檢查玩家是否有領取他人的紅包
    /// </summary>
    private cs_login_receive_checker _login_receive_checker = new cs_login_receive_checker();

    //網路異常時是否開啟訊息視窗
    bool _stateShowNetCloseMsgBox = true;
    /// <summary>
    /// Starts true, so the network-closed message box is wanted unless the flag is turned off.
    /// </summary>
    public bool isNeedOpenNetCloseMsgBox { get { return _stateShowNetCloseMsgBox; } }

    private bool _isNetError;

    /// <summary>
    /// 臉書分享管理
    /// </summary>
    private cs_game_social _cs_game_social;
    /// <summary>
    /// Set in Awake from the "_Game_Social" child.
    /// </summary>
    public cs_game_social getCsGs { get { if (_cs_game_social == null) { Debug.LogError("game_social is null"); }; return _cs_game_social; } }

    /// <summary>
    /// 推播服務
    /// </summary>
    private cs_push_service _cs_push_service;
    /// <summary>
    /// Set in Awake from the "_Push_Service" child.
    /// </summary>
    public cs_push_service getCsPs { get { if (_cs_push_service == null) { Debug.LogError("push_service is null"); }; return _cs_push_service; } }

    /// <summary>
    /// Held as cs_player_self_data but handed out by getCsPSF typed as cs_player_data. SendBug
    /// reads full_show_info from it for the report's nickname and account id, so it must be set
    /// before a bug report is sent.
    /// </summary>
    private cs_player_self_data _cs_player_self_data;

    /// <summary>
    /// 是否為新角色
    /// </summary>
    private bool _new_char;
    /// <summary>
    /// Plain read/write flag with no side effects; it starts false.
    /// </summary>
    public bool isNewChar
    {
        get
        {
            return _new_char;
        }
        set
        {
            _new_char = value;
        }
    }


    //抽獎資料管理
    private cs_lottery_data _cs_lottery_data;
    /// <summary>
    /// Self-repairing like getCsADM: on null it logs and creates a new cs_lottery_data, so callers
    /// always receive an object.
    /// </summary>
    public cs_lottery_data getCsLo { get { if (_cs_lottery_data == null) { Debug.LogError("cs_lottery_data is null"); _cs_lottery_data = new cs_lottery_data(); }; return _cs_lottery_data; } }

    /// <summary>
    /// load page 頁面用singleton
    /// </summary>
    private cs_ngui_load_page _cs_ngui_load_page;
    /// <summary>
    /// Created in Awake with create("panel_load_page", true) and kept for the life of _Main.
    /// </summary>
    public cs_ngui_load_page getNguiLoadPage { get { return _cs_ngui_load_page; } }

    private PanelEmptyLoadControl _panelEmptyLoadControl;
    /// <summary>
    /// Both panel controls are created in Awake; before that these properties return null without
    /// logging.
    /// </summary>
    public PanelEmptyLoadControl EmptyLoad { get { return _panelEmptyLoadControl; } }

    private PanelDownloadControl _panelDownloadMaskControl;
    public PanelDownloadControl DownloadMask { get { return _panelDownloadMaskControl; } }

    /// <summary>
    /// 調整通話延遲時間用
    /// </summary>
    private cs_ngui_connection_delay_remind _cs_ngui_cxn_delay_remind;
    /// <summary>
    /// Created in Awake as "PanelConnectionDelay"; returns null before then, with no log.
    /// </summary>
    public cs_ngui_connection_delay_remind getNguiCxnDelayRemind { get { return _cs_ngui_cxn_delay_remind; } }

    //每日獎勵
    private cs_day_reward_data _day_reward_data;

    //退出管理員
    private EscapeManager _escapeManager;

    /// <summary>
    /// 金幣收集500定時器
    /// </summary>
    private PELMEVOTimer _collect_bonus_timer;
    /// <summary>
    /// Seconds left for the collect bonus count; public read/write so other code can seed it or
    /// read it alongside _collect_bonus_timer.
    /// </summary>
    private int _collect_bonus_remain_sec;
    public int CBRemainSec { get { return _collect_bonus_remain_sec; } set { _collect_bonus_remain_sec = value; } }
    /// <summary>
    /// 持續性稻草的定時器
    /// </summary>
    private PELMEVOTimer _luckystar_timer;
    /// <summary>
    /// Seconds left for the lucky star count, paired with _luckystar_timer in the same way.
    /// </summary>
    private int _luckystar_timer_remain_sec;
    public int LSRemainSec { get { return _luckystar_timer_remain_sec; } set { _luckystar_timer_remain_sec = value; } }
    /// <summary>
    /// Both set in Awake from children bound under the names "AppsFlyerTrackerCallbacks" and
    /// "UJFBObject".
    /// </summary>
    private AppsFlyerTrackerCallbacks _AFTCallbacks;
    UJFB_SDK.UJFB _UJFBObject;

    /// <summary>
    /// Auto-property with no validation; it holds whatever house value was last assigned.
    /// </summary>
    public DefGameHouse NowHouse { get; set; }

    //連續登入管理員
    private LoginBonusManager _LoginBonusMgr = new LoginBonusManager();
    /// <summary>
    /// Built inline, so this getter needs no null check.
    /// </summary>
    public LoginBonusManager GetLoginBonusManager { get { return _LoginBonusMgr; } }

    //EVENT資料
    private cs_slots_event_data_lv_limit[] _slot_event_data_buf;
    /// <summary>
    /// Returns the array itself, not a copy, so callers that change elements change the stored
    /// data.
    /// </summary>
    public cs_slots_event_data_lv_limit[] SlotEventDataBuf { get { return _slot_event_data_buf; } }

    //我的最愛資料清單
    private cs_favorite_game_data[] _favoriteGameData;
    /// <summary>
    /// Also returned by reference; null until the list is assigned.
    /// </summary>
    public cs_favorite_game_data[] GetFavoriteList { get { return _favoriteGameData; } }

    //紀錄伺服器現在時間
    private uint _serverTime;
    /// <summary>
    /// Unsigned server time, zero until a value is stored.
    /// </summary>
    public uint ServerTime { get { return _serverTime; } }

    //遊戲內換桌
    private int _inGameChgTableID = -1;
    /// <summary>
    /// Holds -1 until a table id is stored.
    /// </summary>
    public int inGameChgTableID
    {
        get { return _inGameChgTableID; }
        set { _inGameChgTableID = value; }
    }

    private int _inGameChangeTableByItemCardID = -1;
    /// <summary>
    /// Same -1 start value as inGameChgTableID, kept separately for changes made by item card.
    /// </summary>
    public int inGameChangeTableByItemCardID
    {
        set { _inGameChangeTableByItemCardID = value; }
        get { return _inGameChangeTableByItemCardID; }
    }

    //是否是為了立即修改名字而創的角色
    private bool _pendingNickNameRequire = false;

    /// <summary>
    /// 錦標賽用資料
    /// </summary>
    private cs_tournament_data _cs_tournament_data = new cs_tournament_data();
    /// <summary>
    /// Built inline; the getter hands out the same instance every time.
    /// </summary>
    public cs_tournament_data getTournamentData { get { return _cs_tournament_data; } }

    private cs_bossfight_data _cs_bossfight_data = new cs_bossfight_data();
    /// <summary>
    /// Built inline, so the getter never needs a null check.
    /// </summary>
    public cs_bossfight_data getBossFightData { get { return _cs_bossfight_data; } }

    private int _vipMaxLv = 1;
    /// <summary>
    /// Starts at 1 and has only a getter, so it changes only inside this class.
    /// </summary>
    public int getVipMaxLv { get { return _vipMaxLv; } }

    /// <summary>
    /// 聊天用資料
    /// </summary>
    private cs_chat_manager _cs_chat_manager = new cs_chat_manager();
    /// <summary>
    /// Built inline; every caller shares the same chat manager instance.
    /// </summary>
    public cs_chat_manager getChatMgr { get { return _cs_chat_manager; } }

    /// <summary>
    /// The player's own data (PSF), as the scene scripts read it.
    /// </summary>
    public cs_player_data getCsPSF { get { return _cs_player_self_data; } }

    // Coin particles and win panels of the current game's asset bundle, published by AssetInfo.
    public GameObject ParticleCoin { get; set; }
    /// <summary>
    /// Plain auto-properties with no checks; each stays null until some code assigns it.
    /// </summary>
    public GameObject ParticleOtherCoin { get; set; }
    public GameObject PanelMessageBigWin { get; set; }
    public GameObject PanelMessageMegaWin { get; set; }
    public GameObject PanelMessageJackpot { get; set; }
    public GameObject PanelFreeSpinEnd { get; set; }
    public GameObject PanelMessageGrandWin { get; set; }
    public GameObject PanelMessageMinorWin { get; set; }
    public GameObject PanelMessageMajorWin { get; set; }
    public GameObject PanelMessageMJBingoWin { get; set; }

    // special_event of a slot result (DefSlot.SLOTS_SPECIAL_EVENT_*; machine jackpots 1-3 are
    // the grand, major and minor prizes).
    public const int SPECIAL_EVENT_JACKPOT = DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT;
    public const int SPECIAL_EVENT_MEGA_WIN = DefSlot.SLOTS_SPECIAL_EVENT_MEGA_WIN;
    public const int SPECIAL_EVENT_GRAND = DefSlot.SLOTS_SPECIAL_EVENT_MACHINE_JP_1;
    public const int SPECIAL_EVENT_MAJOR = DefSlot.SLOTS_SPECIAL_EVENT_MACHINE_JP_2;
    public const int SPECIAL_EVENT_MINOR = DefSlot.SLOTS_SPECIAL_EVENT_MACHINE_JP_3;
    public enum SPECIAL_EVENT
    {
        /// <summary>
        /// The enum's JACKPOT value equals SPECIAL_EVENT_JACKPOT, while NORMAL_BONUS is the literal
        /// 10 and is not taken from DefSlot.
        /// </summary>
        JACKPOT = DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT,
        NORMAL_BONUS = 10,
    }

    // Slot action telling the server that the win or bonus presentation is done.
    public const int ACTION_DONE_EVENT = 9;

    // VIP presentation modes of the slot plates.
    public enum vipMode
    {
        disney = 1,
    }

    /// <summary>
    /// 斷線重連機制會紀錄重連前資料
    /// </summary>
    private cs_reconnect_data _cs_reconncet_data = new cs_reconnect_data();
    /// <summary>
    /// Built inline, so the reconnect data object exists from construction.
    /// </summary>
    public cs_reconnect_data getReConnectData { get { return _cs_reconncet_data; } }

    //特別活動紀錄
    private bool[] _playerEXFlagData;
    /// <summary>
    /// The flag array is returned by reference and is null until assigned.
    /// </summary>
    public bool[] PlayerEXFlagData { get { return _playerEXFlagData; } }
    //上次下注特別資料
    private int _playerEXSuperEightWager;
    /// <summary>
    /// Zero until a value is stored; the getter is read-only.
    /// </summary>
    public int PlayerEXSuperEightWager { get { return _playerEXSuperEightWager; } }

    private List<cs_item_card_data> _itemCardListData = new List<cs_item_card_data>();
    /// <summary>
    /// The setter replaces the whole list, so code that still holds the old reference keeps reading
    /// the old list.
    /// </summary>
    public List<cs_item_card_data> itemCardListData
    {
        get { return _itemCardListData; }
        set { _itemCardListData = value; }
    }

    private int _selectCardIndex = -1;
    /// <summary>
    /// Holds -1 before any card is selected.
    /// </summary>
    public int selectCardIndex
    {
        get { return _selectCardIndex; }
        set { _selectCardIndex = value; }
    }

    private uint _selectCardID;
    /// <summary>
    /// Unsigned card id, zero until assigned.
    /// </summary>
    public uint selectCardID { set { _selectCardID = value; } get { return _selectCardID; } }

    private bool _isCloseActivityList = false;
    /// <summary>
    /// Plain flag with no side effects; it starts false.
    /// </summary>
    public bool isCloseActivityList { set { _isCloseActivityList = value; } get { return _isCloseActivityList; } }

    private bool _isIngameToIngame = false;
    /// <summary>
    /// Plain flag; it starts false.
    /// </summary>
    public bool isIngameChangeSceneToIngame { set { _isIngameToIngame = value; } get { return _isIngameToIngame; } }
    // 請用 SET_CHANGE_SCENE_TYPE() 設定並且切換場景
    private int _nChangeSceneType = HallRoomControl.CHANGE_SCENE_NONE;
    /// <summary>
    /// Read-only here; see the note on the field for how it is set.
    /// </summary>
    public int ChangeSceneType { get { return _nChangeSceneType; } }

    // 請用 SET_CHANGE_SCENE_TYPE() 設定並且切換場景
    private int _nChangeSceneToBetID = Global.BET_RANK_NONE;
    /// <summary>
    /// Starts at Global.BET_RANK_NONE.
    /// </summary>
    public int GetChangeSceneBetID { get { return _nChangeSceneToBetID; } }

    // 是否因為輪盤下注時遇到掛機踢人而離開遊戲
    private bool _isKickFromRoulette;
    /// <summary>
    /// Plain flag; it starts false.
    /// </summary>
    public bool isKickFromRoulette { set { _isKickFromRoulette = value; } get { return _isKickFromRoulette; } }
    /// <summary>
    /// Exposed directly, so callers add and remove entries themselves; Dictionary.Add with a panel
    /// already present throws ArgumentException.
    /// </summary>
    private Dictionary<cs_ngui_base, DelegateClosePurchase> _closePurchases = new Dictionary<cs_ngui_base, DelegateClosePurchase>();
    public Dictionary<cs_ngui_base, DelegateClosePurchase> closePurchases { get { return _closePurchases; } }

    /// <summary>
    /// 抓取是第一次開啟側邊欄的用變數
    /// </summary>
    bool _bSideBarFirstOpen = true;
    /// <summary>
    /// One-way latch: _bSideBarFirstOpen starts true and this method only ever sets it false.
    /// </summary>
    public void SetSideBarFirstOpenDone()
    {
        _bSideBarFirstOpen = false;
    }
    /// <summary>
    /// Reads the latch set by SetSideBarFirstOpenDone.
    /// </summary>
    public bool GetSideBarFirstOpen
    {
        get { return _bSideBarFirstOpen; }
    }

    /// <summary>
    /// ngui gm
    /// </summary>
    private cs_ngui_gm_publish _cs_ngui_gm_publish;

    //cs_app_custom_url
    private cs_app_custom_url _instance;
    /// <summary>
    /// Built lazily on first read, with no error log, and the same instance is returned after that.
    /// </summary>
    public cs_app_custom_url _appCustomUrl
    {
        get
        {
            if (_instance == null)
                _instance = new cs_app_custom_url();
            return _instance;
        }
    }

    //記錄進入遊戲前的遊戲ID
    private int _lastGameID = -1;
    /// <summary>
    /// Holds -1 until a game id is recorded.
    /// </summary>
    public int LastGameID { get { return _lastGameID; } }

    /// <summary>
    /// Returns the static instance even when it is null; the error is logged only when
    /// GameConfig.DEBUG is set.
    /// </summary>
    public static cs_main getInstance
    {
        get
        {
            if (instance == null && GameConfig.DEBUG)
            {
                Debug.LogError("main is null");
            }
            return instance;
        }
    }

    private GameObject _myCardInstance;
    /// <summary>
    /// Does nothing if an instance already exists, so repeated calls keep a single _Main.
    /// </summary>
    public static void Create()
    {
        if (instance == null)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("CREATE Main");
            }

            // Unity runs Awake on an active prefab inside Instantiate, so Awake finishes before
            // instance is assigned two lines below.
            GameObject obj = GameObject.Instantiate(ResourcesBundleLoader.Load(
                                string.Format("_prefab/main"))) as GameObject;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.name = "_Main";
            instance = obj.GetComponent<cs_main>();
        }
    }

    /// <summary>
    /// Loads a prefab, instantiates it as a child of _Main at local origin, renames it and returns
    /// it. The path goes through string.Format with no arguments, so it must contain no brace
    /// characters.
    /// </summary>
    private GameObject bindGameObject(string path, string name)
    {
        GameObject obj = GameObject.Instantiate(ResourcesBundleLoader.Load(
                                string.Format(path))) as GameObject;
        // Parenting under _Main means the DontDestroyOnLoad call in Awake carries these children
        // across scene loads as well.
        obj.transform.parent = this.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.name = name;
        return obj;
    }
    private Reporter _logReporter;
    private UnityEngine.Networking.UnityWebRequest _IPData;
    private int _queryIPCount;
    /// <summary>
    /// Creates the reporter child only once; the button callback set here starts the SendBug
    /// coroutine on this object.
    /// </summary>
    private void CreateReporter()
    {
        if (_logReporter == null)
        {
            _logReporter = bindGameObject("_prefab/inGameLog", "_inGameLog").GetComponent<Reporter>();
            _logReporter.OnCatanButtonClick = () =>
            {
                StartCoroutine(SendBug());
            };
        }
    }

    /// <summary>
    /// Runs as a coroutine: it waits for ReporterBug.SendBug to finish, then reads LastSendError to
    /// decide between a failure warning and a success log carrying LastSuccessId. If no log line is
    /// selected it only warns.
    /// </summary>
    private IEnumerator SendBug()
    {
        if (_logReporter.selectedLog != null)
        {
            var name = _cs_player_self_data.full_show_info.nickname;
            var id = _cs_player_self_data.full_show_info.accID.ToString();
            // Null or empty values become string.Empty, so the sender always receives a non-null
            // nickname and id.
            if(name.ExIsNullOrEmpty()) name = string.Empty;
            if(id.ExIsNullOrEmpty()) id = string.Empty;
            yield return ReporterBug.SendBug(ReporterBug.Project.LetsVegas, GameConfig.VERSION, name, id, _logReporter);
            // An empty LastSendError counts as success.
            if (!string.IsNullOrEmpty(ReporterBug.LastSendError))
            {
                Debug.LogWarning(string.Format("[回報錯誤失敗:{0}]", ReporterBug.LastSendError));
            }
            else
            {
                Debug.Log(string.Format("[回報錯誤成功:{0}]", ReporterBug.LastSuccessId));
            }
        }
        else
        {
            Debug.LogWarning("請先選擇一條記錄做回報!");
        }
    }
    /// <summary>
    /// 當DailyQuest完成 回應Call Back時 是否為使用者request.
    /// 但已經else了為billboard的回應在Check
    /// </summary>
    private bool _dailyquestRequsetFromUser = false;
    /// <summary>
    /// Plain read/write flag; it starts false.
    /// </summary>
    public bool DailyquestRequsetFromUser
    {
        get { return _dailyquestRequsetFromUser; }
        set { _dailyquestRequsetFromUser = value; }
    }

    private long leaveTime;

    /// <summary>
    /// AppsFlyer is set up first, then the Firebase dependency check is started without waiting,
    /// and the fetch coroutine begins right away, so it may run before Firebase is ready.
    /// </summary>
    protected override void V_Start()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        // The second argument names the callback object, which matches the
        // "AppsFlyerTrackerCallbacks" GameObject bound in Awake.
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");

        // A ContinueWith with no scheduler runs on a thread-pool thread, not Unity's main thread,
        // so dependencyStatus and firebaseInitialized are written from that thread.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith((Task<DependencyStatus> task) =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                if (GameConfig.DEBUG || GameConfig.IsFC())
                {
                    Debug.Log("FA: DependencyStatus.Available");
                }

                // Analytics setup runs before InitializeFirebaseRC, and firebaseInitialized
                // becomes true only after both have returned.
                InitializeFirebase();
                Task.Delay(TimeSpan.Zero);

                InitializeFirebaseRC();
                firebaseInitialized = true;
            }
            else
            {
                // On any status other than Available, firebaseInitialized stays false and the
                // failure is logged only in debug or when IsFC() is true.
                if (GameConfig.DEBUG || GameConfig.IsFC())
                {
                    Debug.LogError(String.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                }
            }
        });
        // StartFetchDaemon runs as a coroutine on this object.
        StartCoroutine(StartFetchDaemon());
    }



    /// <summary>
    /// Restores AtlasRefManager when _Main is destroyed; it pairs with AtlasRefManager.Initialize
    /// in Awake.
    /// </summary>
    protected override void V_Destroy()
    {
        AtlasRefManager.Restore();
    }

    static ResponseFun are = null;
    static ResponseFun arf = null;
    static ResponseFun arh = null;
    static ResponseFun ari = null;
    static ResponseFun arj = null;
    static ResponseFun ark = null;
    static ResponseFun arl = null;
    static ResponseFun arm = null;
    static ResponseFun arn = null;
    static ResponseFun aro = null;
    static ResponseFun arp = null;
    static cs_main.ReqHandler arq;
    static cs_main.ReqHandler arr;
    static cs_main.ReqHandler ars;
    static DelegateMsgCallback art = null;
    static DelegateMsgCallback aru = null;
    static DelegateMsgCallback arv = null;
    static DelegateMsgCallback arw = null;
    /// <summary>
    /// Maps uint keys to ReqHandler delegates; it is built empty with the object.
    /// </summary>
    private Dictionary<uint, cs_main.ReqHandler> _dicReqHandler = new Dictionary<uint, cs_main.ReqHandler>();

    /// <summary>
    /// Turns on analytics collection and sets a session timeout of 30 minutes (TimeSpan(0, 30, 0)).
    /// </summary>
    private void InitializeFirebase()
    {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetSessionTimeoutDuration(new TimeSpan(0, 30, 0));
    }

    private int lastLastTime = int.MaxValue;

    //unsbattle game
    private cs_unionsbattle_control _cs_unionsbattle_control = new cs_unionsbattle_control();
    /// <summary>
    /// Runs each frame in a fixed order: tournament notification, daily rank, unions battle, then
    /// escape handling. _escapeManager is created in Awake, which Unity runs before the first
    /// Update.
    /// </summary>
    private void Update()
    {
        // Passes event id 1012 with a null payload every frame.
        TournamentSubject.Instance.SubjectNotify(1012, null);
        _cs_dailyRank_control.Update();
        _cs_unionsbattle_control.Update();
        _escapeManager.Update();
    }

    /// <summary>
    /// All managers, children and callbacks are built here, so the getters that depend on
    /// Awake-assigned fields return null until it finishes.
    /// </summary>
    private void Awake()
    {
        // Dictionary.Add throws ArgumentException on a duplicate key: each DefGameControlType key
        // must be distinct, or Awake stops partway and leaves later managers unbuilt.
        _gameControls.Add(DefGameControlType.Slot, _cs_game_control);
        _gameControls.Add(DefGameControlType.NineSquare, _cs_nineSquare_control);
        _gameControls.Add(DefGameControlType.Mario, _cs_mario_control);
        _gameControls.Add(DefGameControlType.BlackJack, _cs_bj_control);
        _gameControls.Add(DefGameControlType.Roulette, _cs_roulette_control);
        _gameControls.Add(DefGameControlType.FivePK, _cs_5Poker_control);
        _gameControls.Add(DefGameControlType.PachiSlot, _cs_pachislot_control);
        _gameControls.Add(DefGameControlType.HorseRacing, _cs_horseracing_control);
        _gameControls.Add(DefGameControlType.Classic, _cs_classic_control);
        _gameControls.Add(DefGameControlType.Monopoly, _cs_monopoly_control);
        _gameControls.Add(DefGameControlType.MJBingo, _cs_mjbingo_control);
        _gameControls.Add(DefGameControlType.FishHunter, _cs_fishhunter_control);
        _gameControls.Add(DefGameControlType.FishHunter2, _fishhunter2Services);
        _gameControls.Add(DefGameControlType.CandyPlanet, _cs_candyplanet_control);

        // Keeps _Main and its bound children alive across scene loads.
        DontDestroyOnLoad(gameObject);

        if (GameConfig.DEBUG)
        {
            Debug.LogError(GameConfig.VERSION + " / " + GameConfig.VERSION_TO_INT);
        }

        GMethod.UnlockFPS(false);
        // A sleepTimeout of -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim
        // while the app runs.
        Screen.sleepTimeout = -1;

        // The static managers are initialised before any prefab is bound below.
        DatasManager.Initialize();
        UIManager.Initialize();
        ResourceManager.Initialize();
        HintManager.Initialize();
        AtlasRefManager.Initialize();

        // Replaces any instance that getCsADM may have created lazily before Awake.
        _cs_advertising_manager = new cs_advertising_manager();
        GameObject obj;

        obj = bindGameObject("_prefab/audio_manager", "_Audio_Manager_Root");
        _cs_audio_manager = obj.GetComponent<cs_audio_manager>();
        // The audio manager is initialised as soon as its child is bound.
        _cs_audio_manager.init();

        obj = bindGameObject("_prefab/assetbundle_manager",
                              "_AssetBundle_Manager_Root");
        _cs_g_assetbundle_manager = obj.GetComponent<cs_g_assetbundle_manager>();

        //獨立message box避免被scene cut 的objects們秒掉
        GameObject obj2 = (GameObject)ResourcesBundleLoader.Load(
                        string.Format("_prefab/Camera/MessageBox_Root"));
        // Instantiated at the scene root rather than under _Main, with scale and position copied
        // from the prefab.
        GameObject messageRoot = GameObject.Instantiate(obj2);
        messageRoot.transform.localScale = obj2.transform.localScale;
        messageRoot.transform.localPosition = obj2.transform.localPosition;
        messageRoot.transform.name = "MessageBox_Root";
        _cs_g_message_manager = messageRoot.GetComponent<cs_g_message_manager>();

        obj = bindGameObject("_prefab/net_agnet", "_Net_Agnet");
        _cs_net_agent = obj.GetComponent<cs_net_agent>();
        // The net agent gets this object as its callback base right after binding.
        _cs_net_agent.setCallbackProcBase(this);

        obj = bindGameObject("_prefab/InAppPurchase_manager",
                             "_InAppPurchase_Manager");
        _cs_InAppPurchase_manager = obj.GetComponent<cs_InAppPurchase_manager>();

        obj = bindGameObject("_prefab/web_service", "_Web_Service");
        _cs_web_service = obj.GetComponent<cs_web_service>();

        obj = bindGameObject("_prefab/game_social", "_Game_Social");
        _cs_game_social = obj.GetComponent<cs_game_social>();

        //推送服務
        obj = bindGameObject("_prefab/push_service", "_Push_Service");
        _cs_push_service = obj.GetComponent<cs_push_service>();

        //loadpage需要常駐
        _cs_ngui_load_page = new cs_ngui_load_page();
        // The second argument to create is true here and for the connection delay panel below.
        _cs_ngui_load_page.create("panel_load_page", true);

        _panelEmptyLoadControl = new PanelEmptyLoadControl();
        _panelEmptyLoadControl.Create();

        _panelDownloadMaskControl = new PanelDownloadControl();
        _panelDownloadMaskControl.Create();

        //通話延遲訊息
        _cs_ngui_cxn_delay_remind = new cs_ngui_connection_delay_remind();
        _cs_ngui_cxn_delay_remind.create("PanelConnectionDelay", true);

        // The response functions and request callbacks are registered before the gift, club and
        // xiangqimj controls add their own network callbacks.
        initResponseFunc();
        SetRequireCallback();


        _gift_system.initNetGiftCallbackFunctions();
        _cs_club_control.initNetClubCallbackFunctions();
        _cs_xiangqimj_control.InitNetCallbackFunctions();


        // The child name matches the callback object name passed to AppsFlyer.init in V_Start.
        GameObject obj3 = bindGameObject("_prefab/AppsFlyerTrackerCallbacks", "AppsFlyerTrackerCallbacks");
        _AFTCallbacks = obj3.GetComponent<AppsFlyerTrackerCallbacks>();

        GameObject obj4 = bindGameObject("_prefab/FenmeRelForFBPhoto/UJFBObject", "UJFBObject");
        _UJFBObject = obj4.GetComponent<UJFB_SDK.UJFB>();

        // Must exist before the first Update, which calls _escapeManager.Update.
        _escapeManager = new EscapeManager();
        initGameData(true);

        _collect_bonus_timer = new PELMEVOTimer();
        // Ticks every 1000 ms through onDecSec once it is running.
        _collect_bonus_timer.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec);
        _collect_bonus_timer.Interval = 1000;
        _collect_bonus_timer.Enabled = true;
        // Setting Enabled to true and then calling Stop leaves the timer configured but idle, so
        // no Elapsed event fires until it is started again.
        _collect_bonus_timer.Stop();

        _luckystar_timer = new PELMEVOTimer();
        _luckystar_timer.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec_luckystar);
        _luckystar_timer.Interval = 1000;
        _luckystar_timer.Enabled = true;
        // Same configure-then-stop setup as the collect bonus timer, with onDecSec_luckystar as
        // the handler.
        _luckystar_timer.Stop();

        //GM Test
        if (GameConfig.GM == true)
        {
            // Only GM builds get the GM menu panel and the in-game log reporter.
            cs_ngui_gm gm_menu = new cs_ngui_gm();
            gm_menu.create("panel_GM_menu", true);
            //Reporter
            CreateReporter();
        }
    }

    /// <summary>
    /// Exposes the flag set in the Firebase continuation; it stays false if dependencies were not
    /// available.
    /// </summary>
    public bool FirebaseInitialized { get { return firebaseInitialized; } }
    /// <summary>
    /// Holds UnavailableOther until the dependency check completes.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    private bool firebaseInitialized = false;
    private bool isRemoteConfigFetching = false;


    /// <summary>
    /// Set to the UTC time at which the component is constructed.
    /// </summary>
    DateTime last_visit_request_time = DateTime.UtcNow;
}
