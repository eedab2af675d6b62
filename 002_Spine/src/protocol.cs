/// <summary>
/// Command ids of the table-game, bingo, gift and daily-purchase packets, and the server types
/// that pick the game inside the game control head. The commands share ProtocolSend's numbering;
/// a server type is the game id of DefGameID.
/// </summary>
public class protocol
{
    public const int MSG_APP_ACTIVE = ProtocolSend.CMD_GAME_CTRL_HEAD;
    public const int MSG_DAILY_GIFT = ProtocolSend.CMD_GIFT_HEAD;
    public const int MSG_MJBINGO = ProtocolSend.CMD_MJBINGO_CTRL;

    public const int MSG_BINGO_REQUEST = ProtocolSend.CMD_GET_BINGO_INFO;
    public const int MSG_BINGO_BUY = ProtocolSend.CMD_BINGO_BUY_CARD;
    public const int MSG_BINGO_BUY_CANCEL = ProtocolSend.CMD_BINGO_CANCEL_CARD;
    public const int MSG_BINGO_HIT_NUMBER = ProtocolSend.CMD_BINGO_HIT_NUMBER;
    public const int MSG_BINGO_BONUS_HIT = ProtocolSend.CMD_BINGO_HIT_BINGO;
    public const int MSG_BINGO_ITEM_INFO = ProtocolSend.CMD_GET_BINGO_ITEM_INFO;
    public const int MSG_BINGO_BUY_ITEM = ProtocolSend.CMD_BUY_BINGO_ITEM;
    public const int MSG_BINGO_ITEM_USE = ProtocolSend.CMD_USE_BINGO_ITEM;
    public const int MSG_BINGO_ONGAME_OFF = ProtocolSend.CMD_BINGO_INGAME_EXIT;

    public const int MSG_QUERY_PUSH_STATE = ProtocolSend.CMD_DAILY_PURCHASE_LIMIT_STATE;
    public const int MSG_FG_QUERY_PAYITEMTRIGGER_DATA = ProtocolSend.CMD_DAILY_PURCHASE_LIMIT_QUERY_PAYMENT;

    public const int SERVER_TYPE_BLACKJACK = DefGameID.BLACKJACK;
    public const int SERVER_TYPE_ROULETTE = DefGameID.ROULETTE;
    public const int SERVER_TYPE_MARIO = DefGameID.SMALLMARIO;
    public const int SERVER_TYPE_FIVE_CARD = DefGameID.FIVEPOKER;
    public const int SERVER_TYPE_PACHISLOT = DefGameID.PACHISLOT;
    public const int SERVER_TYPE_MONOPOLY = DefGameID.MONOPOLY;
}
