/// <summary>
/// Names the normal slot control mode, with the value zero.
/// </summary>
public enum SlotControlType
{
	NORMAL = 0,
}
