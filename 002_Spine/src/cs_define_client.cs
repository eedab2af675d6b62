/// <summary>
/// Message id and string id of the no-free-seat notice.
/// </summary>
public class cs_define_client
{
	public const int CALLER_TYPE_TOURNAMENT = (int)MessageId.NoCoinsLottery;
	public const int MSG_UI_TYPE_CHANGE_TABLE = 2040;
}
