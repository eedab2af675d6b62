/// <summary>
/// Prefab paths of the player info and ranking views.
/// </summary>
public class R2D
{
	public const string PanelPlayerInfo = "playerinfo/PanelPlayerInfo";
	public const string ObjectProfile = "playerinfo/ObjectProfile";
	public const string ObjectProfileLogRow = "playerinfo/ObjectProfileLogRow";
	public const string ObjectLadderRankInfo = "rank/ObjectLadderRankInfo";
}
