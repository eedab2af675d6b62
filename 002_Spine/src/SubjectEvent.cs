/// <summary>
/// GameStateSubject codes of the panda nine-square machine.
/// </summary>
public class SubjectEvent
{
	public const int FINISH_SPIN = 4451;
	public const int IS_SHOW_OVERALL_ANIMATION = 4452;
	public const int FROG_SHOW_CRY = 4453;
	public const int HIDE_OVERALL_ANIMATION = 4454;
	public const int IS_SHOW_COLLECT_ANIMATION = 4455;
	public const int IS_RABBIT_SPINNING = 4456;
	public const int SHOW_STAGE_WINCOIN = 4457;
}
