using System.Collections.Generic;
#pragma warning disable 162

class DefRoulette
{
	// 遊戲人數限制
	public const uint MAX_BET_NUM = 4;		// 並發下注數量
	/// <summary>
	/// Same value as RT_MAX_SEAT_NUM below, but typed uint; both are 6.
	/// </summary>
	public const uint MAX_SEAT_NUM = 6;		// 並發人數

	public const int RT_MAX_RECORD_RESULT_NUM = 10;
	public const int RT_REMOVE_RECORD_NUM = 1;

	// 玩家買入型態	
	public const uint BUY_IN_TYPE_NONE = 0;
	/// <summary>
	/// Buy-in types 1 to 3 mark whether the buy-in came from sitting down, betting or rebetting,
	/// and 0 means none.
	/// </summary>
	public const uint BUY_IN_TYPE_SIT_DOWN = 1;
	public const uint BUY_IN_TYPE_BET = 2;	
	public const uint BUY_IN_TYPE_REBET = 3;

	// 限制數量 ////////////////////////////////////
	public const int RT_MAX_SEAT_NUM = 6;		// 座位人數
	/// <summary>
	/// Places 0 to 5 fall below RT_MAX_BET_PLACE_NUM; the viewer (6) and banker (7) follow,
	/// RT_PLACE_MAX (8) counts all of them, and -1 marks a failed place.
	/// </summary>
	public const int RT_MAX_BET_PLACE_NUM = 6;	// 下注號碼
	public const int RT_PLACE_VIEWER = 6;
	public const int RT_PLACE_BANKER = 7;
	public const int RT_PLACE_MAX = 8;
	public const int RT_PLACE_FAILED = -1;
	
	//// Server State 定義///////////////////////
	public const int RT_SERVER_STATE_INIT	= 0;
	/// <summary>
	/// Server states run 0 to 5, from init through cleanup.
	/// </summary>
	public const int RT_SERVER_STATE_IDLE	= 1;
	public const int RT_SERVER_STATE_WAIT	= 2;
	public const int RT_SERVER_STATE_SPIN	= 3;
	public const int RT_SERVER_STATE_RESULT	= 4;
	public const int RT_SERVER_STATE_CLEANUP = 5;
	
	// 下注型態 ////////////////////////////////////
	public const uint BET_TYPE_NONE = 0;
	/// <summary>
	/// Bet type codes also serve as indexes into nParamNum and nTypeBegin, so their order has to
	/// match those arrays entry for entry; e.g. BET_TYPE_STREET 8 reads nParamNum[8] = 12 and
	/// nTypeBegin[8] = 100.
	/// </summary>
	public const uint BET_TYPE_STRAIGHT_UP_0 = 1;		//  0號
	public const uint BET_TYPE_STRAIGHT_UP_00 = 2;		// 00號
	public const uint BET_TYPE_STRAIGHT_UP = 3;			// 1~36號
	/// <summary>
	/// The 0/00 split owns a single area id, 39, while the ordinary row split owns 33 ids, 40 to
	/// 72, chosen by the parameter.
	/// </summary>
	public const uint BET_TYPE_SPLIT_ROW_00 = 4;		// 兩格牌(BET_TYPE_SPLIT_ROW 用 placeID 指定)
	public const uint BET_TYPE_SPLIT_ROW = 5;			// 兩格牌(BET_TYPE_SPLIT_ROW 用 placeID 指定)
	public const uint BET_TYPE_SPLIT_COLUMN = 6;		// 兩格牌
	public const uint BET_TYPE_BASKET = 7;				// 四格牌
	public const uint BET_TYPE_STREET = 8;				// 三格橫
	public const uint BET_TYPE_CORNER = 9;				// 四格牌(紅圖位置中心點)
	public const uint BET_TYPE_LINE = 10;				// 六條
	public const uint BET_TYPE_TOP_LINE = 11;			// 五條
	public const uint BET_TYPE_COLUMN = 12;
	public const uint BET_TYPE_DOZEN = 13;
	
