/// <summary>
/// CommonSubject codes of the GM tool.
/// </summary>
public class DefNotifyType
{
	public const int PLAYER_DATA_SELF_CHANGED = 4467;
	public const int GM_TEST_SHARES = 4468;
}
