/// <summary>
/// The bypass list's command id reuses the NoCoinsLottery message id.
/// </summary>
public enum DefBypassList
{
	CMD_ID = MessageId.NoCoinsLottery,
}
