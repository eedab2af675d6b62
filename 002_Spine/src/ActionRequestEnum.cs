/*
 * Defines two sets of unsigned integer constants. DefActType gives each action type a hex code,
 * from ACT_TYPE_NONE at zero up to 0x005e. No two of these codes share a value, but they are
 * neither contiguous nor declared in numeric order. DefExFlag numbers the slots of a player's
 * extended flags from 0 to 14 with no gaps, and ends with PLAYER_EX_FLAG_MAX_NUM as their count.
 * The System import supplies the UInt32 name, and uint is the same type.
 */
using System;

class DefActType
{
	/// <summary>
	/// Zero is kept apart from every real action; the first real code is 0x0001.
	/// </summary>
	public const UInt32 ACT_TYPE_NONE =							0x0000;

	/// <summary>
	/// Codes run without a gap from 0x0001 to 0x002b; the first gap comes at 0x002c.
	/// </summary>
	public const UInt32 ACT_TYPE_MATCH_APPOINT_THEN_JOIN =		0x0001;
	public const UInt32 ACT_TYPE_OPENCLOSE_HITPARADE =			0x0002;
	public const UInt32 ACT_TYPE_REQUEST_HITPARADE =			0x0003;
	public const UInt32 ACT_TYPE_OPENCLOSE_SHOP =				0x0004;
	public const UInt32 ACT_TYPE_PLAY_EMOTION =					0x0005;
	public const UInt32 ACT_TYPE_BUY =							0x0006;
	public const UInt32 ACT_TYPE_SELL =							0x0007;
	public const UInt32 ACT_TYPE_JOIN_FOR_VIEW_GAME =			0x0008;
	public const UInt32 ACT_TYPE_TRY_LEAVE_GAME =				0x0009;
	public const UInt32 ACT_TYPE_TRY_GET_OTHER_PLAYER_INFO =	0x000a;
	public const UInt32 ACT_TYPE_TRY_GET_GAMETABLE_PREVIEW =    0x000b;
	public const UInt32 ACT_TYPE_TRY_GET_DAY_REWARD =			0x000c;
	public const UInt32 ACT_TYPE_TRY_GET_TIME_REWARD =			0x000d;
	public const UInt32 ACT_TYPE_TRY_SET_CROWN =				0x000e;
	public const UInt32 ACT_TYPE_TRY_JOIN_GAME_BY_AREA =		0x000f;
	public const UInt32 ACT_TYPE_FINISH_NEWBIE_GAME_TUITION =	0x0010; // 玩家已完成教學遊戲
	public const UInt32 ACT_TYPE_OPEN_GM_CONTROLLER =			0x0011;
	public const UInt32 ACT_TYPE_TRY_COLLECT_COINS_TO_WIN_BACK =0x0012;
	public const UInt32 ACT_TYPE_TRY_SHARE_FINISHED_ACHI =		0x0013;
	public const UInt32 ACT_TYPE_GET_HOME =						0x0014;
	public const UInt32 ACT_TYPE_GET_FURNITURE =				0x0015;
	public const UInt32 ACT_TYPE_NEWS_ACTION =					0x0016;
	public const UInt32 ACT_TYPE_LUCKY_PAY =					0x0017;
	public const UInt32 ACT_TYPE_TRY_JOIN_OTHER_ROOM =          0x0018;

	public const UInt32 ACT_TYPE_LOG_LOADING_TIME =             0x0019;
	public const UInt32 ACT_TYPE_GET_ACTIVITY_PRESENT_ITEM =    0x001a;
	public const UInt32 ACT_TYPE_RANKING_ACT_TYPE =             0x001b; //紀錄玩家打開杯賽按鈕類型
	public const UInt32 ACT_TYPE_SET_FAN_PAGE_FANS =            0x001c;
	public const UInt32 ACT_TYPE_PAYEVENT_BONUS =               0x001d;
	public const UInt32 ACT_TYPE_SET_SOUND_MUSIC_PLAY =         0x001e;
	public const UInt32 ACT_TYPE_PAYMENT =                      0x001f;
	public const UInt32 ACT_TYPE_ENTER_LOBBY_FINISH =           0x0020;

