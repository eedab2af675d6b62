/// <summary>
/// Client action of the wheel carnival (valueA the step).
/// </summary>
public enum eActionClientEvent
{
	WHEEL_CARNIVAL = 185,
}
