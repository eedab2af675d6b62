/// <summary>
/// Event codes for the avatar id and for coin updates in player info.
/// </summary>
public class PlayInfoEvent
{
	public const int IDAvatar = 4483;
	public const int Coin = PlayInfoSubject.NotifyKind_SetMoney;
}
