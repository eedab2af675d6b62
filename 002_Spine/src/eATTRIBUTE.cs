/// <summary>
/// Attribute types of the player update packet (DefUpdateDataType numbering: 1 money, 6 main exp and level).
/// </summary>
public enum eATTRIBUTE
{
	MONEY = 1,
	LEVEL = 6,
	CALC_SCORE = 9,
	ITEMCARD = 10,
}
