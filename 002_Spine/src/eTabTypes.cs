/// <summary>
/// Shop pages.
/// </summary>
public enum eTabTypes
{
	GIFT = 4,
}
