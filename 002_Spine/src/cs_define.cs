/// <summary>
/// Message ids of cs_main's announcement and VIP messages (cs_g_message_manager.addMessage).
/// </summary>
public class cs_define
{
    public enum MESSAGE_TYPE
    {
        COMMON_WITH_TXT = Define.FunType.FUN_GM_MESSAGE,
        VIP_UP = MessageId.VipUp,
    }
}
