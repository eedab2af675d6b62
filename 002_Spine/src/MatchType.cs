/// <summary>
/// Tournament match kinds.
/// </summary>
public enum MatchType
{
	LIFETIME = 0,
	CLUB = 1,
}
