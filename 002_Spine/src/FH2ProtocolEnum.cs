/// <summary>
/// Fish hunter 2 event names dispatched through FH2Event, numbered after FH2Event's own events.
/// </summary>
public class FH2ProtocolEnum
{
    public const int KillShowMasterPrize = 301;
    public const int ShowKillFishMoney = 302;
    public const int PlayBossMarquee = 303;
    public const int SpecialShootRangeFire = 304;
}