	// 外圍下注
	public const uint BET_TYPE_ODD = 14;				// 奇數
	/// <summary>
	/// Outside bets from BET_TYPE_ODD (14) to BET_TYPE_19_TO_36 (19) each own one area id, 152 to
	/// 157 in this order.
	/// </summary>
	public const uint BET_TYPE_EVEN = 15;				// 偶數
	public const uint BET_TYPE_RED = 16;				// 紅色
	public const uint BET_TYPE_BLACK = 17;				// 黑色
	public const uint BET_TYPE_1_TO_18 = 18;
	public const uint BET_TYPE_19_TO_36 = 19;

	// 數量
	public const uint BET_TYPE_NUM = 20;

	// 下注預設參數
	public const uint BET_PARAM_DEFAULT = 0;


	/// <summary>
	/// Request codes run 0 to 11, and RT_MAX_REQ_NUM (12) is one past the last.
	/// </summary>
	public const uint RT_REQ_TYPE_NONE = 0;
	public const uint RT_REQ_TYPE_UPDATE_PLACE = 1;		// 更新位置			p1:update state
	public const uint RT_REQ_TYPE_UPDATE_SEAT_INFO = 2;	// Seat information p1:UpdateSeatData
	public const uint RT_REQ_TYPE_FINISH_BET = 3;		// request to finish bet
	public const uint RT_REQ_TYPE_SPIN = 4;				// request spin
	public const uint RT_REQ_TYPE_CLEANUP = 5;
	public const uint RT_REQ_TYPE_CLEAR_BET = 6;		// 清空你自己的投注
	public const uint RT_REQ_TYPE_USER_LEAVE = 7;		// 使用者離開
	public const uint RT_REQ_TYPE_UPDATE_BET_CLOCK = 8;	// 更新倒數計時：
	public const uint RT_REQ_TYPE_ENABLE_BET_CLOCK = 9;	// 開始倒數計時
	public const uint RT_REQ_TYPE_RESET_BET_CLOCK = 10; // 重置倒數計時(停止倒數)
	public const uint RT_REQ_TYPE_RESET_ONE_BET_CLOCK = 11; // 重置倒數計時(停止倒數, 只重置自己的下注)
	public const uint RT_MAX_REQ_NUM = 12;

	///////////////////////////////////////////////
	// action
	public const int RT_ACT_TYPE_NONE				= 0;
	/// <summary>
	/// Action codes run 0 to 13; from 11 on they are typed uint rather than int, and
	/// RT_MAX_ACTION_NUM (14) is one past the last.
	/// </summary>
	public const int RT_ACT_TYPE_CLEAR_BET			= 1;
	public const int RT_ACT_TYPE_FINISH_BET			= 2;
	public const int RT_ACT_TYPE_FINISH_SPIN		= 3;
	public const int RT_ACT_TYPE_FINISH_INIT		= 4;
	public const int RT_ACT_TYPE_FINISH_SHOW_RESULT	= 5;
	public const int RT_ACT_TYPE_FINISH_CLEANUP		= 6;
	public const int RT_ACT_TYPE_SIT_DOWN			= 7;
	public const int RT_ACT_TYPE_STAND_UP			= 8;
	public const int RT_ACT_TYPE_REBET				= 9;
	public const int RT_ACT_TYPE_BUY_IN_AND_SIT_DOWN= 10;
	public const uint RT_ACT_TYPE_GM_SET_RESULT     = 11;
    public const uint RT_ACT_TYPE_GM_BET_ALL        = 12;
    public const uint RT_ACT_TYPE_PAY               = 13;

	public const uint RT_MAX_ACTION_NUM = 14;

