/// <summary>
/// Exposes the LUCKYBUDDHA special slot id under the LUCKY_BUDDAH name.
/// </summary>
public class TableInfoKind
{
	public const int LUCKY_BUDDAH = DefSpecialSlotID.LUCKYBUDDHA;
}
