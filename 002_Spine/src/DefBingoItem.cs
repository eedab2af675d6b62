//道具ID定義
class DefBingoItem
{
    /// <summary>
    /// Item grades 1 and 2 take the same numbers as STAR and EXP below, so keep a grade apart from
    /// an item kind.
    /// </summary>
    public const int BASIC = 1;
    public const int VALUABLE = 2;

    //道具ID定義----道具種類
    public const int NONE = 0;        //NONE
    /// <summary>
    /// Item kinds (1 to 9) and reward types (0 to 6) are separate numberings. EXP is kind 2 but
    /// reward type 1, and MONEY is kind 4 but reward type 2, so never pass one where the other is
    /// expected.
    /// </summary>
    public const int STAR = 1;        //一般星星*1
    public const int EXP = 2;        //EXP加倍*2
    public const int DOUBLE_STAR = 3;        //星星加倍*2
    public const int MONEY = 4;        //增加水果幣
    public const int NON_COLD_DOWN = 5;        //NON-COLD DOWN
    public const int BINGO_NUMBER = 6;        //換ABCDEF的亊件
    public const int HELPER = 7;        //2聯賓果加強器
    public const int THREE_STAR = 8;        //三聯賓果星星
    public const int THREE_MONEY = 9;        //三聯水果幣

    //道具ID定義----獎勵類型
    public const int TYPE_NONE = 0;        //NONE
    public const int TYPE_EXP = 1;        //EXP加倍
    public const int TYPE_MONEY = 2;         //增加水果幣
    public const int TYPE_STAR = 3;        //增加星星
    public const int TYPE_BINGO_NUMBER = 4;        //換ABCDEF的亊件
    public const int TYPE_CD_END = 5;        //CD結束
    public const int TYPE_HINT = 6;        //提示

    /// <summary>
    /// Target id for a special reward. Here 1 means coins, which is neither MONEY (4) nor
    /// TYPE_MONEY (2).
    /// </summary>
    public const int ITEM_TYPE_DATA_MONEY = 1;      //特殊獎勵對象:金幣
}


/// <summary>
///  功能列表
/// </summary>
class DefActivityList
{
    /// <summary>
    /// 每日任務數量
    /// </summary>
    public const int DAILYQUEST         = 0;
    /// <summary>
    /// 每日登入數量
    /// </summary>
    public const int DAILYLOGIN         = 1;
    /// <summary>
    /// 每日存錢數量
    /// </summary>
    public const int DAILYBANK          = 2;
    /// <summary>
    /// 每日等級比倉數量
    /// </summary>
    public const int LEVELBANK          = 3;
    /// <summary>
    /// 每日問卷調查數量
    /// </summary>
    public const int GATHERINFORMATION  = 4;
    /// <summary>
    /// 每日排行比賽數量
    /// </summary>
    public const int DAILYRANK          = 5;
    /// <summary>
    /// 反賭金數量
    /// </summary>
    public const int MONEYREBOUND       = 6;
    /// <summary>
    /// 進入下一級的獎勵
    /// </summary>
    public const int BONUSWHEEL         = 7;
    /// <summary>
    /// 幸运箱兑奖
    /// </summary>
    public const int LUCKYBOX = 8;

    /// <summary>
    /// BOSS血戰
    /// </summary>
    public const int BOSS             = 9;

    /// <summary>
    /// 月度大禮包
    /// </summary>
    public const int MONTHLYCARD = 10;
}

/// <summary>
/// 功能活動
/// </summary>
class DefActivity
{
    /// <summary>
    /// (月度大礼包)状态变更
    /// </summary>
    public const int MonthlyCardState = 1;
    /// <summary>
    /// (月度大礼包)已支付
    /// </summary>
    public const int MonthlyCardPayment = 2;
    /// <summary>
    /// (月度大礼包)获取领取奖励资格(当日是否已经领取)
    /// </summary>
    public const int MonthlyCardQualification = 3;
}
/// <summary>
/// 金库
/// </summary>
class DefBank
{
    /// <summary>
    /// 狀態列表的數量
    /// </summary>
    public const int stateMaxNum = 7;
}
/// <summary>
/// 問卷調查
/// </summary>
class DefGatherinformation
{
    /// <summary>
    /// 戳章是否啟用
    /// </summary>
    public static bool ISACTIVE=false;
    /// <summary>
    /// 問卷是否啟用
    /// </summary>
    public static bool ISOPEN;
}
/// <summary>
/// Daily quest destinations 0 to 9. Default is 0, so an int field that was never set reads as
/// Default.
/// </summary>
class DefDailyQuestTo
{
    public const int Default        = 0;
    public const int To_Slot        = 1;
    public const int To_Vip_Slot    = 2;
    public const int To_Club        = 3;
    public const int To_CoinBank    = 4;
    public const int To_AddFriend   = 5;
    public const int To_SendGift    = 6;
    public const int To_Payment     = 7;
    public const int To_BindFB      = 8;
    public const int To_BindPhone   = 9;
}
/// <summary>
/// Horse racing bet areas are numbered from 1, not 0.
/// </summary>
class DefHorseRacingArea
{
    /// <summary>
    /// 區域1
    /// </summary>
    public const int PLAYAREA_BET_1 = 1;

