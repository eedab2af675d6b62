/// <summary>
/// Client action types of the top bar.
/// </summary>
public enum ClientActionType
{
    CT_LEAVE_HORSE_GAME = (int)eGameAction.REQ_TYPE_OUT_OF_GAMBLE,
    CT_TABLE_OPERATION = (int)eGameAction.ON_CLICK_RETURN_BUTTON, // with eGameState.TABLE: leave the table (the scratch exit sends the same 9, 3)
    CT_LOBBY_BUFF_EARN = 161,
}
