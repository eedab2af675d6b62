/*
 * Names the XML data files as string constants, grouped by feature: general lobby and slot data,
 * pachislot, bingo, boss, fish hunter, the FH2 set and slot wheel data. The class holds no state
 * or logic, only these names.
 */
using UnityEngine;

public class cs_xml_defines
{
    /// <summary>
    /// Each value is a C# const, so the string is copied into the code compiled against it;
    /// changing a value needs that code to be rebuilt.
    /// </summary>
    public const string UPDATE = "update.xml";
    public const string ITEM = "item.xml";
    public const string ACHIEVEMENT = "achievement.xml";
    public const string SLOTS = "slots.xml";
    public const string LEVEL = "level.xml";
    public const string VIP = "vipfactor.xml";
    public const string STRING = "string.xml";
    public const string ACTIVITY = "activity.xml";
    public const string THEMES = "themes.xml";
    public const string TOURNAMENT_PRIZE = "tournamentprize.xml";
    public const string TOURNAMENT_OVER_RALL_PRIZE = "tournamentoverallprize.xml";
    public const string TOURNAMENT_DATA = "tournamentdata.xml";
    public const string VIPCHANGESHOW = "changeshow.xml";
    public const string CHATFILTER = "chatfilter.xml";
    public const string LOTTERY_COMBO = "lotterycombo.xml";
    public const string LOTTERY_INFO = "lotteryinfo.xml";
    public const string COINBANK_ACTIVITY = "coinbank_activity.xml";
    public const string CLUB_SETTING = "clubsetting.xml";
    public const string CLUB_RANK_REWARD = "clubrankreward.xml";
    /// <summary>
    /// Pachislot files, one for each kind of pachislot data.
    /// </summary>
    public const string PACHISLOTMOVIE = "pachislot_gameflow.xml";
    public const string PACHISLOTLIGHT = "pachislotlight.xml";
    public const string PACHISLOTREWARD = "pachislot_reward.xml";
    public const string PACHISLOTSYMBOL = "pachislot_symbol.xml";
    public const string PACHISLOTSOUND = "pachislotsound.xml";
    /// <summary>
    /// Bingo files; the names do not all follow one pattern, so each must be kept exactly as given.
    /// </summary>
    public const string BINGO_GROUP_INFO = "bingo_info.xml";
    public const string BINGO_LINE = "bingoline.xml";
    public const string BINGO_ITEM_PACK = "bingo_item_pack.xml";
    public const string BINGO_ITEM_TYPE = "bingo_item_type.xml";
    public const string INVESTMENTREWARD = "investmentreward.xml";
    public const string SCRATCH = "scratch.xml";
    public const string SLOT_ANIMATION_SETTING = "slot_animation_setting.xml";
    public const string SLOT_ANIMATION_PLAY = "slot_animation_play_mobile.xml";
    public const string LOBBY = "main_lobby.xml";
    public const string OTHERGAME_LOBBY = "othergame_lobby.xml";
    public const string DAILYQUEST = "dayquizsetting.xml";
    public const string HORSE_DATA = "horse_data.xml";
    public const string DAILY_RANK = "dailyboard.xml";
    public const string DAILY_RANK_ICON = "dailyboardicon.xml";
    public const string BET_SETTING = "betsetting.xml";
    public const string ITEMCARD = "itemcard.xml";
    public const string WHEEL_REWARD = "wheelreward.xml";
    public const string LUCKBOXSETTING = "luckyboxsetting.xml";
    public const string LUCKYBOX = "luckybox.xml";
    /// <summary>
    /// Boss settings, animation settings and overall prize files.
    /// </summary>
    public const string BOSS_SETTING = "boss_setting.xml";
    public const string BOSS_ANIM_SETTING = "boss_animation_setting.xml";
    public const string BOSS_OVERALL_PRIZE = "bossoverallprize.xml";
    public const string MJBINGO_DATA = "mjbingo.xml";

    /// <summary>
    /// Fish hunter files: general settings, fish, bet and skill data.
    /// </summary>
    public const string FISHHUNTER = "fishhunter.xml";
    public const string FISHHUNTER_FISH = "fishhunter_fish.xml";
    public const string FISHHUNTER_BET = "fishhunter_bet.xml";
    public const string FISHHUNTER_SKILL = "fishhunter_skill.xml";
    public const string XIANGQI_MJ_DATA = "xiangqimj.xml";
    public const string DISCOUNT_PURCHASE = "discount_purchase.xml";
    public const string AVATER_FRAME = "avater_frame.xml";
    public const string COMMON_RESOURCE = "com_res_object.xml";
    /// <summary>
    /// FH2 files, covering bullet bets, fish, paths, cards, the prob item file and themes.
    /// </summary>
    public const string FH2_BET = "fish2_bullet_bet.xml";
    public const string FH2_FISH = "fish2_fish.xml";
    public const string FH2_PATH = "fish2_path.xml";
    public const string FH2_CARD = "fish2_card.xml";
    public const string FH2_GACHA_ITEM = "fhis2_prob_item.xml";
    public const string FH2_THEME = "fish2_theme.xml";

    /// <summary>
    /// Slot wheel and machine icon odds data.
    /// </summary>
    public const string SLOT_WHEEL_DATA = "slot_wheel_data.xml";
    public const string MACHINE_ICON_ODDS_DATA = "machine_icon_odds_data.xml";
}