    /// <summary>
    /// 區域2
    /// </summary>
    public const int PLAYAREA_BET_2 = 2;
}
/// <summary>
/// 每日排行
/// </summary>
class DefDailyRank
{
    // The states below under the names of the daily rank window.
    public const int NORMAL = ST_NORMAL;
    public const int START = ST_GETABLE_REWARD_NORMAL;
    public const int FINISH_NO_REWARD = ST_END;
    public const int FINISH_HAVE_REWARD = ST_END_GETABLE_REWARD;
    public const int FINISH_1600 = ST_GETABLE_REWARD;
    public const int FINISH_GOT_REWARD = ST_GOT_REWARD;
    public const int NO_FINISH = ST_RANK_OUTSIDE;
    public const int NO_PLAYER = ST_NOT_RANKED;

    /// <summary>
    /// 昨日排行
    /// </summary>
    public const int YESTERDAY  = 0;

    /// <summary>
    /// 今日排行
    /// </summary>
    public const int TODAY      = 1;

    /// <summary>
    /// 活動正常進行中
    /// </summary>
    public const int ST_NORMAL=0; 

    /// <summary>
    /// 活動結束
    /// </summary>
    public const int ST_END = 1;

    /// <summary>
    /// 活動結束,可領獎
    /// </summary>
    public const int ST_END_GETABLE_REWARD = 3;

    /// <summary>
    /// 活動正常進行中可領獎
    /// </summary>
    public const int ST_GETABLE_REWARD_NORMAL = 2;

    /// <summary>
    /// 尚未領獎
    /// </summary>
    public const int ST_GETABLE_REWARD = 4;

    /// <summary>
    /// 己領獎
    /// </summary>
    public const int ST_GOT_REWARD = 5;

    /// <summary>
    /// 無排名
    /// </summary>
    public const int ST_RANK_OUTSIDE = 6;

    /// <summary>
    /// 玩家初始化
    /// </summary>
    public const int ST_NOT_RANKED = 7;
}

/// <summary>
/// 有關Castle遊戲的動作行為定義
/// </summary>
class ActTypeMonopoly
{
    /// <summary>
    /// 未知動作
    /// </summary>
    public const int MNPL_ACT_TYPE_NONE = 0;

    /// <summary>
    /// 玩家擲骰子，角色依骰子數向前移動
    /// </summary>
    public const int MNPL_ACT_TYPE_ROLL_DICE = 1;

    /// <summary>
    /// 玩家於自有地產蓋房子
    /// </summary>
    public const int MNPL_ACT_TYPE_BUILD = 2;

    /// <summary>
    /// 玩家賣掉擁有地產
    /// </summary>
    public const int MNPL_ACT_TYPE_SELL = 3;

    /// <summary>
    /// 玩家選擇撲克牌
    /// </summary>
    public const int MNPL_ACT_TYPE_SEL_MAP = 4;

    /// <summary>
    /// Monopoly action codes continue from SEL_MAP with no gaps; add new actions after BUY instead
    /// of renumbering.
    /// </summary>
    public const int MNPL_ACT_MONOPOLY_AUTO = 5;

    public const int MNPL_ACT_MONOPOLY_REWARD = 6;

    public const int MNPL_ACT_MONOPOLY_GET_ORDER = 7;

    public const int MNPL_ACT_MONOPOLY_USE_CARD = 8;

    public const int MNPL_ACT_MONOPOLY_REPLAY = 9;

