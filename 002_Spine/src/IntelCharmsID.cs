/// <summary>
/// Charm ids; stars is 1, so 0 has no name.
/// </summary>
public enum IntelCharmsID
{
	STARS = 1,
}
