
/// <summary>
/// Defines shared constants: shop page groups, each chained to the one before it, and shop type
/// codes; request type codes from 0x0001 to 0x003c; and update-data ids with a closing count. The
/// request codes overlap the action codes in DefActType numerically, for example 0x0001 in both
/// sets. A value therefore only has meaning together with the set it belongs to.
/// </summary>
class DefShopPageGroup
{
    public const int SHOP_PAGE_GROUP_PD = 0; //PD相關的商品，如印子，專用道具商品
    /// <summary>
    /// Each group is the previous one plus one: PD 0, ITEM 1, FREE_GIFT 2, SLOTS_PLAYBET 3, so
    /// inserting a group shifts every value after it.
    /// </summary>
    public const int SHOP_PAGE_GROUP_ITEM = SHOP_PAGE_GROUP_PD + 1;
    public const int SHOP_PAGE_GROUP_FREE_GIFT = SHOP_PAGE_GROUP_ITEM + 1;
    public const int SHOP_PAGE_GROUP_SLOTS_PLAYBET = SHOP_PAGE_GROUP_FREE_GIFT + 1;
    /// <summary>
    /// This comes out as 4, the number of groups, because it is chained after the last group.
    /// </summary>
    public const int SHOP_PAGE_GROUP_NUM = SHOP_PAGE_GROUP_SLOTS_PLAYBET + 1;
};

/*
 * shop type
 * add type to object PageGroupShopCfg
 * modify anything need
 */
class DefShopType
{
    public const int SHOP_TYPE_FUNCTION = 200; ///<功能道具頁面     (小精靈系統)
    public const int SHOP_TYPE_LUCKY_BAG = 300;	///<好禮包頁面     (小精靈系統)
    /// <summary>
    /// 301 breaks the pattern of hundreds used by the entries around it, and it has an ITEM_ prefix
    /// rather than SHOP_.
    /// </summary>
    public const int ITEM_TYPE_SYSTEM = 301;//系統道具             (小精靈系統)
    public const int SHOP_TYPE_PD = 500;	///<印子頁面       (小精靈系統)
    public const int SHOP_TYPE_FURNITURE = 600;  ///<家具商城      (小精靈系統)
    public const int SHOP_TYPE_FREE_GIFT = 700;   ///<免費禮物     (小精靈系統)
    public const int SHOP_TYPE_SLOTS_PLAYBET = 800; ///<老虎機商城     (老闆決定的想要的東西)
};

class DefReqType
{
    /// <summary>
    /// Zero is reserved; real request codes start at 0x0001.
    /// </summary>
    public const uint REQ_TYPE_NONE =							0x0000;

    //runtime需要的訊息
    public const uint REQ_TYPE_OPEN_HITPARADE =					0x0001;	
    public const uint REQ_TYPE_EMOTION =						0x0002;
    public const uint REQ_TYPE_NEED_NICKNAME =					0x0003;
    public const uint REQ_TYPE_FITTING_ROOM =					0x0004;
    public const uint REQ_TYPE_ENTER_PROC =						0x0005;

    //social sys
    public const uint REQ_TYPE_IS_SOCIAL_READY =				0x0006;
    public const uint REQ_TYPE_LEVEL_UP =						0x0007;
    public const uint REQ_TYPE_LEAVE_GAME_RESPONSE =			0x0008;
    public const uint REQ_TYPE_OPEN_GIFT_CENTER =				0x0009;
    public const uint REQ_TYPE_OPEN_GM_CONTROLLER =				0x000a;

    public const uint REQ_TYPE_GET_HOME =						0x000b;
    public const uint REQ_TYPE_FURNITURE_UID =					0x000c;
    public const uint REQ_TYPE_LOGIN_ACK =						0x000d;

	//活動送pay 和 優惠 贈送活動道具要求所用的req define
    public const uint REQ_TYPE_PAYEVENT_FIRST_PAY  =			0x000e;
    public const uint REQ_TYPE_PAYEVENT_ACCUMULATE  =			0x000f;
	public const uint REQ_TYPE_PAYEVENT_BONUS = 				0x0010;
	public const uint REQ_TYPE_PAYEVENT_LUCKY_PAY = 			0x0011;
	public const uint REQ_TYPE_STARTUP_PAYEVENT = 				0x0012;
	public const uint REQ_TYPE_UPDATE_PLAYER_RANK = 			0x0013;
	public const uint REQ_TYPE_PROMOEVENT_ACCU =                0x0014;
	
