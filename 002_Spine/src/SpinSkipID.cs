/// <summary>
/// Auto-spin skip kinds of the five-card poker table (DefAutoSpinSkipID).
/// </summary>
public class SpinSkipID
{
	public const int gameHomeFullScreen = DefAutoSpinSkipID.TYPE_BIG_WIN;
	public const int gameCoinReward = DefAutoSpinSkipID.TYPE_MEGA_WIN;
	public const int googlePlayAPK = DefAutoSpinSkipID.TYPE_JACKPOT;
	public const int pressStart = DefAutoSpinSkipID.TYPE_SKIP_MENU_IN_GAME_5PK;
	public const int nguiMessage = DefAutoSpinSkipID.TYPE_SKIP_MENU_IN_GAME;
}
