/// <summary>
/// Lottery states; the one named state is 1, so 0 has no name.
/// </summary>
public enum DEF_LOTTERY_STATE
{
	ALREADY_BUY = 1,
}