    public const int MNPL_ACT_MONOPOLY_BUY = 10;
}

/// <summary>
/// 大富翁獨立音檔
/// </summary>
class AudioDefMonopoly
{
    /// <summary>
    /// Board game sound names au_mono_01 to au_mono_28. SOUND_SLOT_ROLL uses an au_sl name instead.
    /// The two MUSIC_ values are ints, not names.
    /// </summary>
    public const string SOUND_MOVE = "au_mono_01";
    public const string SOUND_CHANCE = "au_mono_02";
    public const string SOUND_DESTENY = "au_mono_03";
    public const string SOUND_GOOD_CARD = "au_mono_04";
    public const string SOUND_BAD_CARD = "au_mono_05";
    public const string SOUND_CARD_OUT = "au_mono_06";
    public const string SOUND_LAP = "au_mono_07";
    public const string SOUND_OWNERSHIP = "au_mono_08";
    public const string SOUND_INVEST = "au_mono_09";
    public const string SOUND_BUILD = "au_mono_10";
    public const string SOUND_DESTROY = "au_mono_11";
    public const string SOUND_EXPLODE = "au_mono_12";
    public const string SOUND_STORM = "au_mono_13";
    public const string SOUND_RAINBOW = "au_mono_14";
    public const string SOUND_UP_LOOP = "au_mono_15";
    public const string SOUND_LOSE = "au_mono_16";
    public const string SOUND_WIN = "au_mono_17";
    public const string SOUND_CHEST = "au_mono_18";
    public const string SOUND_DRAW = "au_mono_19";
    public const string SOUND_SPIN = "au_mono_20";
    public const string SOUND_JP = "au_mono_21";
    public const string SOUND_DJP = "au_mono_22";
    public const string SOUND_CJP = "au_mono_23";
    public const string SOUND_FLY_CHIP = "au_mono_24";
    public const string SOUND_ALERT = "au_mono_25";
    public const string SOUND_JP_LONG = "au_mono_26";
    public const string SOUND_DJP_LONG = "au_mono_27";
    public const string SOUND_CJP_LONG = "au_mono_28";
    public const string SOUND_SLOT_ROLL = "au_sl_02";
    /// <summary>
    /// 背景音樂慢速
    /// </summary>
    public const int MUSIC_BG_SLOW = 101;
    /// <summary>
    /// 背景音樂快速
    /// </summary>
    public const int MUSIC_BG_FAST = 102;
}

/// <summary>
/// Activity ids run 0 to 21. ACT_NUM (22) is one past the last id, so it can size arrays indexed by
/// activity id. A new activity needs the next id and ACT_NUM raised by one.
/// </summary>
public class ActivityDef
{
    /// <summary>
    /// 沒有活動
    /// </summary>
    public const int ACT_NONE               = 0;

    /// <summary>
    /// 搶大獎集點
    /// </summary>
    public const int ACT_BIGWINCOLLECT      = 1;

    /// <summary>
    /// V1V2V3每天領錢
    /// </summary>
    public const int ACT_VIPRANKUPBOUNS     = 2;

    /// <summary>
    /// 發財樹
    /// </summary>
    public const int ACT_FORTUNETREE        = 3;

    /// <summary>
    /// 每日任務
    /// </summary>
    public const int ACT_DAILYQUEST         = 4;

    /// <summary>
    /// 轉輪
    /// </summary>
    public const int ACT_WHEEL              = 5;

    /// <summary>
    /// 暴富箱
    /// </summary>
    public const int ACT_RICHCASHBOX        = 6;

    /// <summary>
    /// 升級快手
    /// </summary>
    public const int ACT_LEVELFUND          = 7;

    /// <summary>
    /// 問卷調查
    /// </summary>
    public const int ACT_GETINFORMATION     = 8;

    /// <summary>
    /// 拉霸大戦
    /// </summary>
    public const int ACT_GAMBLEGODFIGHT     = 9;

    /// <summary>
    /// 每日累積3次儲值活動
    /// </summary>
    public const int ACT_PAYACCUMULATE      = 10;

    /// <summary>
    /// 幸福袋
    /// </summary>
    public const int ACT_LUCKYBOX           = 11;

    /// <summary>
    /// 小豬金庫-常態
    /// </summary>
    public const int ACT_COINBANK_NORMAL    = 12;

