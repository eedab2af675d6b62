/// <summary>
/// Names index 0 of the show data as MonsterShow.
/// </summary>
public enum ShowDataIndex
{
	MonsterShow = 0,
}
