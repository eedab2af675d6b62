/*
 * Holds the ranking screen's fixed sizes, state codes, label strings, integer ids and sprite
 * names, plus helpers that format a rank as text and fill the label_rank, label_min and label_max
 * UILabels of a reward row. The club reward helpers read the cs_xml_data club rank reward list
 * first. They fall back to the built-in rankBounds and rewardList tables only when that list is
 * shorter than the index. setClubRankBonusInfo combines both lookups: a row's bounds give the rank
 * label, and the first and last reward of the same row give the min and max labels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class cs_rank_def
{
    // Sizes, answers and requests of cs_rank_manager (the constants below under other names).
    public enum RANK_COUNT
    {
        /// <summary>
        /// These members resolve to the constants declared further down: TYPEOthers is 3, COUNT is
        /// 3, COUNT_NEW is a literal 50 and AWARDMAX is 8.
        /// </summary>
        TYPEOthers = RANKING_TYPE_CACHE_MAX_NUM,
        COUNT = RANKING_LADDER_RANGE,
        COUNT_NEW = 50,
        AWARDMAX = RANK_AWARD_LIST_NUM,
    }
    public enum RANK_REQ
    {
        RANK_REQ_NORESPONSE = RANK_REQ_CLOSE,
        RANK_REQ_OPEN = cs_rank_def.RANK_REQ_OPEN,
        RANK_REQ_OPENAWARD = RANK_REQ_OPEN_AWARD,
        /// <summary>
        /// Request values are 0, 1 and 2 from the RANK_REQ_* constants, then a literal 4. Value 3,
        /// which RANK_REQ_CLOSE_AWARD holds, has no member here.
        /// </summary>
        RANK_REQ_GETAWARD = 4,
    }
    public enum RANK_ACT_TYPE
    {
        /// <summary>
        /// Members take the RANK_ACT_* values 1, 4 and 5; the other action codes have no enum
        /// member.
        /// </summary>
        REQ_OPEN = RANK_ACT_OPEN,
        REQ_OPEN_AWARD = RANK_ACT_OPEN_AWARD,
        REQ_GET_AWARD = RANK_ACT_GET_AWARD,
    }

	public const int RANKING_TYPE_EXP = 0;
	public const int RANKING_TYPE_WINMONEYTHISWEEK = 1;
	public const int RANKING_TYPE_WINMONEYLASTWEEK = 2;
	public const int RANKING_TYPE_CACHE_MAX_NUM = 3;
	public const int RANKING_TYPE_DEFAULT = RANKING_TYPE_WINMONEYTHISWEEK;
	
	public const int RANKING_LADDER_RANGE = 3;
	public const int RANKING_PERSONAL_MAX = 50000;
	public const int RANKING_AWARD_LAST = 10000;
	public const int UI_PERSONAL_RANKING_MAX = 10000;
	
	public const int RANK_STATE_NONE = 0;
	public const int RANK_STATE_UP = 1;
	public const int RANK_STATE_DROW = 2;
	public const int RANK_STATE_DOWN = 3;
	public const int RANK_STATE_NEW = 4;
	
	public const int RANK_ACT_CLOSE = 0;
	public const int RANK_ACT_OPEN = 1;
	public const int RANK_ACT_OPENED = 2;
	public const int RANK_ACT_SWITCH = 3;
	public const int RANK_ACT_OPEN_AWARD = 4;
	public const int RANK_ACT_GET_AWARD = 5;
	
	public const int RANK_REQ_CLOSE = 0;
	public const int RANK_REQ_OPEN = 1;
	public const int RANK_REQ_OPEN_AWARD = 2;
	public const int RANK_REQ_CLOSE_AWARD = 3;
	

	/// <summary>
	/// Each row of rewardList holds this many rewards (8), matching RANK_COUNT.AWARDMAX.
	/// </summary>
	public const int RANK_AWARD_LIST_NUM = 8;
	

	public const int RANK_AWARD_LEVEL_NONE = 0;
	public const int RANK_AWARD_LEVEL_5001_TO_10000 = 1;
	public const int RANK_AWARD_LEVEL_2501_TO_5000 = 2;
	public const int RANK_AWARD_LEVEL_1001_TO_2500 = 3;
	public const int RANK_AWARD_LEVEL_501_TO_1000 = 4;
	public const int RANK_AWARD_LEVEL_251_TO_500 = 5;
	public const int RANK_AWARD_LEVEL_101_TO_250 = 6;
	public const int RANK_AWARD_LEVEL_51_TO_100 = 7;
	public const int RANK_AWARD_LEVEL_26_TO_50 = 8;
	public const int RANK_AWARD_LEVEL_11_TO_25 = 9;
	public const int RANK_AWARD_LEVEL_4_TO_10 = 10;
	public const int RANK_AWARD_LEVEL_3_TO_3 = 11;
	public const int RANK_AWARD_LEVEL_2_TO_2 = 12;
	public const int RANK_AWARD_LEVEL_1_TO_1 = 13;
	/// <summary>
	/// BONUS_RANK, BONUS_MIN and BONUS_MAX each have this many entries (14) and are indexed by the
	/// RANK_AWARD_LEVEL_* values above. Index 0 is the "NONE" entry.
	/// </summary>
	public const int RANK_AWARD_LEVEL_NUM = 14;
	
	public static readonly string[] BONUS_RANK = { "NONE", 
		"5001~10000", 
		"2501~5000", 
		"1001~2500", 
		"501~1000", 
		"251~500", 
		"101~250", 
		"51~100", 
		"26~50", 
		"11~25", 
		"4~10",
		"3", 
		"2",
		"1" 
	};

	public static readonly string[] BONUS_MIN = { "NONE", 
		"1M", 
		"1.5M", 
		"2M", 
		"3M", 
		"4M", 
		"5M", 
		"7.5M", 
		"10M", 
		"15M", 
		"20M",
		"30M",
		"50M", 
		"100M" 
	};
	
	public static readonly string[] BONUS_MAX = { "NONE", 
		"8M", 
		"12M", 
		"16M", 
		"24M", 
		"32M", 
		"40M", 
		"60M", 
		"80M", 
		"120M", 
		"160M",
		"240M", 
		"400M",
		"800M"
	};
	
	/// <summary>
	/// Eight angles, 45 degrees apart, starting at 0.
	/// </summary>
	public static readonly float[] RANK_BONUS_ANGLE = { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f };

	public const int PLAYER_INFO_MAX_NUMBER = 100;
	/// <summary>
	/// Evaluates to 97.
	/// </summary>
	public static readonly int PLAYER_INFO_SCROLLVIEW_MAX = PLAYER_INFO_MAX_NUMBER - 3;

	public static readonly int[] REGIONAL_RANK_TYPE_NAME =
	{
		2912,		// 랭킹-레벨 업(찾음)
		2913,		// 랭킹-토너먼트 챔피언(찾았음)
		2911,		// 랭킹-하루 슬롯 (당일 슬롯 누적)
		2914,		// 랭킹-보스 킬러(찾음)
		2915,		// 랭킹-피쉬 킬러(찾음)
		2916,		// 랭킹-게임오락실(찾음)
		2917		// 랭킹-복권(찾음)
	};
	/// <summary>
	/// Static initializers run in textual order, so this line must stay below the array it reads.
	/// Placed above it, the array would still be null and the type initializer would throw.
	/// </summary>
	public static readonly int REGIONAL_RANK_TYPE_TOTAL_NUMBER = REGIONAL_RANK_TYPE_NAME.Length;

	public static readonly int[] GLOBAL_RANK_TYPE_NAME =
	{
		2912,		// 랭킹-레벨 업(찾음)
		2913,		// 랭킹-토너먼트 챔피언(찾음)
		2911,		// 랭킹-하루 슬롯 (당일 슬롯 누적)
		2914,		// 랭킹-보스 킬러(찾음)
		2915,		// 랭킹-피쉬 킬러(찾음)
		2916,		// 랭킹-게임오락실(찾음)
		2917		// 랭킹-복권(찾음)
	};
	public static readonly int GLOBAL_RANK_TYPE_TOTAL_NUMBER = GLOBAL_RANK_TYPE_NAME.Length;
	
	public static readonly int[] HALL_OF_FAME_RANK_TYPE_NAME =
	{
		2918,		// 랭킹-토너먼트 챔피언 명예의 전당(찾음)
		2922,		// 랭킹-보스 킬러 명예의 전당(찾음)
		2923,		// 랭킹-피쉬 킬러 명예의 전당(찾음)
	};
	public static readonly int HALL_OF_FAME_RANK_TYPE_TOTAL_NUMBER = HALL_OF_FAME_RANK_TYPE_NAME.Length;

	/// <summary>
	/// Seven entries in the same order as RANKING_REGION and REGIONAL_RANK_TYPE_NAME, so one index
	/// selects both the id and the icon.
	/// </summary>
	public static readonly string[] REGIONAL_RANK_SPRITE_NAME =
	{
		"icon_level",
		"icon_champion",
		"icon_coin",
		"icon_fish2",
		"icon_fish1",
		"icon_coin",
		"icon_scratch"
	};

	public static readonly string[] HALL_OF_FAME_RANK_SPRITE_NAME =
	{
		"icon_champion",
		"icon_fish2",
		"icon_champion"
	};
	/// <summary>
	/// The defaults are 1 for the main tab and 2 for each sub tab; for the hall of fame, 2 is
	/// LEAGUE_VICTOR.
	/// </summary>
	public static readonly int DEFAULT_OPEN_MAIN_RANK_TYPE = (int)MAIN_TYPE.GLOBAL;

	//default open sub rank type
	public static readonly int DEFAULT_GLOBAL_SUB_RANK_TYPE = (int)RANKING_GLOBAL.SLOTS_WIN_MONEY;	// 하루 슬롯
	public static readonly int DEFAULT_REGIONAL_SUB_RANK_TYPE = (int)RANKING_REGION.SLOTS_WIN_MONEY;	// 하루 슬롯
	public static readonly int DEFAULT_HOF_SUB_RANK_TYPE = (int)RANKING_HOF.LEAGUE_VICTOR;	// 리그 챔피언
	
	public enum MAIN_TYPE
	{
		REGIONAL = 0,
		GLOBAL =1,
		HALL_OF_FAME = 2,
		UNDER_RANKED =3,
	};
	public enum RANKING_REGION
	{
		LEVEL_UP = 0, 			// 리전- 레벨 업
		TOURNAMENT_VICTOR, 		// 리전- 토너먼트 챔피언
		SLOTS_WIN_MONEY,		// 리전- 하루 슬롯 (당일 슬롯 누적)
		FISH_BOSS_KILLER, 		// 리전- 보스 킬러
		FISH_KILLER,			// 리전- 피쉬 킬러
		OTHER_GAMES_WIN_MONEY,	// 리전- 게임오락실
		SCRATCH_WIN_MONEY,		// 리전- 복권
	};
	
	public enum RANKING_GLOBAL
	{
		LEVEL_UP = 0, 			// 글로벌- 레벨 업
		TOURNAMENT_VICTOR, 		// 글로벌- 토너먼트 챔피언
		SLOTS_WIN_MONEY,		// 글로벌- 하루 슬롯 (당일 슬롯 누적)
		FISH_BOSS_KILLER, 		// 글로벌- 보스 킬러
		FISH_KILLER,			// 글로벌- 피쉬 킬러
		OTHER_GAMES_WIN_MONEY,	// 글로벌- 게임오락실
		SCRATCH_WIN_MONEY,		// 글로벌- 복권
	};

	public enum RANKING_HOF
	{
		TOURNAMENT_VICTOR = 0, 		// 명예의 전당- 토너먼트 챔피언
		FISH_BOSS_KILLER, 			// 명예의 전당- 보스 킬러
		LEAGUE_VICTOR,				// 명예의 전당- 리그 챔피언
	};
	
	public const double TIME_INTERVAL_FOR_ASK_SERVER = 70.0;

	/// <summary>
	/// Built-in fallback bounds used when the XML list has no entry for an index. Through the
	/// constants they work out to 1, 2, 3, 4~10, 11~25, 26~50 and 51~100.
	/// </summary>
	private static readonly List<RankBound> rankBounds = new List<RankBound>()
	{
		new RankBound( 1, 1 ),
		new RankBound( 2, 2 ), 
		new RankBound( 3, 3 ), 
		new RankBound( 4, RANK_AWARD_LEVEL_4_TO_10 ),
		new RankBound( RANK_AWARD_LEVEL_3_TO_3, 25 ), 
		new RankBound( 26, 50 ), 
		new RankBound( 51, PLAYER_INFO_MAX_NUMBER )
	};
	/// <summary>
	/// Seven rows, one per rankBounds entry, each holding eight rising reward amounts. Row 0 runs
	/// from 10000000 to 60000000.
	/// </summary>
	private static readonly List<List<long>> rewardList = new List<List<long>> () 
	{
		new List<long>() {	10000000, 20000000, 25000000, 30000000, 35000000, 40000000, 50000000, 60000000 },
		new List<long>() {	5000000, 10000000, 15000000, 20000000, 25000000, 30000000, 35000000, 40000000 },
		new List<long>() {	3000000, 6000000, 9000000, 12000000, 15000000, 20000000, 25000000, 30000000 },
		new List<long>() {	2000000, 4000000, 6000000, 8000000, 10000000, 13000000, 16000000, 20000000 },
		new List<long>() {	1000000, 2000000, 3000000, 4000000, 6000000, 8000000, 10000000, 12000000 },
		new List<long>() {	500000, 1000000, 2000000, 3000000, 4000000, 5000000, 6000000, 8000000 },
		new List<long>() {	200000, 400000, 600000, 1000000, 2000000, 3000000, 4000000, 5000000 }
	};

	/// <summary>
	/// An immutable inclusive rank range. Once constructed, low and high are read-only.
	/// </summary>
	public class RankBound {
		private int _low;
		private int _high;

		public RankBound(int lowValue, int highValue) {
			_low = lowValue;
			_high = highValue;
		}

		public int low {
			get
			{
				return _low;
			}
		}

		public int high {
			get
			{
				return _high;
			}
		}
	}

	/// <summary>
	/// index must lie in 0..13, because it indexes all three BONUS arrays directly; 0 writes "NONE"
	/// into each label.
	/// </summary>
	public static void setRankBonusInfo(int index, GameObject obj)
	{
		obj.transform.Find ("label_rank").GetComponent<UILabel> ().text = BONUS_RANK [index];
		obj.transform.Find ("label_min").GetComponent<UILabel> ().text = BONUS_MIN [index];
		obj.transform.Find ("label_max").GetComponent<UILabel> ().text = BONUS_MAX [index];
    }
	
	/// <summary>
	/// Example: for 60000 the code picks format "261" and fills it with "50000", because ranks
	/// above the cap are clamped. For 42 it picks format "262" with "42". Zero or a negative rank
	/// returns an empty string before any format is loaded.
	/// </summary>
	public static string GetRankStr(int nRank)
	{
		String fmt = String.Empty;
		
		if (nRank > RANKING_PERSONAL_MAX)
		{
			fmt = GMethod.getLocalizeString("261"); 
		}
		else if (nRank > RANK_AWARD_LEVEL_NONE)				// 0등 아니면
		{
			fmt = GMethod.getLocalizeString("262");
		}
		else 
		{
			return String.Empty;
		}
	
		string strRank = String.Empty;
		
		if (nRank > RANKING_PERSONAL_MAX)
		{
			strRank = RANKING_PERSONAL_MAX + string.Empty;
		}
		else
		{
			strRank = nRank + string.Empty;
		}

		return String.Format(fmt, strRank);
	}

	/// <summary>
	/// With the default cap of 10000, rank 12000 becomes the cash-point form of 10000 followed by
	/// "+", and rank 7 becomes the cash-point form of 7. Zero or below gives the dashed
	/// placeholder.
	/// </summary>
	public static string GetRankStrV2(int nRank, int RankMaxNumber = RANKING_AWARD_LAST)
	{
		if (nRank > RankMaxNumber) {
			return GMethod.conversionCashPoint (RankMaxNumber) + "+";
		} else if (nRank > RANK_AWARD_LEVEL_NONE) {
			return GMethod.conversionCashPoint (nRank);
		}

		return "-------";
	}

	public static void setClubRankBonusInfo(int index, GameObject obj)
	{
		RankBound rankBound = getRankBound (index);

		// Equal bounds show a single number such as "3"; otherwise the range is shown, such as
		// "26~50".
		obj.transform.Find ("label_rank").GetComponent<UILabel> ().text = (rankBound.low == rankBound.high) ? 
			rankBound.low.ToString () : rankBound.low.ToString () + "~" + rankBound.high.ToString ();
		// RANK_AWARD_LEVEL_NONE is 0 here, so the min label is the row's first reward and the max
		// label is its last.
		obj.transform.Find ("label_min").GetComponent<UILabel> ().text = GMethod.conversionCash (getRewardList (index) [RANK_AWARD_LEVEL_NONE]);
		obj.transform.Find ("label_max").GetComponent<UILabel> ().text = GMethod.conversionCash (getRewardList (index) [getRewardList(index).Count - 1]);
	}

	/// <summary>
	/// Returns the XML count whenever it is positive, otherwise the 7 built-in bounds. A non-empty
	/// XML list therefore fully decides how many rows exist.
	/// </summary>
	public static int getRewardListCount() {
		int defineCount = cs_xml_data.getInstance.getClubRankRewardList ().Count;
		if (defineCount > 0) {
			return defineCount;
		}

		return rankBounds.Count;
	}

	/// <summary>
	/// Lookup order is XML entry, then built-in entry, then (0,0) for a negative or too-large
	/// index. Example: with 3 XML entries, index 5 returns the built-in 26~50.
	/// </summary>
	public static RankBound getRankBound(int index) {
		if (index >= 0 &&
			cs_xml_data.getInstance.getClubRankRewardList ().Count > index)
		{
			cs_club_rank_reward_data_xml xe = cs_xml_data.getInstance.getClubRankRewardList () [index];
			return new RankBound (xe.RankMin, xe.RankMax);
		}

		if (index >= 0 &&
		    rankBounds.Count > index) 
		{
			return rankBounds [index];
		}

		return new RankBound (0, 0);
	}

	/// <summary>
	/// Uses the same order as getRankBound, but an index outside both lists returns the last
	/// built-in row instead of an empty result. Without XML data, index 9 or -1 yields the 200000
	/// to 5000000 row.
	/// </summary>
	public static List<long> getRewardList(int index) {
		if (index >= 0 &&
			cs_xml_data.getInstance.getClubRankRewardList ().Count > index)
		{
			cs_club_rank_reward_data_xml xe = cs_xml_data.getInstance.getClubRankRewardList () [index];
			// Returns the XML entry's own RewardVarieties list object.
			return xe.RewardVarieties;
		}

		if (index >= 0 &&
		    rewardList.Count > index) {
			return rewardList [index];
		}

		return rewardList [rewardList.Count - 1];
	}
}
