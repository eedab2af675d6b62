/// <summary>
/// Lucky star states; YES is 1, so 0 has no name.
/// </summary>
public enum LuckyStarState
{
	YES = 1,
}
