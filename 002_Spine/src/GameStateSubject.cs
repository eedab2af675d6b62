/*
 * Holds the game-state notification codes for the slot, roulette, lottery, bingo, wager and other
 * game screens, and one lazily built shared GameStateSubject. Most NotifyKind_ constants are
 * 1000-based and grouped by game, but source order is not value order. The constants and nested
 * types at the top use 4300 to 4321, and NET_RETURN is a bit flag rather than a code. Soloist
 * builds the single instance on the first read of Instance, and getSubjectKind reports GAME_STATE.
 */
using UnityEngine;

public class GameStateSubject : Subject
{
    // Codes used by the slot menus and managers (CHANGE_GAMESTATE + a GameState; new codes from 4300).
    public const int CHANGE_GAMESTATE = NotifyKind_SpinFinish;   // + GameState.GAME_START (= NotifyKind_Idle) .. REFRESH_AUTO
    /// <summary>
    /// Both this constant and CHANGE_GAMESTATE equal 999, the same value as NotifyKind_SpinFinish,
    /// so the code value alone does not tell the three apart.
    /// </summary>
    public const int CHANGE_GAMEWINPOINT = GameStateSubject.NotifyKind_SpinFinish;   // seat, win
    /// <summary>
    /// The values 4300 to 4312 are plain int constants; 4313 to 4321 continue the same series
    /// inside NotifyType, TYPE and enNotifyKind.
    /// </summary>
    public const int HAS_RESPIN = 4300;   // seat, has respin
    public const int SHOW_MACHINE_JP = 4301;   // double[] machine jackpots
    /// <summary>
    /// 65536 is 1 &lt;&lt; 16, above every other code in this class, so OR-ing it in leaves the low
    /// 16 bits intact: 65536 | 1001 gives 66537, (code &amp; NET_RETURN) != 0 tests the flag, and
    /// code &amp; 0xFFFF gets 1001 back. A code of 65536 or more would overlap the flag.
    /// </summary>
    public const int NET_RETURN = 65536;   // flag added to a request code (NET_RETURN | Protocol.BET)
    public const int SYNC_JACKPOT_VALUE = 4302;
    public const int SYNC_JACKPOT_INFO = 4303;
    public const int FINISH_STATISTIC_PRIZE = 4304;
    public const int OTHER_RESULT_ADD_STATISTIC_CENTER = 4305;
    public const int DOUBLE_PLAY_SLOT_SPIN = 4306;
    public const int DOUBLE_PLAY_SLOT_UPDATA_BET1 = 4307;
    public const int DOUBLE_PLAY_SLOT_64_GRAND = 4308;
    public const int DOUBLE_PLAY_SLOT_64_MAJOR = 4309;
    public const int DOUBLE_PLAY_SLOT_64_MINOR = 4310;
    public const int DOUBLE_PLAY_SLOT_OVERALL = 4311;
    public const int DOUBLE_PLAY_SLOT_HIDE_OVERALL = 4312;
    public class NotifyType
    {
        public const int setShuffleButton = 4313;
        public const int setAutoSpinSwitch = 4314;
    }
    /// <summary>
    /// NotifyType members are int constants and can be compared directly; TYPE and enNotifyKind
    /// members are enums and need an (int) cast.
    /// </summary>
    public enum TYPE
    {
        FREE_SPIN_SHOW_HINT = 4315,
        PLAY_SPIN_REEL_STOP_SOUND = 4316,
        BIG_WIN_COIN_CTRL_DECIDE_BY_OTHER_PLAYER = 4317,
        BIG_WIN_COIN_CTRL_SHOW_COIN = 4318,
        JACK_POT_COIN_CTRL_SHOW_COIN = 4319,
    }
    public enum enNotifyKind
    {
        SLOT_SHOW_IMPORTANT_NEWS = 4320,
        SLOT_SHOW_NORMAL_NEWS = 4321,
    }

