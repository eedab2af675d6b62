/// <summary>
/// Slot action and GameStateSubject codes of the three kingdoms heroes slot.
/// </summary>
public enum GAME_STATE
{
	GAME_PLAYER_RESULT = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE,
	GAME_PLAYER_HOT_JACKPOT = 4458,
	GAME_PLAYER_HOT_JACKPOT_STOP = 4459,
}
