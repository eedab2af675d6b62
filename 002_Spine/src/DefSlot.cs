/// <summary>
/// Groups the slot game's shared numbers: seat and bet limits, frame delays for auto-spin and win
/// shows, state codes, action and request codes exchanged with the server, event codes, table-top
/// labels and reward codes. Nothing here holds state. Because these are C# constants, code compiled
/// against them has the numbers built in, and each code must match whatever the other side uses.
/// Some sets repeat each other, such as TableTopType and the TABLE_TOP_ ints, so a change to one
/// must be made to the other as well.
/// </summary>
public class DefSlot
{
    // Side bar data kinds.
    public class UpdateType
    {
        /// <summary>
        /// Side_Type.DISCOUNT must itself be a constant, since a const can only be set from another
        /// constant; this gives that value a name under UpdateType.
        /// </summary>
        public const int DiscountPurchase = Side_Type.DISCOUNT;
    }

    /// <summary>
    /// The values match TABLE_TOP_DELETE, TABLE_TOP_LABLE_ACTIVITIES and TABLE_TOP_LABLE_NEW below,
    /// so casting between this enum and those ints keeps the meaning; the value 2 for coming soon
    /// has no enum member.
    /// </summary>
    public enum TableTopType
    {
        Delete = -1,
        Activities = 0,
        New = 1,
    }

	public const int SLOTS_MAX_SEAT_NUM						= 5;
	public const int SLOTS_SEATID_NO_SEAT					= -1;
	public const int SLOTS_LINE_NUM_TO_PLAY_SPECIAL_SOUND   = 5;//壓尾線有這麼多列才要播放
	public const int SLOTS_MAX_PAY_LINE_NUM					= 50;				//[Bug#3705] [Delphi]移除臨時紅色頭水2000倍的bet事件
    public const int SLOTS_PLAY_TIME_FOR_DEFAULT_BET        = 300;  // 玩遊戲兩次小於這麼多秒 : 掛機
	public const int SLOTS_BET_MIN_CHECK_MONEY_TOTALBET_RATIO = 200000;	// 判斷下注金額得最小值的倍率
	public const int SLOTS_SAFE_MONEY_TOTALBET_RATIO		= 20;				//[OutSrc]修改策劃驗收規則-勝負是以第X把開始值100倍為基礎來計算
	public const int SLOTS_BET_EVENT_PLAYBET				= 300000;			//[OutSrc]修改策劃驗收規則-勝負是以第X把開始值100倍為基礎來計算
	public const int SLOTS_BET_EVENT_LIMIT_LEVEL			= 70;				//[Bug#11210]自訂下注界面優化，結合新的勝負系統
	//下注事件專用的安全水位 = totalBet * 20 * gameDefend ( gameDefend < 1)
	public const int SLOTS_BET_EVENT_SAFE_MONEY_TOTALBET_RATIO	= 20;	//[Bug#3705]總得下注倍率安全水位(玩家目前金額 < 赢/押 * <- SAFE_RATING)

    public const int SLOTS_JACKPOT_UPDATE_TIME              = 250;  // JP更新的間距(ms)

	
	
	/// <summary>
	/// Special-event codes run from 0 to 9 with no gaps; MACHINE_JP_1 through _5 take 5 to 9, so
	/// machine jackpot number n maps to 4 + n.
	/// </summary>
	public const int SLOTS_SPECIAL_EVENT_NONE				= 0;
	public const int SLOTS_SPECIAL_EVENT_JACKPOT			= 1;
	public const int SLOTS_SPECIAL_EVENT_MEGA_WIN			= 2;
	public const int SLOTS_SPECIAL_EVENT_BIGWIN_SILVER		= 3;
	public const int SLOTS_SPECIAL_EVENT_BIGWIN_COPPER		= 4;		
	public const int SLOTS_SPECIAL_EVENT_MACHINE_JP_1       = 5;
	public const int SLOTS_SPECIAL_EVENT_MACHINE_JP_2       = 6;
	public const int SLOTS_SPECIAL_EVENT_MACHINE_JP_3       = 7;
	public const int SLOTS_SPECIAL_EVENT_MACHINE_JP_4       = 8;
	public const int SLOTS_SPECIAL_EVENT_MACHINE_JP_5       = 9;

