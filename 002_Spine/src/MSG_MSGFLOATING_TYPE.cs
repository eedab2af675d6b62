/// <summary>
/// First entry of an advertising reward notice (cs_ngui_message_0).
/// </summary>
public enum MSG_MSGFLOATING_TYPE
{
	NOTIFY = 1,
}
