/// <summary>
/// PlayInfoSubject codes under the names of the nine-square seats (net id, level, exp / net id, gold).
/// </summary>
public class PlayInfoNoty
{
	public const int SET_BET_NUM = PlayInfoSubject.NotifyKind_SetMainLevel;
	public const int CHANGE_GOLD = PlayInfoSubject.NotifyKind_SetMoney;
}