	///////////////////////////////////////////////
	// Wheel information
	public const int RT_RESULT_NONE = -1;
	/// <summary>
	/// Results 0 to 36 equal their wheel numbers; 00 cannot share 0, so it takes 37, RT_RESULT_NUM
	/// (38) counts every pocket, and NONE (-1) lies outside that range.
	/// </summary>
	public const int RT_RESULT_0	=  0;
	public const int RT_RESULT_1	=  1;
	public const int RT_RESULT_2	=  2;
	public const int RT_RESULT_3	=  3;
	public const int RT_RESULT_4	=  4;
	public const int RT_RESULT_5	=  5;
	public const int RT_RESULT_6	=  6;
	public const int RT_RESULT_7	=  7;
	public const int RT_RESULT_8	=  8;
	public const int RT_RESULT_9	=  9;
	public const int RT_RESULT_10	= 10;
	public const int RT_RESULT_11	= 11;
	public const int RT_RESULT_12	= 12;
	public const int RT_RESULT_13	= 13;
	public const int RT_RESULT_14	= 14;
	public const int RT_RESULT_15	= 15;
	public const int RT_RESULT_16	= 16;
	public const int RT_RESULT_17	= 17;
	public const int RT_RESULT_18	= 18;
	public const int RT_RESULT_19	= 19;
	public const int RT_RESULT_20	= 20;
	public const int RT_RESULT_21	= 21;
	public const int RT_RESULT_22	= 22;
	public const int RT_RESULT_23	= 23;
	public const int RT_RESULT_24	= 24;
	public const int RT_RESULT_25	= 25;
	public const int RT_RESULT_26	= 26;
	public const int RT_RESULT_27	= 27;
	public const int RT_RESULT_28	= 28;
	public const int RT_RESULT_29	= 29;
	public const int RT_RESULT_30	= 30;
	public const int RT_RESULT_31	= 31;
	public const int RT_RESULT_32	= 32;
	public const int RT_RESULT_33	= 33;
	public const int RT_RESULT_34	= 34;
	public const int RT_RESULT_35	= 35;
	public const int RT_RESULT_36	= 36;
	public const int RT_RESULT_00	= 37;
	public const int RT_RESULT_NUM	= 38;
	/////////////////////////////////////////////////////////////////////

	public static uint RT_AREAID(int nType, int nParam)
	{
		// Both inputs are range checked, with nType compared against the uint BET_TYPE_NUM after
		// both widen to long; e.g. type 8 with param 2 gives 100 + 2 = 102. Any out-of-range pair
		// returns 0, which is also RT_AREAID_NONE.
		if( nType >= 0 && nType < DefRoulette.BET_TYPE_NUM )
		{
			if( nParam >= 0 && nParam < DefRouletteArea.nParamNum[nType] )
			{
				return (uint)(DefRouletteArea.nTypeBegin[nType] + nParam);
			}
		}
		return 0;
	}
	
	public static int RT_AREATYPE(int nAreaID)
	{
		if(nAreaID < DefRouletteArea.RT_AREAID_NUM)
		{
			// Walks down from 19, where RT_RESULT_19 serves only as the last bet type index, and
			// returns the first type whose start is not above the id; e.g. id 102 passes over
			// types 19 to 9 (start 112) and stops at 8 (start 100).
			for( int i = DefRoulette.RT_RESULT_19; i > 0; i--)
			{
				if(nAreaID >= DefRouletteArea.nTypeBegin[i])
				{
					return i;
				}
			}
		}
		// Id 0, negative ids and ids of 158 or more all end here with type 0, because the loop
		// stops before i reaches 0.
		return DefRouletteArea.RT_NONE_BEGIN;
	}
	
	public static int RT_AREAPARAM(uint nAreaID)
	{
		// Reverses RT_AREAID; e.g. id 102 gives type 8 and parameter 102 - 100 = 2, and ids of
		// type 0 keep parameter 0.
		int nType = RT_AREATYPE((int)nAreaID);
		int nParam = 0;
		if(nType != DefRouletteArea.RT_NONE_BEGIN)
		{
			nParam = (int)nAreaID - DefRouletteArea.nTypeBegin[nType];
		}
		return nParam;	
	}	
}

/// <summary>
/// The BEGIN, NUM and END constants below build at compile time the same ranges that the two arrays
/// hold at run time.
/// </summary>
class DefRouletteArea
{
	/// <summary>
	/// Both arrays are indexed by bet type code and need BET_TYPE_NUM (20) entries. Each begin has
	/// to equal the previous begin plus the previous count, e.g. 3 + 36 = 39 for the literal at the
	/// 0/00 split. Neither array is readonly, so writing into them at run time changes every id
	/// mapping.
	/// </summary>
	public static int[] nParamNum = {	1,   // RT_NONE_NUM          
										1,   // RT_STRAIGHT_UP_0_NUM
										1,   // RT_STRAIGHT_UP_00_NUM
										36,  // RT_STRAIGHT_UP_NUM   
										1,   // RT_SPLIT_ROW_00_NUM  
										33,  // RT_SPLIT_ROW_NUM     
										24,  // RT_SPLIT_COLUMN_NUM  
										3,   // RT_BASKET_NUM        
										12,  // RT_STREET_NUM        
										22,  // RT_CORNER_NUM        
										11,  // RT_LINE_NUM    
										1,   // RT_TOP_LINE_NUM      
										3,   // RT_COLUMN_NUM        
										3,   // RT_DOZEN_NUM         
										1,   // RT_ODD_NUM           
										1,   // RT_EVEN_NUM          
										1,   // RT_RED_NUM           
										1,   // RT_BLACK_NUM         
										1,   // RT_1_TO_18_NUM       
										1 }; // RT_19_TO_36_NUM
	