	/// <summary>
	/// SpinFinish is 999, one below NotifyKind_Idle; the run from 999 to 1017 has no gaps, then
	/// 1018 and 1019 are free before the Mario codes at 1020, and 1024 to 1029 are free before
	/// 1030.
	/// </summary>
	public const int NotifyKind_SpinFinish     = 999;
    public const int NotifyKind_Idle           = 1000;
    public const int NotifyKind_Spin           = 1001;
    public const int NotifyKind_Gamble         = 1002;
    public const int NotifyKind_FreeSpin       = 1003;
    public const int NotifyKind_FreeSpinEnd    = 1004;
    public const int NotifyKind_BonusGame      = 1005;
    public const int NotifyKind_Full           = 1006;
    public const int NotifyKind_BigWin         = 1007;
    public const int NotifyKind_Jackpot        = 1008;
    public const int NotifyKind_MegaWin        = 1009;
    public const int NotifyKind_EnterGamble    = 1010;
    public const int NotifyKind_PlayGamble     = 1011;
    public const int NotifyKind_CollectGamble  = 1012;
    public const int NotifyKind_VipAnimation   = 1013;
    public const int NotifyKind_VipSubAnimation   = 1014;
    public const int NotifyKind_VipSubAnimationFinish   = 1015;
    public const int NotifyKind_SpriteLayerUpdateBetNumber = 1016;
    public const int NotifyKind_FreeSpinMsgClosed = 1017;

	public const int NotifyKind_MarioScater	= 1020;
	public const int NotifyKind_MarioTrain	= 1021;
	public const int NotifyKind_Mario2SlotSettin = 1022;
	public const int NotifyKind_Mario2SlotDouble = 1023;
	
	/// <summary>
	/// The values 1030 to 1048 have no gaps; 1049 is skipped, and 1050 stands alone before the
	/// lottery codes start at 1060.
	/// </summary>
	public const int NotifyKind_SpinStop	= 1030;
	public const int NotifyKind_ColumnStop	= 1031;
	public const int NotifyKind_RabbitSpin	= 1032;

	public const int NotifyKind_Overall		= 1033;	// MsgLayer1023 , FullOverall 表 完成時呼叫
	public const int NotifyKind_FeverAnim	= 1034;	// Fever要強制開始了
	public const int NotifyKind_FeverEnd	= 1035;	// Fever結束可以下一輪了
	public const int NotifyKind_PlayBgLight	= 1036;	// Slot播放背景亮點
	public const int NotifyKind_Slot_Overall	= 1037;	// Slot Overall ok
	public const int NotifyKind_Slot_Overall_Fortune = 1038; // Slot Overall
	public const int NotifyKind_Slot_Overall_FullAnimEnd = 1039; // Slot.Overall Full點數動畫結束
	public const int NotifyKind_RouletteBet		= 1040;	// 輪盤下注
	public const int NotifyKind_RouletteUpdaetClock		= 1041;	// 輪盤UpdaetClock
	public const int NotifyKind_RouletteSpin		= 1042;	// 輪盤spin
	public const int NotifyKind_RouletteClearBet		= 1043;	// 輪盤ClearBet
	public const int NotifyKind_RouletteFinishBet		= 1044;	// 輪盤FinishBet
	public const int NotifyKind_RouletteRebetData		= 1045;	// 輪盤Rebet
	public const int NotifyKind_RouletteNewRound		= 1046;	//輪盤NewRound
	public const int NotifyKind_RouletteSpinFinish		= 1047;	//輪盤SpinFinish
	public const int NotifyKind_OverallHide			    = 1048; //結算視窗 隱藏相關UI
	public const int NotifyKind_CHANGEANYPAIRCOLL		= 1050; //UIRouletteResultHistoryBoard.cs 換牌型時通知UIDragonBoatResult.cs
	
	/// <summary>
	/// The lottery codes take 1060 to 1066; 1067 and 1068 are free, and the Match3 pair uses 1069
	/// and 1070.
	/// </summary>
	public const int NotifyKind_LotteryResult = 1060;	// 台灣彩開獎結果
	public const int NotifyKind_LotteryPastResult = 1061;	// 以往開獎結果
	public const int NotifyKind_LotteryBettingHistory = 1062;	// 投注歷史記錄
	
