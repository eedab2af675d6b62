/// <summary>
/// Background music of the new-player table.
/// </summary>
public class DefGameBGM
{
	public const int OTHER_BGM = 3;
}