    public const UInt32 ACT_TYPE_MOBILE_PAYMENT =               0x0021;
    public const UInt32 ACT_TYPE_GET_SLOTS_EVENT =              0x0022;
    public const UInt32 ACT_TYPE_PROMOEVENT_BIGWIN_ACCU =       0x0023;
    public const UInt32 ACT_TYPE_PING_CLIENT_RESPONSE =			0x0024;
    public const UInt32 ACT_TYPE_PAYMENT_ON_MOBILE_DEVICE =		0x0025;
    public const UInt32 ACT_TYPE_COLLECT_SHARES =				0x0026;
    public const UInt32 ACT_TYPE_TRIGGER_ST_EVENT =				0x0027;
    public const UInt32 ACT_TYPE_VIP_LIMITED_TIME_SALE =		0x0028;
    public const UInt32 ACT_TYPE_TOURNAMENT_REQUEST =			0x0029;
    public const UInt32 ACT_TYPE_SET_PLAYER_EX_FLAG =			0x002a;///<設定玩家的功能開關
    public const UInt32 ACT_TYPE_SET_PROFILE_IMAGE =			0x002b;///<設定臉書照片
    /// <summary>
    /// 0x002c is skipped, and no constant in this class uses it.
    /// </summary>
    public const UInt32 ACT_TYPE_PAYMENT_COINBANK =				0x002d;
    public const UInt32 ACT_TYPE_AD_REWARD_REQUEST =			0x002e;// action type for client to ask server about ad reward info
    public const UInt32 ACT_TYPE_OPEN_ACTIVITY_COINBANK =		0x002f;
    /// <summary>
    /// The codes jump from 0x002f to 0x0032, leaving 0x0030 and 0x0031 unassigned; 0x0038 is
    /// likewise skipped further down.
    /// </summary>
    public const UInt32 ACT_TYPE_DAY_LOGIN =					0x0032; // 保證玩家打開每日登入頁面 送登入獎勵
    public const UInt32 ACT_TYPE_DAY_QUIZ =						0x0033;//答題
    public const UInt32 ACT_TYPE_SHOW_INVESTMENT =				0x0034;//投資券消息
    public const UInt32 ACT_TYPE_OPEN_INVESTMENT =				0x0035;//打開投資券視窗
    public const UInt32 ACT_TYPE_GET_INVESTMENTREWARD =			0x0036;//領取投資券錢幣
    public const UInt32 ACT_TYPE_PAYMENT_INVESTMENT =			0x0037;//付款投資券
    public const UInt32 ACT_TYPE_TYR_TO_START_WHR_GAMBLE =      0x0039;//酒吧女郎遊戲賭博
    public const UInt32 ACT_TYPE_TYR_TO_LEAVE_WHR_GAMBLE =      0x003a;//酒吧女郎離開賭局
    public const UInt32 ACT_TYPE_AUTO_BET_ENABLE_CHANGE =       0x003b;//設定自動下注旗標
    public const UInt32 ACT_TYPE_WHR_IS_ENABLE =                0x003c;//酒吧女郎遊戲是否可以遊玩
    public const UInt32 ACT_TYPE_TLUCKYSTAR_LEFTTIME =          0x003d;//每週五轉運星期時間
    public const UInt32 ACT_TYPE_DAILY_BOARD =                  0x003e;//天天抽抽樂
    /// <summary>
    /// 0x0041 is declared here, ahead of 0x003F and 0x0040 below, so reading in line order gives a
    /// wrong idea of which values are taken.
    /// </summary>
    public const UInt32 ACT_TYPE_ITEMCARD =                     0x0041;//抽抽樂

    /// <summary>
    /// These two fill the 0x003F and 0x0040 slots left between 0x003e and 0x0041 above.
    /// </summary>
    public const UInt32 ACT_TYPE_ASK_MONEY_REBOUND_INFO =		0x003F;
    public const UInt32 ACT_TYPE_GET_MONEY_REBOUND_REWARD =		0x0040;

    public const UInt32 ACT_TYPE_LUCKY_BOX_STATUS =             0x0042;
    public const UInt32 ACT_TYPE_LUCKY_BOX_INFO =               0x0043;
    public const UInt32 ACT_TYPE_LUCKY_BOX_DRAW =               0x0044;

    public const UInt32 ACT_TYPE_GET_MONOPOLY_SETTING =         0x0045;
    public const UInt32 ACT_TYPE_CANCEL_MONOPOLY_UNFINISHED =   0x0046;

    /// <summary>
    /// 0x0048 comes before 0x0047, which is declared two lines further down.
    /// </summary>
    public const UInt32 ACT_TYPE_AD_CLICK_TIME =                0x0048;

   public const UInt32 ACT_TYPE_GET_BOSS_SETTING =              0x0047;
  
   public const UInt32 ACT_TYPE_BOSS_GET_OVERALL_RANK =         0x0049;
    /// <summary>
    /// 0x004d sits between 0x0049 and 0x004a; 0x004e is never assigned, and the next value used is
    /// 0x004F.
    /// </summary>
    public const UInt32 ACT_TYPE_BOSS_GET_RANK =                 0x004d;
   public const UInt32 ACT_TYPE_PAYMENT_MONTHLTCARD =           0x004a;
   public const UInt32 ACT_TYPE_PLAYER_MONTHLTCARD =            0x004b;
   public const UInt32 ACT_TYPE_CHECK_CAN_BUY_MONTHCARD =       0x004c;
   public const UInt32 ACT_TYPE_GET_IS_BIND_PHONE_GIFT =        0x004F;

