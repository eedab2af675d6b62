/// <summary>
/// Names the command codes for outgoing messages as compile-time int constants, grouped by feature:
/// login and session, rooms and tables, friends, purchases, lottery, bingo and scratch-card games,
/// chat channels, clubs, daily boards and discounts. Because they are const, each use site has the
/// number built in at compile time, so a changed value reaches only code that is rebuilt against
/// this class. The order of declaration means nothing; only the assigned number does.
/// </summary>
public class ProtocolSend
{
	/// <summary>
	/// Zero is the no-command value, like GAMEPRT_SLOTS_NONE and GAMECMD_SLOTS_NONE in the slots
	/// tables.
	/// </summary>
	public const int CMD_NOTHING = 0 ;
	public const int CMD_STRCMD = 1;
    public const int CMD_VALIDLOGIN_GAMESVR = 2;
    public const int CMD_LOGIN = 4;								// 登入
	public const int CMD_RELOGIN = 5;							// 跟記憶體要掛的空間
    public const int CMD_ACTION = 6;							// 發動動作
	public const int CMD_SAY = 7;								// 說話
	public const int CMD_SENDLOOP = 8;                          // sendloop
    public const int CMD_LOGOUT = 9;
	public const int CMD_REG_GAME = 10;							// 加入遊戲房間
	public const int CMD_UNREG_GAME = 11;						// 離開遊戲房間
    public const int CMD_REQUEST_GAMETABLELIST = 12;
	public const int CMD_JOIN_GAME = 13;								// 加入賽局
	public const int CMD_REQUEST_PLAYERLIST = 14;				//需要玩家列表
	public const int CMD_PLAY_HOTKEY  = 15;						//熱鍵時啟動play hot key sound
	public const int CMD_SAVE_SYSTEMSETTING = 16;				//將設定傳給server
	public const int CMD_BROADCAST = 17;							// 廣播
	public const int CMD_GAME_CTRL_HEAD = 18;						// 遊戲玩法及hot key command
	public const int CMD_FRIEND_SHARE_WEBUID = 19;			//分享小朋友(流失顧客召回....)
	public const int CMD_SOCIAL_READY = 20;					// [arg1] 0:取消ready 1:ready
	public const int CMD_FRIEND_GAME_JOIN = 21 ;				// 加入好友一起玩
	public const int CMD_FRIEND_GAME_INVITE = 22 ;			// 邀請好友一起玩
	public const int CMD_STRING_ACTION = 23 ;					// 一般string
	public const int CMD_BUY_IN = 24;							// [玩家購買] Ingame charge
	public const int CMD_PD_SAVE_BUY = 25;						// [首購金] 首購金
	public const int CMD_GIFT_HEAD = 26;							//[禮物系統] 只要前面送一個command,
																		    //protocol最前面就是按照order來轉發送
																			//參考 CMD_GIFT_XXXX
	public const int CMD_DBG_SOCIAL = 27;						// DBG SOCIAL
	public const int CMD_JACKPOT_INFO = 28;						// marqueen/ jackpot info
	public const int CMD_GET_BIND_TOKEN = 29;                   // 取得bind token
	public const int CMD_NOT_DO_ANY_THING = 30;					// 給server扛記憶體 不作事SHARE_ACCID
	public const int CMD_VALIDLOGIN_GAMESVR_BY_TOKEN = 31;      // 用token來back to lobby去連gameserver
	public const int CMD_FREE_FITTING_ROOM = 32;					// Free 試衣間
	public const int CMD_CHANGE_LOC_LANGUAGE = 33;				// 修改本機語系
	public const int CMD_SAVE_FURNITURE = 34 ;					// 存取家具資訊
	public const int CMD_CHANGE_FURNITURE = 35;					// 更換家俱
	public const int CMD_HOME_LAYOUT = 36;                      // 家俱間小遊戲
	public const int CMD_RANK_TYPE = 37;                        // rank
	public const int CMD_FRIEND_SYNC_ADD = 38;                          // 同步新增好友
    public const int CMD_FRIEND_SHARE_ACCID = 39;                          // use facebook id to share 
	public const int CMD_FRIEND_SYNC_DEL = 40;                          // 同步刪除好友
	public const int CMD_MDP_CREATE = 41;			//MDP現金抽獎轉輪遊戲創建記錄
	public const int CMD_MDP_FINISH = 42;
	public const int CMD_CHECK_PUSH_KEY = 44;
	/// <summary>
	/// CMD_FRIENDS_ADD through CMD_SEARCH_PLAYER (45 to 48) are declared uint, not int. C# has no
	/// implicit conversion from a uint constant to int, so they need a cast wherever an int is
	/// required, for example as a case label in a switch over an int.
	/// </summary>
	public const uint CMD_FRIENDS_ADD = 45;          
	public const uint CMD_FRIENDS_DEL = 46;
	public const uint CMD_GET_GID = 47;
	public const uint CMD_SEARCH_PLAYER = 48;
	public const int CMD_GET_URL_BONUS = 49;
	/// <summary>
	/// Lottery commands are spread over 50, 51, 52, 54 and 57, mixed in with the coin-bank and
	/// cash-log codes, so a feature's codes cannot be found by numeric range alone.
	/// </summary>
	public const int CMD_REQUEST_LOTTERY_BETTING = 50;	    //! 45連彩
	public const int CMD_GET_LOTTERY_PAST_RESULTS = 51;
	public const int CMD_GET_LOTTERY_BETTING_HISTORY = 52;
	public const int CMD_COINBANK_BREAK_FOR_FREE = 53;      //! 免費小猪
	public const int CMD_GET_LOTTERY_FREQUENCY_CHART = 54;	//! 號碼頻率表
	public const int CMD_COINBANK_BREAK_FOR_OTHER_PAY = 55; //! 其它付費小猪
	public const int CMD_WALKCASH_LOG = 56;                 //! walkerland cashlog
	public const int CMD_COINBANK_BREAK_FOR_WEB = 55;		//!小豬
	public const int CMD_REQUEST_AUTO_LOTTERY_BETTING = 57; //!號碼機45連彩
	/// <summary>
	/// Bingo commands take the unbroken block 58 to 66.
	/// </summary>
	public const int CMD_GET_BINGO_INFO = 58;               //! BINGO遊戲細節
	public const int CMD_BINGO_BUY_CARD = 59;               //! BINGO購買卡片
	public const int CMD_BINGO_CANCEL_CARD = 60;            //! BINGO取消卡片
	public const int CMD_BINGO_HIT_NUMBER = 61;             //! BINGO猜號碼
	public const int CMD_BINGO_HIT_BINGO = 62;              //! BINGO宣告BINGO
	public const int CMD_GET_BINGO_ITEM_INFO = 63;          //! BINGO道具資訊
	public const int CMD_BUY_BINGO_ITEM = 64;               //! BINGO購買道具
	public const int CMD_USE_BINGO_ITEM = 65;               //! BINGO使用道具扣款
	public const int CMD_BINGO_INGAME_EXIT = 66;            //! BINGO通知來顒豕腮遊戲

