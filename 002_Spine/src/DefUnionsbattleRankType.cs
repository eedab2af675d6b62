/// <summary>
/// Pages of the union battle ranking, as the board asks for them (client action 81 valueA: 1 all, 2 the day's battle).
/// </summary>
public class DefUnionsbattleRankType
{
	public const int TOURNAMENT = 2;
	public const int ALLS = 1;
}