	// ID 分布範圍
	public static int[] nTypeBegin = {	 0 //RT_NONE_BEGIN          
										,1 //RT_STRAIGHT_UP_0_BEGIN   
										,2 //RT_STRAIGHT_UP_00_BEGIN  
										,3 //RT_STRAIGHT_UP_BEGIN     
										,39//RT_SPLIT_ROW_00_BEGIN  
										,RT_SPLIT_ROW_BEGIN   
										,RT_SPLIT_COLUMN_BEGIN
										,RT_BASKET_BEGIN      
										,RT_STREET_BEGIN      
										,RT_CORNER_BEGIN   
										,RT_LINE_BEGIN   
										,RT_TOP_LINE_BEGIN   
										,RT_COLUMN_BEGIN   
										,RT_DOZEN_BEGIN
										,RT_ODD_BEGIN
										,RT_EVEN_BEGIN
										,RT_RED_BEGIN
										,RT_BLACK_BEGIN
										,RT_1_TO_18_BEGIN
										,RT_19_TO_36_BEGIN
									 };
	// RedList
	public static List<int> RT_RED_ARRAY = new List<int>(18)  
												{	1,
													3,
													5,
													7,
													9,
													12,
													14,
													16,
													18,
													19,
													21,
													23,
													25,
													27,
													30,
													32,
													34,
													36
												};
	// 數量
	// 區塊
	public const int RT_NONE_BEGIN = 0;
	/// <summary>
	/// Each block's END is BEGIN + NUM - 1 and the next BEGIN is END + 1, so the ranges meet
	/// without gaps; a block of one id has END equal to BEGIN.
	/// </summary>
	public const int RT_NONE_NUM = 1;
	public const int RT_NONE_END = RT_NONE_BEGIN + (RT_NONE_NUM - 1);

	// 0
	public const int RT_STRAIGHT_UP_0_BEGIN = RT_NONE_END + 1;
	public const int RT_STRAIGHT_UP_0_NUM = 1;
	public const int RT_STRAIGHT_UP_0_END = RT_STRAIGHT_UP_0_BEGIN + (RT_STRAIGHT_UP_0_NUM - 1);

	//00
	public const int RT_STRAIGHT_UP_00_BEGIN = RT_STRAIGHT_UP_0_END + 1;
	public const int RT_STRAIGHT_UP_00_NUM = 1;
	public const int RT_STRAIGHT_UP_00_END = RT_STRAIGHT_UP_00_BEGIN + (RT_STRAIGHT_UP_00_NUM - 1);

	// 1 ~ 36
	public const int RT_STRAIGHT_UP_BEGIN = RT_STRAIGHT_UP_00_END + 1;
	public const int RT_STRAIGHT_UP_NUM = 36;
	/// <summary>
	/// Numbers 1 to 36 take ids 3 to 38, so straight-up number n has id n + 2.
	/// </summary>
	public const int RT_STRAIGHT_UP_END = RT_STRAIGHT_UP_BEGIN + (RT_STRAIGHT_UP_NUM - 1);

	//0:00
	public const int RT_SPLIT_ROW_00_BEGIN = RT_STRAIGHT_UP_END + 1;
	public const int RT_SPLIT_ROW_00_NUM = 1;
	public const int RT_SPLIT_ROW_00_END = RT_SPLIT_ROW_00_BEGIN + (RT_SPLIT_ROW_00_NUM - 1);

	public const int RT_SPLIT_ROW_BEGIN = RT_SPLIT_ROW_00_END + 1;
	public const int RT_SPLIT_ROW_NUM = 33;
	public const int RT_SPLIT_ROW_END = RT_SPLIT_ROW_BEGIN + (RT_SPLIT_ROW_NUM - 1);

