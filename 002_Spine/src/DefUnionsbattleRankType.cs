/// <summary>
/// Pages of the union battle ranking.
/// </summary>
public class DefUnionsbattleRankType
{
	public const int TOURNAMENT = 0;
	public const int ALLS = 1;
}
