/// <summary>
/// Activity numbers of the bottom bar buttons (ActivityDef ids); the free-spin button opens the
/// daily login wheel or the returning player's wheel, whose free spins these are.
/// </summary>
public class ActivityInfoManager
{
    public static class EAct
    {
        public const int LUCKYBOX = ActivityDef.ACT_LUCKYBOX;
        public const int BOSS = ActivityDef.ACT_BOSS_WAR;
        public const int UNIONS_BATTLE = ActivityDef.ACT_UNIONSBATTLE;
        public const int MARBLES = ActivityDef.ACT_MARBLES;
        public const int DAILYRANK = ActivityDef.ACT_GAMBLEGODFIGHT;
        public const int MONEYREBOUND = ActivityDef.ACT_PAYACCUMULATE;
        public const int FS_COIN = ActivityDef.ACT_WHEEL;
        public const int FS_SILVER = ActivityDef.ACT_VETERAN_WHEEL;
    }
}
