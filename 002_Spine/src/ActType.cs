/// <summary>
/// Slot action types of cs_game_control (DefSlot.SLOTS_ACT_TYPE_*).
/// </summary>
public enum ActType
{
	ACT_SLOTS_JOIN = DefSlot.SLOTS_ACT_TYPE_JOIN_GAME,
	ACT_SLOTS_BONUS = DefSlot.SLOTS_ACT_TYPE_FINISH_BONUS_GAME,
}
