/// <summary>
/// Timers of the fish hunter control.
/// </summary>
public enum TimeState
{
	TimeOut = 0,
	FishborrnDelay,
	FishTide,
	FishTideKill,
}