	public const int NotifyKind_LotteryInfo = 1063;	// 取得玩家資料

	public const int NotifyKind_LotteryWinningNumbers = 1064;	//中獎號碼明細
	public const int NotifyKind_LotteryWinningInfo = 1065;	//得獎資訊
	public const int NotifyKind_LotteryFrequencyChart = 1066;//頻率圖表中獎明細
	public const int NotifyKind_Match3SetComboUI_Add = 1069;  // 增加timer
	public const int NotifyKind_Match3SetComboUI = 1070;      // 設置combo次數
	
	/// <summary>
	/// The Bingo codes run from 1071 to 1085, but 1085 is declared below NotifyKind_MachineJP.
	/// </summary>
	public const int NotifyKind_BingoInfo = 1071;             // Bingo 玩家資料
	public const int NotifyKind_BingoBuy = 1072;              // Bingo 通知下注結果
	public const int NotifyKind_BingoCancelCard = 1073;       // Bingo 通知取消卡片
	public const int NotifyKind_BingoGetCard = 1074;          // Bingo 取得卡片資料
	public const int NotifyKind_BingoGetBingoNumber = 1075;   // Bingo 取得正開號碼
	public const int NotifyKind_BingoGetHitBingoResponce = 1076; // Bingo 通知是否中獎
	public const int NotifyKind_BingoGetBingoPlayerRank = 1077;  // Bingo 通知排名詳細資訊
	public const int NotifyKind_BingoGetBingoResult = 1078;   // Bingo 通知 GameFinishState 的資料
	public const int NotifyKind_BingoGetItemList = 1079;      // Bingo 通知 ItemList 的資料
	public const int NotifyKind_BingoGetItemPackage = 1080;   // Bingo 通知 ItemPackage 的資料
	public const int NotifyKind_BingoGetNextItem = 1081;      // Bingo 通知 NextItem 的資料
	public const int NotifyKind_BingoUseItem = 1082;          // Bingo 通知 UseItem 的資料
	public const int NotifyKind_BingoJpSlotSpin = 1083;       // Bingo 通知轉動中獎號碼
	public const int NotifyKind_BingoGetNewPrize = 1084;      // Bingo 通知取得新獎項

	/// <summary>
	/// 1114 is out of place in source order: its numeric neighbours are NotifyKind_FreeSpinAddTimes
	/// (1113) and NotifyKind_MajorWin (1115). Check a number by its value, not by its position,
	/// before using it for a new code.
	/// </summary>
	public const int NotifyKind_MachineJP      = 1114;        // JP彩金派彩通知
	public const int NotifyKind_BingoLobbyUpdateData = 1085;  // Bingo 通知大廳 Update Data
	
	/// <summary>
	/// The values 1086 to 1113 have no gaps across the Match4, free spin, Medusa, item card and
	/// wager groups.
	/// </summary>
	public const int NotifyKind_Match4SetComboUI_Add = 1086;      // 增加timer
	public const int NotifyKind_Match4SetComboUI = 1087;          // 設置cascade次數
	public const int NotifyKind_Match4ShowComboUI = 1088;         // 展示combo
	public const int NotifyKind_Match4FreeSpinEnd = 1089;        //FreeSpin 結束
	
	public const int NotifyKind_FreeSpinGame = 1090;			// FreeSpinGame
	public const int NotifyKind_FreeSpinGameEnd = 1091;		//FreeSpinGame 結束
	public const int NotifyKind_Match4Winning = 1092;				//中獎
	
	public const int NotifyKind_MedusaSpinEnd = 1093;
	
	public const int NotifyKind_StopSpinByItemCard = 1094;			//通知轉輪使用道具卡立即停止

