/// <summary>
/// Seats of a Mario table.
/// </summary>
public enum DefPlayerLimitFixedValue
{
	PLAYER_LIMIT = 5,
}
