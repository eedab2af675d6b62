/// <summary>
/// No bet id chosen for a scene change.
/// </summary>
public class Global
{
	public const int BET_RANK_NONE = 0;
}