	/// <summary>
	/// The wager and S8 codes take 1095 to 1110; NotifyKind_Respin (1109) is a different value from
	/// HAS_RESPIN (4300), so the two cannot be swapped for each other.
	/// </summary>
	public const int NotifyKind_IDELWager = 1095;             // 進入下注選項時通知UIWager
	public const int NotifyKind_EnterWager = 1096;             // 進入下注選項時通知UIWager
	public const int NotifyKind_StarWager = 1097;              // 星星下注
	public const int NotifyKind_Auto_SelectWager = 1098;      // 自動選取次數後通知UIWager
	public const int NotifyKind_PlayWager = 1099;              // 通知玩家結果滾輪開始
	public const int NotifyKind_CollectWager = 1100;          // 下注遊戲結束，不管有無中獎
	public const int NotifyKind_KanBan = 1101;                // 通知看板副屏的UI
	public const int NotifyKind_KanBanOther = 1102;           // 通知看板顯示別人結果
	public const int NotifyKind_Wager_Other_Round = 1103;     // 通知其他玩家StarWager
	public const int NotifyKind_Other_CollectWager = 1104;    // 別人的wager收分
	public const int NotifyKind_AUTO_ENTER_WAGER = 1105;      // 自動進入WAGER
	public const int NotifyKind_AUTO_WAGER = 1106;            // 與AUTO_WAGER相同的通知
	public const int NotifyKind_S8_WAGER_BTN_SHOW = 1107;      // S8下注時按鈕狀態改變
	public const int NotifyKind_S8_INWAGER_BTN_SHOW = 1108;    // S8下注時INWAGER按鈕狀態改變
	public const int NotifyKind_Respin                = 1109;   // S8 CountDown
	public const int NotifyKind_MACHINE_JACKPOT_UPDATE = 1110;
	
	public const int NotifyKind_GrandWin				= 1111;	// 大滿貫中獎(圖上的Grand)
	public const int NotifyKind_MinorWin				= 1112;	// 小獎中獎(圖上的Minor)
	
	public const int NotifyKind_FreeSpinAddTimes		= 1113;	// 更新FS增加一次的LABEL值
	/// <summary>
	/// The values 1115 to 1125 follow straight on from the out-of-order 1114; the four
	/// Show...WinBgAni codes 1122 to 1125 match by name the Grand, Major, Minor and Mini win codes
	/// 1111, 1115, 1112 and 1116.
	/// </summary>
	public const int NotifyKind_MajorWin				= 1115;	// Major中獎
	public const int NotifyKind_MiniWin					= 1116;	// Mini獎中獎
	public const int NotifyKind_MJBingo_ShowMoney		= 1117;	// (MJ) Bingo 顯示中獎金額
	public const int NotifyKind_MJBingo_ShowReward		= 1118;	// (MJ) Bingo 顯示中獎面額
	public const int NotifyKind_MJBingo_Idle			= 1119;	// (MJ) Bingo Idle
	public const int NotifyKind_MJBingo_Spin			= 1120;	// (MJ) Bingo Spin
	public const int NotifyKind_MJBingo_Shuffle			= 1121;	// (MJ) Bingo Shuffle
	
	public const int NotifyKind_ShowGrandWinBgAni		= 1122;	// 顯示大滿貫中獎背景動畫
	public const int NotifyKind_ShowMajorWinBgAni		= 1123;	// 顯示大獎中獎背景動畫
	public const int NotifyKind_ShowMinorWinBgAni		= 1124;	// 顯示中獎背景動畫
	public const int NotifyKind_ShowMiniWinBgAni		= 1125;	// 顯示小獎中獎背景動畫
	
	
	//==============================================================================
	// WHEEL
	public const int NotifyKind_GetWheelUI				= 1126;
	/// <summary>
	/// The wheel codes take 1126 to 1128; 1129 is free, and the XiangqiMahjong block starts at
	/// 1130.
	/// </summary>
	public const int NotifyKind_WaitWheelSpinFast		= 1127;
	public const int NotifyKind_GetBonusUI				= 1128;
	
