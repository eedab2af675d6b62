/// <summary>
/// Codes of the xiangqi mahjong table; CLOSE and CONFIRM are the first entry of a download message.
/// </summary>
public class NoticeType
{
	public const int CLOSE = 0;
	public const int CONFIRM = 1;
	public const int GameState = LobbyTableSubject.NotifyKind_SetTableVisible;	// opens the lobby table whose id follows
	public const int GetWinnerLst = 4470;
	public const int Spin = GameStateSubject.NotifyKind_XiangqiMJ_AutoNextSpin;
	public const int PlayerLV = PlayInfoSubject.NotifyKind_SetMainLevel;
	public const int PlayerMoney = PlayInfoSubject.NotifyKind_SetMoney;
}
