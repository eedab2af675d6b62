/// <summary>
/// First entry of a purchase notice (cs_ngui_message_0): 1 takes the next entry as a string table id.
/// </summary>
public enum MSG_TYPE
{
	MSG_TYPE_POP_NOTICE = 1,
}
