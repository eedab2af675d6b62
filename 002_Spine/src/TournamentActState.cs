/// <summary>
/// States of the lucky star tournament.
/// </summary>
public enum TournamentActState
{
	READY = 0,
	COUNTING = 1,
	RUN = 2,
	OVERTIME = 3,
}
