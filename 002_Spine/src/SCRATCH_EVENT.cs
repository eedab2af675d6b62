/// <summary>
/// Client action of leaving the scratch game.
/// </summary>
public class SCRATCH_EVENT
{
	public const int LEAVE_GAME = 182;
}