    public const uint REQ_TYPE_PING_CLIENT  =					0x0015;
    public const uint REQ_TYPE_ST_EVENT_RESULT =				0x0016;
    public const uint REQ_TYPE_GIVE_MONEY_BANK =				0x0017;
	public const uint REQ_TYPE_RENAME =                         0x0018;
    public const uint REQ_TYPE_ADD_MONEY_EFFECT =				0x0019;
    /// <summary>
    /// This uses an upper-case hex digit; 0x001A equals 26 and fits between 0x0019 and 0x001b.
    /// </summary>
    public const uint REQ_TYPE_RESPONSE_SERVER_TIME =			0x001A;
    public const uint REQ_TYPE_AD_REWARD_VALUES =               0x001b;
    public const uint REQ_TYPE_CHANNEL_SAY_LEVEL =              0x001c;
    public const uint REQ_TYPE_DAY_LOGIN_WHEEL_RESULT =         0x001d; //每日登入轉輪的結果
    public const uint REQ_TYPE_DAY_QUIZ =                       0x001e; //每日小測驗
    public const uint REQ_TYPE_INVESTMENT_STATE =               0x001f; //投資券消息    
    public const uint REQ_TYPE_QUESTIONNAIRE =                  0x0020;
    public const uint REQ_TYPE_DAY_LOGIN_REWARD =               0x0021; //每日登入獎勵
    public const uint REQ_TYPE_PLAYER_STATE =                   0x0022;
    public const uint REQ_TYPE_RACING_REMAIN =                  0x0023;
    public const uint REQ_TYPE_BET_STATE =                      0x0024;
    public const uint REQ_TYPE_AUTO_BET_ENABLE_STATE =          0x0025;
    public const uint REQ_TYPE_WHR_IS_ENABLE =                  0x0026;
    public const uint REQ_TYPE_CLIENT_SYS_MSG =                 0x0027;
    public const uint REQ_TYPE_SERVER_WILL_CLOSE_CAN_NOT_BET =  0x0028;
    public const uint REQ_TYPE_DAY_LOGIN_ENABLE =               0x0029;
    public const uint REQ_TYPE_TLUCKYSTAR_NOTIFY =              0x002a;
    public const uint REQ_TYPE_DAILY_BOARD_PRIZE =              0x002b;
    public const uint REQ_TYPE_DAILY_BOARD_ENABLE =             0x002c;
    /// <summary>
    /// 0x002d is skipped: the codes go from 0x002c to 0x002e.
    /// </summary>
    public const uint REQ_TYPE_ITEMCARD =                       0x002e;
	public const uint REQ_TYPE_MONEYREBOUND_ENABLE = 			0x002f;
    /// <summary>
    /// From here most literals use the upper-case 0X prefix, which C# reads the same as 0x.
    /// </summary>
    public const uint REQ_TYPE_LUCKY_BOX_STATUS =                0X0030;
    /// <summary>
    /// Phone, WeChat, QQ and Apple each take a pair, an IS_BIND code followed by a GIFT_RET code,
    /// filling 0x0031 to 0x0038 in that order.
    /// </summary>
    public const uint REQ_TYPE_IS_BIND_PHONE =                   0X0031;
    public const uint REQ_TYPE_BIND_PHONE_GIFT_RET =           0X0032;
    public const uint REQ_TYPE_IS_BIND_WECHAT =                  0X0033;
    public const uint REQ_TYPE_BIND_WECHAT_GIFT_RET =          0X0034;
    public const uint REQ_TYPE_IS_BIND_QQ =                      0X0035;
    public const uint REQ_TYPE_BIND_QQ_GIFT_RET =              0X0036;
    public const uint REQ_TYPE_IS_BIND_APPLE =                   0X0037;
    public const uint REQ_TYPE_BIND_APPLE_GIFT_RET =           0X0038;
    public const uint REQ_TYPE_AVATERFRAME =										0x0039;
    /// <summary>
    /// This phone code lands at 0x003a, after the avatar-frame code, not beside the phone pair.
    /// </summary>
    public const uint REQ_TYPE_SHOW_BIND_PHONE =                  0X003a;
    /// <summary>
    /// The marbles pair ends the list at 0x003c; ACT_TYPE_MARBLES uses 0x005d in the separate
    /// action set.
    /// </summary>
    public const uint REQ_TYPE_MARBLES_GET_REWARD =               0X003b;
    public const uint REQ_TYPE_MARBLES_CLOSE =                    0X003c;

}

/// <summary>
/// Ids run from 1 to 12 with no gap, and 0 is not assigned.
/// </summary>
class DefUpdateDataType
{
    /* ids for what data are to be updated     */
    public const uint UPDATE_DATA_MONEY = 1;
    public const uint UPDATE_DATA_POINTS = 2;
    public const uint UPDATE_DATA_POINTSBONUS = 3;
    public const uint UPDATE_DATA_CHIPS = 4; //receiver收到不知道是換成籌碼還是補結石
    public const uint UPDATE_DATA_FINISH_ACHIEVEMENT = 5; //receiver收到未領取獎勵成就增減
    public const uint UPDATE_DATA_MAIN_EXP = 6;
    public const uint UPDATE_DATA_CROWN = 7;
    public const uint UPDATE_DATA_ACHIEVEMENT_POINT = 8; //receiver收到已領取獎勵成就點數
    public const uint UPDATE_DATA_SHOW_ACHI_BUBBLE = 9; //receiver收到成就訊息
    public const uint UPDATE_DATA_GAMETABLE_ID = 10;    // receiver收到牌桌的外觀變更
    public const uint UPDATE_DATA_ITEMCARD_ID = 11;    // receiver收到ItemCard的外觀變更
    public const uint UPDATE_DATA_AVATERFRAME_ID = 12;
    /// <summary>
    /// 13 is one past the last id of 12, so a table indexed directly by id needs 13 entries with
    /// entry 0 unused; adding id 13 means raising this to 14.
    /// </summary>
    public const uint MAX_UPDATE_DATA_NUM = 13;

};
