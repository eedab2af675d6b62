/// <summary>
/// Message panel ids: 1 is the message box, 2 the floating (marquee) message.
/// </summary>
public class cs_message_handle
{
    public enum MESSAGE_TYPE
    {
        MSGBOX = 1,
        MSGFLOATING = 2,
    }
}
