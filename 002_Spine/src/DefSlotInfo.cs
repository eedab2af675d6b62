/// <summary>
/// Slot ids the GM tool treats apart.
/// </summary>
public class DefSlotInfo
{
	public const int BIGGFORTUNE = 58;
	public const int WATERFULL4GOLD = 33;
	public const int GHOST = 92;
	public const int TITAN_BASKETBALL = 96;
}
