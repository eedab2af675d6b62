/// <summary>
/// Message box types; the confirm box is 1.
/// </summary>
public enum MSG_MSGBOX_TYPE
{
	CONFIRM = 1,
}
