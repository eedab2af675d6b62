/// <summary>
/// Client action types of the top bar.
/// </summary>
public enum ClientActionType
{
    CT_LEAVE_HORSE_GAME = 159,
    CT_TABLE_OPERATION = 160,
    CT_LOBBY_BUFF_EARN = 161,
}