	//[Bug#4846] [C#]如果Frame到時候Win events還沒送到...
	public const int FRAME_DO_AUTO_SPIN_AFTER_WIN			= 5;		//得分轉動畫結束後再多等這麼多frame才開始倒數自動轉(以免動畫還沒結束玩家就可以按停轉了)
	public const int FRAME_DO_AUTO_SPIN_AFTER_BONUS			= 15;		//以防後續下一把JP觸發小遊戲沒有帶進來
	/// <summary>
	/// These waits are counted in frames, so their length in time depends on frame rate: at 60 fps
	/// the 5, 15 and 20 frame waits are about 0.08, 0.25 and 0.33 seconds.
	/// </summary>
	public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN		= 20;		//得分轉動畫結束後再多等這麼多frame才開始倒數自動轉(以免動畫還沒結束玩家就可以按停轉了)
	public const float WAGER_BTN_TWEEN_TIME 				= 0.2f;	// 選擇乘倍按鍵演出時間
	public const int FRAME_DO_AUTO_WAGER_BTN_TWEEN			= 15;	// 自動設定乘倍旋轉按鍵間隔FRAME數
	public const int FRAME_DO_AUTO_WAGER_ENTER				= 85;	// 進入芒果乘倍等待FRAME數
	public const int FRAME_DO_AUTO_WAGERS_STAR				= 85;	// 設置星數遊戲等待FRAME數
	public const int FRAME_DO_AUTO_WAGERS_SELECT			= 60;	// 星數遊戲結束等待FRAME數
	public const int FRAME_DO_AUTO_WAGER_AFTER				= 60;	// 芒果乘倍遊戲結束等待FRAME數
	public const int FRAME_SUPER_EIGHT_BIG_WIN_CONG_DELAY	= 75;	// 超級8 BigWin延遲演出FRAME數
	public const int FRAME_BIG_WIN_CONG_DELAY				= 100;	// BigWin延遲演出FRAME數
	public const int FRAME_JACKPOT_CONG_DELAY				= 15;	// Jackpot延遲演出FRAME數
	public const int FRAME_RC_WIN_CONG_DELAY				= 50;	// RC最後結算Win延遲演出FRAME數
	public const int FRAME_GOLDENPIG_WIN_MACJINEJP_DELAY	= 100;	// 黃金豬贏得MachineJP延遲演出FRAME數

	#region State模式後的狀態...
	/// <summary>
	/// STATE_ codes run from 0 to 10 with no gaps, so MAX_STATE_NUM of 11 can size an array indexed
	/// by state; a new state needs the next number and MAX_STATE_NUM raised by one.
	/// </summary>
	public const  int STATE_NONE							= 0;	// 無法重轉狀態
	public const  int STATE_STOP							= 1;	// 能重轉的狀態
	public const  int STATE_BIG_WIN							= 2;
	public const  int STATE_JACKPOT							= 3;
	public const  int STATE_WIN								= 4;
	public const  int STATE_MEGA_WIN						= 5;
	public const  int STATE_GRAND_WIN						= 6;
	public const  int STATE_MAJOR_WIN						= 7;
	public const  int STATE_MINOR_WIN						= 8;
	public const  int STATE_MINI_WIN						= 9;
	public const  int STATE_MJP5_WIN						= 10;
	public const  int MAX_STATE_NUM							= 11;	// 最大狀態數量
	#endregion

