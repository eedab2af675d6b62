/// <summary>
/// Slot ids the slot menu shows its extra boards for.
/// </summary>
public class SlotGameId
{
	public const int LUCKY_BUDDAH = DefSpecialSlotID.LUCKYBUDDHA;
}
