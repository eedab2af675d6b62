/// <summary>
/// Room tag field (bits 8-11) of the join request; roulette and blackjack join the common room.
/// </summary>
public enum RoomTag
{
	Intermediate = GameConfig.AREA_IN_COMMON,
}
