/// <summary>
/// The notification dialog shares the NoCoinsLottery message id with DefBypassList.CMD_ID.
/// </summary>
public enum DialogName
{
	NotificationDlg = MessageId.NoCoinsLottery,
}
