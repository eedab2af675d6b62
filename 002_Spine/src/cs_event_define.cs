/// <summary>
/// GameStateSubject codes of the fortune slot.
/// </summary>
public class cs_event_define
{
	public const int PLATFORM_SPIN_FINISH = 4486;
	public const int PLATFORM_SPIN_CALLBACK = 4487;
}
