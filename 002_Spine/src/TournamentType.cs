/// <summary>
/// Tournament kinds, with SLOT as 1 and PERSONAL as 0.
/// </summary>
public enum TournamentType
{
	SLOT = 1,
	PERSONAL = 0,
}
