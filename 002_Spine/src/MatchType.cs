/// <summary>
/// Tournament match kinds (tournamentdata.xml type_id: 0 a club match, 1 a lifetime one).
/// </summary>
public enum MatchType
{
	CLUB = 0,
	LIFETIME = 1,
}