	// XiangqiMahjong
	public const int NotifyKind_Mjp5			        = 1130;  // XQMJ, 來自五福
	public const int NotifyKind_XiangqiMJ_TurnOnFlipButton			= 1131;  // XQMJ 開放翻牌按鈕
	public const int NotifyKind_XiangqiMJ_TurnOnDrawButton			= 1132;  // XQMJ 開放抽牌按鈕
	public const int NotifyKind_XiangqiMJ_WatchPlateInitSet			= 1133;  // XQMJ 監看初始化
	public const int NotifyKind_XiangqiMJ_WatchPlateStart			= 1134;  // XQMJ 監看開始
	public const int NotifyKind_XiangqiMJ_WatchPlateEnd				= 1135;  // XQMJ 監看結束
	public const int NotifyKind_XiangqiMJ_ToListen					= 1136;  // XQMJ 結牌聽牌
	public const int NotifyKind_XiangqiMJ_PaytableWordFX			= 1137;  // XQMJ 賠率表增加演出效果
	public const int NotifyKind_XiangqiMJ_ResetPaytable				= 1138;  // XQMJ 重設賠率表上的資訊
	public const int NotifyKind_XiangqiMJ_InitData					= 1139;  // XQMJ 初始化
	public const int NotifyKind_XiangqiMJ_ShowRewardMoney			= 1140;  // XQMJ 顯示獎金
	public const int NotifyKind_XiangqiMJ_AutoNextSpin				= 1141;  // XQMJ 自動開始
	public const int NotifyKind_XiangqiMJ_UpdateFreeTicket			= 1142;  // XQMJ 更新下拉菜單
	public const int NotifyKind_XiangqiMJ_CloseListenUI				= 1143;  // XQMJ 關閉聽牌圖看牌介面
	public const int NotifyKind_XiangqiMJ_EnableAutoSpinBtn			= 1144;  // XQMJ 改變下拉菜單狀態	
	
	/// <summary>
	/// The FishHunter, Mario3 and CandyPlanet codes continue without gaps from 1145 to 1157, the
	/// highest 1000-based value here; a new code goes at 1158 or into one of the free values listed
	/// above.
	/// </summary>
	public const int NotifyKind_FishHunter_ChangeBet				= 1145;	 // FishHunter 改變激凍魚子彈
	public const int NotifyKind_FishHunter_ShowMoney				= 1146;  // FishHunter 顯示實際金額
	
	public const int NotifyKind_Mario3_DoGameble		= 1147;                         // 進入Gamble介面
	public const int NotifyKind_Mario3_UpdateWinMoney   = 1148;                         // 更新中獎金額
	public const int NotifyKind_Mario3_UpdateScatter    = 1149;                         // 更新Scatter數量
	public const int NotifyKind_Mario3_OtherSpin        = 1150;                         // 播放別人的停輪動畫
	public const int NotifyKind_Mario3_AddGoldMoney     = 1151;                         // Fever模式下增加金幣
	public const int NotifyKind_Mario3_GambleEffect     = 1152;                         // 播放Gamble的特效

	public const int NotifyKind_CandyPlanet_ShowWinMul = 1153;                         // 顯示倍率
	public const int NotifyKind_CandyPlanet_FreeSpin = 1154;                         // 顯示FreeSpin次數
	public const int NotifyKind_CandyPlanet_FreeSpinEnd = 1155;                         // FreeSpinEnd
	public const int NotifyKind_CandyPlanet_ClearWinMul = 1156;						// FreeSpin clear winmul
	public const int NotifyKind_CandyPlanet_BeginFreeSpin = 1157;						// 用ani play 改favor msg visible
    /// <summary>
    /// The constructor is public, so new GameStateSubject() makes a separate object; the shared
    /// object is only the one reached through Instance.
    /// </summary>
    public GameStateSubject() : base( "GameStateSubject" )
    {
    }

    public static GameStateSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    /// <summary>
    /// The empty static constructor stops C# from marking Soloist beforefieldinit, so the instance
    /// is created when Soloist is first reached through Instance. The runtime runs that initializer
    /// once, even when several threads read Instance for the first time at the same moment.
    /// </summary>
    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly GameStateSubject instance = new GameStateSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.GAME_STATE;
    }
}
