/// <summary>
/// Client action of the wheel carnival: the daily login action (valueA the wheel x 100 + 3, the carnival, as
/// cs_lobby_main sends it; valueB the step).
/// </summary>
public enum eActionClientEvent
{
	WHEEL_CARNIVAL = 50,
}
