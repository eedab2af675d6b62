/// <summary>
/// Activity number of the union battle.
/// </summary>
public class GameActivityID
{
	public const int UnionBattle = 17;
}
