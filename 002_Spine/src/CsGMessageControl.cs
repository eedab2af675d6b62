/// <summary>
/// Message ids of server texts shown through cs_g_message_manager: the floating (marquee) line
/// and the plain message box, both drawn by cs_ngui_message_0.
/// </summary>
public class CsGMessageControl
{
    public const int READ_WHR_BET_FLOATING = 2;
    public const int READ_SERVER_MsgBox = 4;
}
