/// <summary>
/// Auto-spin skip kinds of the bonus games.
/// </summary>
public enum EnumBonusGameType
{
	BONUSGAME_Crazy_Farm = DefAutoSpinSkipID.TYPE_BOUNSGAME_WAIT_PLAY,
}
