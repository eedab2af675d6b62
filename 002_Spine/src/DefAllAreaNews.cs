using System;
using UnityEngine;

/// <summary>
/// The news type ids and the weights below are two separate numbering schemes; GetWeight maps from
/// the first to the second.
/// </summary>
class DefAllAreaNews
{
    // loadnewsmsg 和 notify.news都用到:只要是新消息加on demand
    public const UInt32 NEWS_ALLAREA_GAMEID_4_ALL_AREA = 0; // 全域news

    // 滾動字
    // loadnewsmsg 和 notify.news都用到:只要是新消息加on demand
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_IMMEDIATELY = 1;	// 立即消息

    // loadnewsmsg 和 notify.news都用到:只要是新消息加on demand
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_COPPER_BIGWIN = 2;
    /// <summary>
    /// The entries with the PLAYEREA spelling (29 to 33 and 43) belong to the same sequence and
    /// must keep that spelling wherever they are referenced.
    /// </summary>
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SILVER_BIGWIN = 3;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_GOLD_JACKPOT = 4;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_PLATIUM_MEGAWIN = 5;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_BLUE7 = 6;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_RED7 = 7;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_RESULT = 8;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_WINNER = 9;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_CD = 10;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_PACHISLOT_SUPER_BONUS = 11;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_JP = 12;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_WINNER = 13;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SPECIAL = 14;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_FIRST = 15;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SECOND = 16;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_HIDE = 17;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_JP = 18;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_BIGWIN = 19;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LUCKY_BOX = 20;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MONOPOLY_CJP = 21;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MONOPOLY_DJP = 22;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_PANDA = 23;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BOSS_REWARD = 24;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_01 = 25;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_02 = 26;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_03 = 27;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MJBINGO = 28;
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_MEGAWIN = 29;
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_INFISH = 30;
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_JACKPOT = 31;
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_BIGWIN = 32;
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_XIANGQIMJ = 33;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_04 = 34;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_05 = 35;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSTEAM_TIME = 36;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSPLAYER_TIME = 37;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSTEAM_DAILY = 38;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSPLAYER_DAILY = 39;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_FREELIGHT = 40;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_TRAIN = 41;
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_MACHINE_JP = 42;
    /// <summary>
    /// This is the highest news type. A new type is handed to GetWeight as NEWS_WEIGHT_NONE until
    /// it gets a case there.
    /// </summary>
    public const UInt32 NEWS_ALLAREA_PLAYEREA4TYPE_FISH2_FISH = 43;


    /// <summary>
    /// A larger weight means a higher priority. IGNORED (-1) is lower than NONE (0), so it sorts
    /// below unmapped types.
    /// </summary>
    public const int NEWS_WEIGHT_IGNORED = -1;
    public const int NEWS_WEIGHT_NONE = 0;
    public const int NEWS_WEIGHT_1 = 1;
    public const int NEWS_WEIGHT_2 = 2;
    public const int NEWS_WEIGHT_3 = 3;
    public const int NEWS_WEIGHT_4 = 4;
    /// <summary>
    /// Returns the priority for a news type. Any value without a case, including 0 (global news)
    /// and any future type, falls through to NEWS_WEIGHT_NONE.
    /// </summary>
    public static int GetWeight(UInt32 NewsAreaType)
    {
        switch (NewsAreaType) {
        // Weight 4 is the top tier: immediate messages and lottery result and winner news.
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_IMMEDIATELY://1
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_RESULT://8
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_WINNER://9
            return NEWS_WEIGHT_4;

        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_GOLD_JACKPOT://4
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_PLATIUM_MEGAWIN://5
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_JP://12
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SPECIAL://14
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_HIDE://17
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_JP://18
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_MEGAWIN://29
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_MACHINE_JP://42
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_FISH2_FISH://43
            return NEWS_WEIGHT_3;

        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_BLUE7://6
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_RED7://7
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_PACHISLOT_SUPER_BONUS://11
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_LUCKY_BOX://20
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MONOPOLY_CJP://21
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MONOPOLY_DJP://22
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_PANDA://23
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_BOSS_REWARD://24
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_01://25
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_02://26
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_03://27
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MJBINGO://28
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_JACKPOT://31
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_XIANGQIMJ://33
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_04://34
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MACHINE_JP_05://35
        // The union and Mario cases (36 to 41) have no trailing number comment, but they are still
        // weight 2.
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSTEAM_TIME:
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSPLAYER_TIME:
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSTEAM_DAILY:
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_UNIONSPLAYER_DAILY:
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_FREELIGHT:
        case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_MARIO_TRAIN:
            return NEWS_WEIGHT_2;

		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_COPPER_BIGWIN://2
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_SILVER_BIGWIN://3
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_CD://10
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_WINNER://13
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_FIRST://15
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SECOND://16
		case DefAllAreaNews.NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_BIGWIN://19
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_BIGWIN://32
            return NEWS_WEIGHT_1;

        // Only type 30 is marked as ignored, which keeps it apart from unmapped types that get
        // weight 0.
        case DefAllAreaNews.NEWS_ALLAREA_PLAYEREA4TYPE_FISHHUNTER_INFISH://30
            return NEWS_WEIGHT_IGNORED;
        }

        return NEWS_WEIGHT_NONE;
    }
};
