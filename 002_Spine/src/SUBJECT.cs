/// <summary>
/// CommonSubject codes sent by cs_main.
/// </summary>
public class SUBJECT
{
	public const int JP_WIN_CONGRATULATION = 4406;
	// A player's profile (PLAYERINFO, PLAYER_CLUB_INFO) for the player info panel, which listens to it as UserBaseInfo.
	public const int PLAYER_INFO_CALLBACK = CommonSubject.NotifyKind_OnReturnBaseInfo;
	public const int FEED_BACK_BULLETIN = 4408;
	public const int BANK_CLOSE = 4409;
	public const int VIP_CLOSE = 4410;
}
