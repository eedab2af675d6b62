/// <summary>
/// First entry of a cs_ngui_message_0 content: 1 takes the next entry as a string table id.
/// </summary>
public enum MSGBOXID
{
	SEARCH_FRIEND_FAIL = 1,
}