	#region MachineJackPotIndex
    public const int MACHINEJP_0                            = 0;
    public const int MACHINEJP_1                            = 1;
    public const int MACHINEJP_2                            = 2;
    public const int MACHINEJP_3                            = 3;
	#endregion
	#region// 動作類型
	/// <summary>
	/// Action codes run from 0 to 17 with no gaps; each number stands for one kind of player
	/// action, so an existing number must not be reused for another.
	/// </summary>
	public const int SLOTS_ACT_TYPE_NONE					= 0;
	public const int SLOTS_ACT_TYPE_BUYIN_AND_SITDOWN		= 1;
	public const int SLOTS_ACT_TYPE_JOIN_GAME				= 2;	// 加入遊戲
	public const int SLOTS_ACT_TYPE_STAND_UP				= 3;
	public const int SLOTS_ACT_TYPE_FINISH_SPIN				= 4;
	public const int SLOTS_ACT_TYPE_FINISH_FREE_SPIN		= 5;
	public const int SLOTS_ACT_TYPE_ENTER_GAMBLE			= 6;
	public const int SLOTS_ACT_TYPE_GAMBLE					= 7;
	public const int SLOTS_ACT_TYPE_COLLECT_GAMBLE_BANK		= 8;
	public const int SLOTS_ACT_TYPE_REQUEST_NEXT_STATE		= 9;
	public const int SLOTS_ACT_TYPE_BUY_PLAYBET				= 10;
	public const int SLOTS_ACT_TYPE_STOP_SPIN				= 11;//[Bug#2094]ZEUS Slot : 免费游戏转完时玩家转动无法转动和免费游戏结算窗口顺序的问题
	public const int SLOTS_ACT_TYPE_FINISH_BONUS_GAME		= 12;//[Bug#3480]切換遊戲及通訊異常後恢復畫面功能
	public const int SLOTS_ACT_TYPE_FINISH_FREE_BONUS_GAME	= 13;//[Bug#3480]切換遊戲及通訊異常後恢復畫面功能
	public const int SLOTS_ACT_TYPE_ENTER_WAGER				= 14;	// 進入芒果乘倍遊戲
	public const int SLOTS_ACT_TYPE_WAGER					= 15;	// 進入芒果乘倍遊戲
	public const int SLOTS_ACT_TYPE_SELECT_WAGER			= 16;	// 芒果乘倍選擇圖案
	public const int SLOTS_ACT_TYPE_COLLECT_WAGER_BANK		= 17;
	public const int SLOTS_MAX_ACTION_NUM					= 14;	// 最大動作類型數	//[OutSrc]設定右下角選單
	#endregion
	#region// 請求類型
	/// <summary>
	/// Request codes are uint, unlike the int action codes above; they run from 0 to 7, and
	/// SLOTS_MAX_REQ_NUM of 8 is one past the last, so it can size a table indexed by request type.
	/// </summary>
	public const uint SLOTS_REQ_TYPE_NONE					= 0;
	public const uint SLOTS_REQ_TYPE_PLAYER_SIT_DOWN		= 1;
	public const uint SLOTS_REQ_TYPE_PLAYER_STAND_UP		= 2;
	public const uint SLOTS_REQ_TYPE_BONUS_END				= 3;
	public const uint SLOTS_REQ_TYPE_BUY_PLAYBET_RESPONSE	= 4;	// 讓client知道PlayBet被server接受或拒絕
	public const uint SLOTS_REQ_TYPE_UPDATE_BUY_PLAYBET		= 5;	//[OutSrc]設定右下角選單
	public const uint SLOTS_REQ_TYPE_STOP_SPIN				= 6;	//[Bug#2094]ZEUS Slot : 免费游戏转完时玩家转动无法转动和免费游戏结算窗口顺序的问题
	public const uint SLOTS_REQ_TYPE_BONUS_COLLECT			= 7;	// bonus作領錢
	public const uint SLOTS_MAX_REQ_NUM						= 8;
	#endregion
	#region 事件類型
	public const int SLOTS_EVENT_TYPE_NONE					= 0;	// 無錯誤
	public const int SLOTS_EVENT_TYPE_LV_LIMIT              = 3;    // 未達到Slot開啟等級
	#endregion
	#region 桌面標籤
	public const int TABLE_TOP_DELETE						= -1;
	public const int TABLE_TOP_LABLE_ACTIVITIES				= 0;
	public const int TABLE_TOP_LABLE_NEW					= 1;
	public const int TABLE_TOP_LABLE_COMINGSOON				= 2;
	#endregion
	#region 獎勵類型
	/// <summary>
	/// Reward codes are grouped by hundreds; for wild and scatter the last digit matches the name's
	/// suffix, so WILD_3 is 700 + 3 = 703 and SCATTER_5 is 800 + 5 = 805.
	/// </summary>
	public const int REWARD_PLATE_FULLLINES					= 600;
	public const int REWARD_PLATE_WILD						= 700;
	public const int REWARD_PLATE_WILD_3					= 703;
	public const int REWARD_PLATE_WILD_4					= 704;
	public const int REWARD_PLATE_WILD_5					= 705;
	public const int REWARD_PLATE_SCATTER					= 800;
	public const int REWARD_PLATE_SCATTER_3					= 803;
	public const int REWARD_PLATE_SCATTER_4					= 804;
	public const int REWARD_PLATE_SCATTER_5					= 805;
	public const int REWARD_PLATE_BONUS						= 900;
	/// <summary>
	/// The big-win variants sit at 1101 and 1102 under the 1100 base, and each larger win kind
	/// takes its own hundred, from 1200 up to 1600.
	/// </summary>
	public const int REWARD_BIGWIN							= 1100;
	public const int REWARD_BIGWIN_COPPER					= 1101;
	public const int REWARD_BIGWIN_SILVER					= 1102;
	public const int REWARD_MEGAWIN							= 1200;
	public const int REWARD_JACKPOT							= 1300;
	public const int REWARD_GRANDWIN						= 1400;
	public const int REWARD_MINORWIN						= 1500;
	public const int REWARD_MAJORWIN						= 1600;
	#endregion
	public const int SHOW_TYPE_ICON_VALUE_AB				= 13;
	public const int SHOW_TYPE_ICON_VALUE_CD				= 14;
}
