/// <summary>
/// String table ids of the union battle ranking.
/// </summary>
public class DefStrID
{
	/// <summary>
	/// Each value equals the number in its name, so an id can be read straight from the constant.
	/// The numbers 11033 and 11045 to 11050 have no entry here.
	/// </summary>
	public const int UnionsBattle_LeagueRank_11031 = 11031;
	public const int UnionsBattle_LeagueRank_11032 = 11032;
	public const int UnionsBattle_LeagueRank_11034 = 11034;
	public const int UnionsBattle_LeagueRank_11035 = 11035;
	public const int UnionsBattle_LeagueRank_11036 = 11036;
	public const int UnionsBattle_LeagueRank_11037 = 11037;
	public const int UnionsBattle_LeagueRank_11038 = 11038;
	public const int UnionsBattle_LeagueRank_11039 = 11039;
	public const int UnionsBattle_LeagueRank_11040 = 11040;
	public const int UnionsBattle_LeagueRank_11041 = 11041;
	public const int UnionsBattle_LeagueRank_11042 = 11042;
	public const int UnionsBattle_LeagueRank_11043 = 11043;
	public const int UnionsBattle_LeagueRank_11044 = 11044;
	/// <summary>
	/// The last two entries jump to 11051 and 11052, past the gap.
	/// </summary>
	public const int UnionsBattle_LeagueRank_11051 = 11051;
	public const int UnionsBattle_LeagueRank_11052 = 11052;
}
