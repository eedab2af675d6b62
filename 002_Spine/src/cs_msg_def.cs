/// <summary>
/// Message ids of the purchase manager and the auto-spin skip kinds of the win messages.
/// </summary>
public class cs_msg_def
{
    public const int MSG_OPEN_CLIENT_POPUP_WINDOW = Define.FunType.FUN_GM_MESSAGE;
    public const int MSG_LUCKY_COIN_BIG = (int)MessageId.LuckyPay;

    // DefAutoSpinSkipID kinds.
    public enum MSG_STATE
    {
        MESSAGE = DefAutoSpinSkipID.TYPE_SKIP_MENU_IN_GAME,
        MINOR_WIN = DefAutoSpinSkipID.TYPE_MINOR_WIN,
        MEGA_WIN = DefAutoSpinSkipID.TYPE_MEGA_WIN,
    }

    public enum MSG_MARIO_SCENE
    {
        MARIO_SPECIAL = MessageId.TypeMinorWin,
    }
}
