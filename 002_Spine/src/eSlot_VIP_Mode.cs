/// <summary>
/// VIP mode of a slot plate.
/// </summary>
public enum eSlot_VIP_Mode
{
	Danger = 2,
}
