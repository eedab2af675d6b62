/// <summary>
/// Message ids of the nine-square settlement and kick messages.
/// </summary>
public enum MongolianSetType
{
	EVENT_SETTLEMENT_TABLE = 129,
	EVENT_FREE_SHOW_RESULT_ANIME = 130,
	EVENT_KICK_TABLE = 131,
}