	/// <summary>
	/// Scratch-card commands use 68 to 73, in this order: info, join, leave, remaining-count
	/// update, result and claim.
	/// </summary>
	public const int CMD_SCRATCH_ALL_INFO = 68;             //! 刮刮樂總資訊(幾天獎項...)
	public const int CMD_SCRATCH_JOIN = 69;                 //! 刮刮樂進入房間
	public const int CMD_SCRATCH_LEAVE = 70;                //! 刮刮樂離開房間
	public const int CMD_SCRATCH_UPDATE_REMAIN = 71;        //! 刮刮樂刮卡更新剩餘次數
	public const int CMD_SCRATCH_RESULT = 72;               //! 刮刮樂取得最新結果
	public const int CMD_SCRATCH_CLAIM = 73;                //! 刮刮樂領取獎金
	public const int CMD_PLAYER_WHR_ADD_BET = 74;			//! MJ押玩家勝負下注
	public const int CMD_MJBINGO_CTRL = 75;
    public const int CMD_XIANGQIMJ_CTRL = 76;
    public const int CMD_FAVORITE_GAME_ACT_ARG = 80;			// 通知遊戲我的最愛通知
	public const int CMD_ALL_BUFFER_DATA = 81;             //! 取得所有buffer資訊


	#region 聊天系統
	/// <summary>
	/// Chat-channel commands take 100 to 103, just below the club block that starts at 104.
	/// </summary>
	public const int CMD_CHANNEL_SAY = 100;
    public const int CMD_CHANNEL_CHANGE = 101;
    public const int CMD_CHANNEL_LANGALLOWSTATE = 102;
    public const int CMD_CHANNEL_SILENTTIME = 103;
    #endregion

