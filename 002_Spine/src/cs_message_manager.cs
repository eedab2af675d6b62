/// <summary>
/// Message ids for cs_g_message_manager.addMessage (and GetMsgType), under the names the game
/// code uses for them. Each is the id of the panel that shows that kind of message (MessageId).
/// </summary>
public static class cs_message_manager
{
    /// <summary>
    /// Slot win messages.
    /// </summary>
    public enum MsgType
    {
        BIG_WIN = (int)MessageId.TypeBigWin,
        MEGA_WIN = (int)MessageId.TypeMegaWin,
        JACKPOT = (int)MessageId.TypeJackpot,
        GRAND_WIN = (int)MessageId.TypeGrandWin,
        MINOR_WIN = (int)MessageId.TypeMinorWin,
        MAJOR_WIN = (int)MessageId.TypeMajorWin,
        MJP_MINI = (int)MessageId.TypeMachineMiniJackpot,
        MJP_MJP5 = (int)MessageId.TypeMachineMJP5Jackpot,
    }

    /// <summary>
    /// The big-win message whose coin count rolls up; a slot waits for it before its own win
    /// effect.
    /// </summary>
    public const int MSG_TYPE_ROLINGEND = (int)MessageId.TypeBigWin;

    /// <summary>
    /// Chat-style notices shown in the one-button message box.
    /// </summary>
    public enum MSG_ORDER
    {
        CHAT_SYS_02 = (int)MessageId.NoCoinsLottery,
        CHAT_ITEM_CARD = (int)MessageId.NoCoinsLottery,
    }

    public enum ENUM_MSG_ID
    {
        RankAward = (int)MessageId.rankBonus,
    }

    public enum ENUM_MESSAGE_TYPE
    {
        /// <summary>
        /// Generic box reading its text from the content list, used in game.
        /// </summary>
        MT_call_script = 4,
    }

    /// <summary>
    /// One-button tip box.
    /// </summary>
    public const int TIP = (int)MessageId.NoCoinsLottery;

    /// <summary>
    /// Generic box of the login screen; it may show before the lobby is entered.
    /// </summary>
    public const int LAYER_LOGIN_0 = 2;

    /// <summary>
    /// Notice with only an OK button.
    /// </summary>
    public const int 通知訊息_只有確認 = (int)MessageId.NoCoinsLottery;

    /// <summary>
    /// Connection notice; it may show before the lobby is entered.
    /// </summary>
    public const int 通知訊息_連線訊息 = 2;

    /// <summary>
    /// Monthly card kinds, keys of cs_player_self_data.MCardInfoDic.
    /// </summary>
    public const int MONTHLY_CARD_TYPE_0 = 0;
    public const int MONTHLY_CARD_TYPE_1 = 1;
}
