/// <summary>
/// Number of activity ids (ActivityManager numbers them 1 to 21).
/// </summary>
public enum ACTIVITY_NO
{
	MAX = 22,
}
