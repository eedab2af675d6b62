/// <summary>
/// Buffs of a monopoly property.
/// </summary>
public enum ITEM_BUFF
{
	NONE = 0,
	ANGEL = 1,
	DEVIL = 2,
	GHOST = 3,
	INVISIBLE = 4,
}
