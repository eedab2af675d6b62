/// <summary>
/// Message id of a notice shown by string id.
/// </summary>
public class DefMessage
{
	public const int SHOW_BY_ID = (int)MessageId.NoCoinsLottery;
}