   public const UInt32 ACT_TYPE_UNIONSBATTLE_INGAME_INFO =      0x0050;
   public const UInt32 ACT_TYPE_UNIONSBATTLE_RANK_INFO =        0x0051;
   public const UInt32 ACT_TYPE_LOGIN_BONUS_INFO =              0x0052;
   public const UInt32 ACT_TYPE_LOGIN_BONUS_REWARD =            0x0053;
   public const UInt32 ACT_TYPE_LOGIN_BONUS_PAY_ITEM =          0x0054;
   public const UInt32 ACT_TYPE_GET_IS_BIND_WECHAT_GIFT =       0x0055;
    /// <summary>
    /// C# reads the upper-case 0X prefix exactly like 0x.
    /// </summary>
    public const UInt32 ACT_TYPE_GET_IS_BIND_QQ_GIFT =           0X0056;
    public const UInt32 ACT_TYPE_GET_IS_BIND_APPLE_GIFT =           0x0057;   
    public const UInt32 ACT_TYPE_I_AM_OTHER_PURCHASE_APK =           0x0058;
    /// <summary>
    /// 0x0059 and 0x005b are unassigned.
    /// </summary>
    public const UInt32 ACT_TYPE_AVATER_FRAME_DATA =            0x005a;
    public const UInt32 ACT_TYPE_GET_IS_BIND_FB_GIFT =           0X005c;

    /// <summary>
    /// 0x005e is the highest action code in the class.
    /// </summary>
    public const UInt32 ACT_TYPE_GET_FISH2_SETTING =            0x005e;

    /// <summary>
    /// Declared with uint, the C# alias of UInt32, so it has the same type as its neighbours; its
    /// value 0x005d is below the 0x005e declared above it.
    /// </summary>
    public const uint ACT_TYPE_MARBLES =            0x005d;
};

class DefExFlag
{
	/// <summary>
	/// Flag slots run from 0 through 14 with no gaps, so each value can index a 15-entry table.
	/// </summary>
	public const uint PLAYER_EX_FLAG_OPEN_RANK_IN_GAME = 0;	///< 玩家在遊戲中顯示PD 杯的排名
	public const uint PLAYER_EX_FLAG_OPEN_RANK_IN_LOBBY = 1;///< 玩家在lobby中顯示PD 杯的排名
	public const uint PLAYER_EX_FLAG_OPEN_SLOTS_VIP_ROOM = 2;///< 玩家啟用新的視訊機遊戲
	//推播訊息族群
	public const uint PLAYER_EX_FLAG_RECEIVE_CHANNEL_MSG = 3;///< 玩家是否要收到遊戲推播訊息，關閉則不收
    public const uint PLAYER_EX_FLAG_SKIP_BIG_WIN = 4;//略過獲得大獎的動畫 (選項)
    public const uint PLAYER_EX_FLAG_SKIP_FREE_SPIN = 5;//略過獲得多場次的動畫 (選項)
    public const uint PLAYER_EX_FLAG_SKIP_BONUS_GAME = 6;//略過小遊戲的動畫 (選項)
    public const uint PLAYER_EX_FLAG_SKIP_MENU_IN_GAME = 7;//提示慢投動畫 (選項) 
    public const uint PLAYER_EX_FLAG_SKIP_MENU_IN_GAME_5PK = 8;//提示慢投動畫 (選項) 
    public const uint PLAYER_EX_FLAG_SKIP_SCRATCH_WIN = 9; //跳過刮刮樂勝利連段動畫

	public const uint PLAYER_EX_FLAG_WAGER_AUTO_ON = 10;			//自動下注
	public const uint PLAYER_EX_FLAG_WAGER_AUTO_COUNT = 11;			//下注局數

	public const uint PLAYER_EX_FLAG_OPEN_WAGER_MENU = 12;			//自動選單開啟關閉

    public const uint PLAYER_EX_FLAG_SKIP_MJBINGO_WIN = 13;         //跳過麻將賓果勝利連段動畫

    public const uint PLAYER_EX_FLAG_SKIP_XIANGQIMJ_WIN = 14;       //跳過象棋麻將勝利連段動畫

    /// <summary>
    /// This equals the number of flags, one past the highest index of 14; adding a flag 15 means
    /// raising this to 16 so that a loop from 0 to MAX_NUM - 1 still reaches it.
    /// </summary>
    public const uint PLAYER_EX_FLAG_MAX_NUM = 15;
};