	public const int RT_SPLIT_COLUMN_BEGIN = RT_SPLIT_ROW_END + 1;
	public const int RT_SPLIT_COLUMN_NUM = 24;
	public const int RT_SPLIT_COLUMN_END = RT_SPLIT_COLUMN_BEGIN + (RT_SPLIT_COLUMN_NUM - 1);

	public const int RT_BASKET_BEGIN = RT_SPLIT_COLUMN_END + 1;
	public const int RT_BASKET_NUM = 3;
	public const int RT_BASKET_END = RT_BASKET_BEGIN + (RT_BASKET_NUM - 1);

	// 橫3碼
	public const int RT_STREET_BEGIN = RT_BASKET_END + 1;
	public const int RT_STREET_NUM = 12;
	public const int RT_STREET_END = RT_STREET_BEGIN + (RT_STREET_NUM - 1);

	// 4碼
	public const int RT_CORNER_BEGIN = RT_STREET_END + 1;
	public const int RT_CORNER_NUM = 22;
	/// <summary>
	/// Corners take ids 112 to 133, and the six-number lines that follow take 134 to 144.
	/// </summary>
	public const int RT_CORNER_END = RT_CORNER_BEGIN + (RT_CORNER_NUM - 1);

	// 6碼
	public const int RT_LINE_BEGIN = RT_CORNER_END + 1;
	public const int RT_LINE_NUM = 11;
	public const int RT_LINE_END = RT_LINE_BEGIN + (RT_LINE_NUM - 1);

	// 5碼
	public const int RT_TOP_LINE_BEGIN = RT_LINE_END + 1;
	public const int RT_TOP_LINE_NUM = 1;
	public const int RT_TOP_LINE_END = RT_TOP_LINE_BEGIN + (RT_TOP_LINE_NUM - 1);

	// 直列
	public const int RT_COLUMN_BEGIN = RT_TOP_LINE_END + 1;
	public const int RT_COLUMN_NUM = 3;
	public const int RT_COLUMN_END = RT_COLUMN_BEGIN + (RT_COLUMN_NUM - 1);

	// 打列
	public const int RT_DOZEN_BEGIN = RT_COLUMN_END + 1;
	public const int RT_DOZEN_NUM = 3;
	public const int RT_DOZEN_END = RT_DOZEN_BEGIN + (RT_DOZEN_NUM - 1);

	// 單
	public const int RT_ODD_BEGIN = RT_DOZEN_END + 1;
	public const int RT_ODD_NUM = 1;
	public const int RT_ODD_END = RT_ODD_BEGIN + (RT_ODD_NUM - 1);

	// 雙
	public const int RT_EVEN_BEGIN = RT_ODD_END + 1;
	public const int RT_EVEN_NUM = 1;
	public const int RT_EVEN_END = RT_EVEN_BEGIN + (RT_EVEN_NUM - 1);

	// 紅
	public const int RT_RED_BEGIN = RT_EVEN_END + 1;
	public const int RT_RED_NUM = 1;
	public const int RT_RED_END = RT_RED_BEGIN + (RT_RED_NUM - 1);

	// 黑
	public const int RT_BLACK_BEGIN = RT_RED_END + 1;
	public const int RT_BLACK_NUM = 1;
	public const int RT_BLACK_END = RT_BLACK_BEGIN + (RT_BLACK_NUM - 1);

	// 1~18
	public const int RT_1_TO_18_BEGIN = RT_BLACK_END + 1;
	public const int RT_1_TO_18_NUM = 1;
	public const int RT_1_TO_18_END = RT_1_TO_18_BEGIN + (RT_1_TO_18_NUM - 1);		

	// 19~36
	public const int RT_19_TO_36_BEGIN = RT_1_TO_18_END + 1;
	public const int RT_19_TO_36_NUM = 1;
	public const int RT_19_TO_36_END = RT_19_TO_36_BEGIN + (RT_19_TO_36_NUM - 1);

	public const int RT_AREAID_NONE = RT_NONE_BEGIN;
	/// <summary>
	/// Written as a literal, this has to equal RT_19_TO_36_END + 1 (157 + 1), and RT_AREATYPE uses
	/// it as its upper bound.
	/// </summary>
	public const int RT_AREAID_NUM = 158;
}
