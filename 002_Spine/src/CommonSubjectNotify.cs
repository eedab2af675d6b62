/// <summary>
/// CommonSubject code sent when the monopoly table is left: the same leave-game code the monopoly
/// UI sends (1037).
/// </summary>
public class CommonSubjectNotify
{
	public const int MONOPOLY_QUIT = CommonSubject.NotifyKind_BackToLobby;
}
