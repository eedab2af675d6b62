/// <summary>
/// Codes of the Mario table: activities, seat and score notices, and the first big win message id.
/// </summary>
public class FResultEvent
{
    public enum BossState
    {
        Start = 14,
    }

    public enum TableUnionsBattleState
    {
        UnionsBattleStatus = 17,
    }

    public enum CallClientDirective
    {
        SetSeatIDView = PlayInfoSubject.NotifyKind_SetMainLevel,
        ShowScore = PlayInfoSubject.NotifyKind_SetMoney,
        MainScoreUpdate = GameStateSubject.NotifyKind_SpinFinish,
    }

    public enum SlotDirective
    {
        SetOtherSeatIDView = InGameTableSubject.NotifyKind_JoinTable,
    }

    // Win message ids from here on are big wins (61 big win, 62 jackpot, 65 mega win, 108 grand).
    public enum DefBigWinType
    {
        SMALL_WIN = MessageId.TypeBigWin,
    }
}
