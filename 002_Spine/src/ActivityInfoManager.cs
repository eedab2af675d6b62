/// <summary>
/// Activity numbers of the bottom bar buttons: the ActivityDef ids, and the activities the server
/// adds after them.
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
        public const int FS_COIN = ActivityDef.ACT_NUM;
        public const int FS_SILVER = ActivityDef.ACT_NUM + 1;
    }
}