    /// <summary>
    /// 月度大禮包
    /// </summary>
    public const int ACT_MONTHLY_CARD       = 13;

    /// <summary>
    /// 公會暨玩家BOSS血戰
    /// </summary>
    public const int ACT_BOSS_WAR           = 14;

    /// <summary>
    /// 好友回歸翻牌
    /// </summary>
    public const int ACT_VETERAN_WHEEL      = 15;

    /// <summary>
    /// 狂歡轉輪活動
    /// </summary>
    public const int ACT_CARNIVAL_WHEEL     = 16;

    /// <summary>
    /// 公會大作戰
    /// </summary>
    public const int ACT_UNIONSBATTLE       = 17;

    /// <summary>
    /// 新人簽到
    /// </summary>
    public const int ACT_LOGIN_BONUS_BEGINNER= 18;

    /// <summary>
    /// 活動簽到
    /// </summary>
    public const int ACT_LOGIN_BONUS_ACTIVITY= 19;

    /// <summary>
    /// 回流簽到
    /// </summary>
    public const int ACT_LOGIN_BONUS_HOMECOMING= 20;

    /// <summary>
    /// 彈珠活動
    /// </summary>
    public const int ACT_MARBLES = 21;

    /// <summary>
    /// 總數
    /// </summary>
    public const int ACT_NUM                = 22;

    /// <summary>
    /// Returns the UI bundle names an activity needs, or null. Null is also returned for ids with
    /// no case, such as ACT_NONE, ACT_DAILYQUEST and ACT_BOSS_WAR, so callers need a null check.
    /// Each call builds a new array.
    /// </summary>
    public static string[] GetBundleNames(int actId)
    {
        switch(actId)
        {
            // 搶大獎集點: the scratch atlas of the activity's theme (param 1), as cs_ngui_activity binds it
            case ActivityDef.ACT_BIGWINCOLLECT:
                return new string[] { ActivityManager.ATLAS_NAME_SCRATCH + cs_xml_data.getInstance.getActDataFormID(actId).getParam1 };
            // 小豬金庫-常態
            case ActivityDef.ACT_COINBANK_NORMAL:
            // 發財樹
            case ActivityDef.ACT_FORTUNETREE:
                // The coin bank and the fortune tree share one pair of bundles, so either activity
                // loads both.
                return new string[] { "coinbank_2dui", "fortunetree_2dui" };
            // 轉輪
            case ActivityDef.ACT_WHEEL:
                // Both wheels use dailylogin_2dui, but only the daily login wheel also loads the
                // animation bundle.
                return new string[] { "dailylogin_2dui", "dailylogin_ani_2dui" };
            //個人排行賽
            case ActivityDef.ACT_GAMBLEGODFIGHT:
                return new string[] { "dailyrank_2dui" };
            //反賭金大放送
            case ActivityDef.ACT_PAYACCUMULATE:
                return new string[] { "moneyrebound_2dui" };
            //幸福袋
            case ActivityDef.ACT_LUCKYBOX:
                return new string[] { "luckybox_2dui" };
            //月度大禮包
            case ActivityDef.ACT_MONTHLY_CARD:
                return new string[] { "monthlycard_2dui" };
            //好友回歸
            case ActivityDef.ACT_VETERAN_WHEEL:
                return new string[] { "dailylogin_2dui" };
            //狂歡轉輪活動
            case ActivityDef.ACT_CARNIVAL_WHEEL:
                return new string[] { "wheelcarnival_2dui" };
            //公會大作戰
            case ActivityDef.ACT_UNIONSBATTLE:
                return new string[] { "unionsbattle_ingame_2dui", "unionsbattle_ingame2_2dui", "unionsbattle_reward_2dui", "unionsbattle_rewardbg_2dui", "unionsbattle_top_2dui" };
            //活動簽到
            case ActivityDef.ACT_LOGIN_BONUS_ACTIVITY:
            // All three login bonus kinds return null, the same result as an unknown id.
            case ActivityDef.ACT_LOGIN_BONUS_BEGINNER:
            case ActivityDef.ACT_LOGIN_BONUS_HOMECOMING:
                return null;
            //彈珠活動
            case ActivityDef.ACT_MARBLES:
                // marbles_clips is the only bundle name here without the _2dui suffix.
                return new string[] { "marbles_2dui", "marbles_bg_2dui", "marbles_clips" };
        }
        return null;
    }
}