    #region 家族系統
    /// <summary>
    /// Club commands run without a gap from 104 to 131: membership, applications, invitations,
    /// donations and levels, then the ladder ranking codes at 128 to 131.
    /// </summary>
    public const int CMD_GET_CLUB_MEMBERS = 104;// 取成員清單
    public const int CMD_GET_CLUB_MEMBER_INFO = 105;// 取詳細成員資料 [PlayerIds直接用"|"分割後解析] 取得 CLUB_MEMBER_CLASS 的值
    public const int CMD_GET_SELF_CLUB_INFO = 106;// 取得自己的家族資訊
    public const int CMD_CREATE_CLUB = 107;// 家族創建
    public const int CMD_APPLY_FOR_CLUB_JOIN = 108;// 家族請求
    public const int CMD_GET_CLUB_APPLICATION = 109;// 家族申請表
    public const int CMD_GET_APPLY_PLAYER_DATA = 110;// 申請者資料
    public const int CMD_MODIFY_APPLY_PLAYER = 111;// 家族審核
    public const int CMD_CLUB_FAST_JOIN = 112;// 家族快速加入
    public const int CMD_QUIT_CLUB = 113;// 家族離開
    public const int CMD_DISMISS_CLUB = 114;// 家族解散
    public const int CMD_MODIFY_CLUB_CLASS = 115;// 修改會員職等
    public const int CMD_CLUB_DONATE = 116;// 家族捐贈
    public const int CMD_CLUB_LEVEL_UP = 117;// 家族升級
    public const int CMD_CLUB_APPLY_SETTING = 118;// 家族申請設定
    public const int CMD_GET_RANDOM_CLUB_FOR_JOIN = 119;// 家族亂數申請
    public const int CMD_GET_CLUB_PRESIDENT_INFO = 120;// 家族前玩家id
    public const int CMD_CLUB_INVITE = 121;// 家族玩家邀請
    public const int CMD_GET_CLUB_INVITATIONS = 122;// 家族取得被邀請的家族
    public const int CMD_MODIFY_INVITATIONS = 123;// 家族邀請審核
    public const int CMD_GET_INVITE_CLUB_INFO = 124;// 受邀請家族的家族資訊
    public const int CMD_MODIFY_ANNOUNCEMENT = 125; // 家族公告修改
    public const int CMD_SEARCH_CLUB_BY_ID = 126; // 用cid找家族資訊
    public const int CMD_GET_PLAYER_INFO_FOR_CLUB_INVITE = 127;    // 為了被邀請而取得玩家資訊, 如果該玩家有家族, 則會回報家族成員, 如果沒有所屬家族, 則會回報最近10次成員加入的家族

    public const int CMD_GET_CLUB_LADDER = 128;	//!家族進榜資料
    public const int CMD_HAVE_CLUB_LADDER_REWARD = 129;//!讀取家族沖榜排名獎勵
    public const int CMD_GET_CLUB_LADDER_REWARD = 130;//!家族沖榜獎勵領取
    public const int CMD_GET_ONE_CLUB_RANK = 131;//!一個家族的排名

    #endregion

    #region 日報表活動
    /// <summary>
    /// The daily board at 141 opens a run that goes on with CMD_SCRATCH_LAYOUT at 142 and
    /// CMD_SET_AD_SOURCE at 143.
    /// </summary>
    public const int CMD_DAILY_BOARD_GET_INFO = 141;    // 日報表任務
    #endregion

    #region 防窺視 ㄎ
    public const int CMD_SCRATCH_LAYOUT = 142;
    #endregion

    #region 2016/11/12
    /// <summary>
    /// Machine jackpot, coin-bank, daily purchase-limit and discount commands take 145 to 152. The
    /// three purchase-limit codes are 147 to 149 and the three discount codes are 150 to 152.
    /// </summary>
    public const int CMD_MACHINE_JPT_INFO = 145;
    public const int CMD_REQUEST_COINBANK_DATA = 146;
    public const int CMD_DAILY_PURCHASE_LIMIT_STATE = 147 ;           //! 獲取限購狀態
    public const int CMD_DAILY_PURCHASE_LIMIT_ALL_INFO = 148 ;           //! 獲取限購種類詳細訊息
    public const int CMD_DAILY_PURCHASE_LIMIT_QUERY_PAYMENT = 149 ;           //! 獲取當日限購訊息(第3方支付方式資訊)
	public const int CMD_ALL_DISCOUNT_DATA = 150;                       //! 獲取所有折扣資訊
    public const int CMD_DISCOUNT_TRIGGER = 151;                  //! 折扣驅動  [arg1]:折扣ID, [arg2]: 240309扣款(0)or後台系統發起(1) [str1]: 第三方付款方式
    public const int CMD_DISCOUNT_QUERY_PAYMENT = 152;                  //! 獲取所有折扣第三方支付方式資訊
	#endregion
    /// <summary>
    /// Declared after the region but given 143, which falls between CMD_SCRATCH_LAYOUT (142) and
    /// CMD_MACHINE_JPT_INFO (145). Where a constant sits in the class does not change its value.
    /// </summary>
    public const int CMD_SET_AD_SOURCE = 143;                       // 取得廣告來源
    #region new player log
    /// <summary>
    /// 154 is the highest value in this table, and 153 is not assigned.
    /// </summary>
    public const int CMD_NEW_PLAYER_LOG = 154;                      //! new player log
    #endregion
} // ProtocolSend
