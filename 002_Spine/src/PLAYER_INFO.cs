/// <summary>
/// Maps player level and money onto PlayInfoSubject notification codes.
/// </summary>
public enum PLAYER_INFO
{
	LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel,
	MONEY = PlayInfoSubject.NotifyKind_SetMoney,
}
