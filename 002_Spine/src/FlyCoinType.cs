/// <summary>
/// Kinds of the flying coin effect.
/// </summary>
public enum FlyCoinType
{
	Gold = 0,
}
