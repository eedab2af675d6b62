/// <summary>
/// Coin animations of the classic prizes.
/// </summary>
public enum ANI_COIN_TYPE
{
	NONE = 0,
	COPPER,
	SILVER,
	GOLD,
	DIAMOND,
}
