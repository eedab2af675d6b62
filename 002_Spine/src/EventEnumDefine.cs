/// <summary>
/// GameStateSubject codes of the pachislot wins.
/// </summary>
public class EventEnumDefine
{
	public const int HugeProfitBegin = GameStateSubject.NotifyKind_BigWin;
	public const int MegaProfitBegin = GameStateSubject.NotifyKind_MegaWin;
	public const int JackpotProfitBegin = GameStateSubject.NotifyKind_Jackpot;
}
