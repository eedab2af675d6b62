/// <summary>
/// Its jackpot update code equals PlayInfoSubject's set-jackpot code.
/// </summary>
public class GameInfoEvent
{
	public const int UpdateJPValue = PlayInfoSubject.NotifyKind_SetJackpot;
}
