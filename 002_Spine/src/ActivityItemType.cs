/// <summary>
/// Activity numbers of ActivityManager (14 boss fight, 17 union battle).
/// </summary>
public enum ActivityItemType
{
	BOSSING = 14,
	UNIONS_BATTLE = 17,
}
