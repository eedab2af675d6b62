/// <summary>
/// How a table opens: by level or VIP, or by both.
/// </summary>
public enum OpenCondition
{
	OR_BY_LEVEL_OR_VIP = 0,
	AND_BY_LEVEL_AND_VIP = 1,
}
