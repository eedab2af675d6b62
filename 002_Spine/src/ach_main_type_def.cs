/// <summary>
/// Achievement main types as the achievement file numbers them; the client keeps only the rows
/// of these types. THE_ACHI_SLOT_MACHINE is the slot group of cs_achievement_def (6, with slot
/// themes 6001 and up), the two slot-range types are compared after dividing by 1000, and the
/// quest-only types use numbers cs_achievement_def leaves free (3, 5, 8, 9 and 19 up).
/// </summary>
public class ach_main_type_def
{
    public const int FISHING_GOD_SELECTION = 3;         // 新手任務 (quests only)
    public const int EVENT_TIME_LIMIT = 5;              // 限時事件
    public const int THE_ACHI_SLOT_MACHINE = cs_achievement_def.ACHI_MAIN_TYPE_SLOTS;
    public const int PERFORMANCE_COMPETITION = 8;       // 排行榜
    public const int THE_FB_SHARE_ACHI_SLOT = 9;        // Fb分享機台
    public const int THE_ACHI_SLOT_RANDOM_MACHINE = 19;
    public const int THE_FEATURE_EVENT_MALL = 20;
    public const int DAILY_RANK = 21;
    public const int FISH_HUNTER_COMPETITION = 22;
    public const int FISH_HUNTER_SETTLEMENT = 23;
    public const int BOSS_RACE = 24;
    public const int CHATROOM_VIP_LEVEL = 25;
    public const int UNLOCK_FISH_CANON = 26;
    public const int FACEBOOK_COMMENT = 27;
    public const int X2_TO_NEWBIE = 28;
    public const int X2_FRIENDS_ARRIVAL_50 = 29;
}
