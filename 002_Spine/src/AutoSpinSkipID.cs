/// <summary>
/// Auto-spin skip kinds of the nine-square machines (DefAutoSpinSkipID).
/// </summary>
public enum AutoSpinSkipID
{
	FREESPIN_START = DefAutoSpinSkipID.TYPE_FEVER_SPIN_END,
	FREESPINNING_REWARD = DefAutoSpinSkipID.TYPE_WAGER,
	FREESPIN_END = DefAutoSpinSkipID.TYPE_FREE_SPIN_END,
	BONUSGAME_START = DefAutoSpinSkipID.TYPE_BOUNSGAME_WAIT_PLAY,
	BONUSGAME_END = DefAutoSpinSkipID.TYPE_BOUNSGAME_WAIT_END,
	POINTMAX = DefAutoSpinSkipID.TYPE_SKIP_MENU_IN_GAME,
}
