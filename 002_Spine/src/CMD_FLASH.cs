/// <summary>
/// Chat channel types: 5 is the club channel, 9 a chat room.
/// </summary>
public enum CMD_FLASH
{
    C_CID_CLUB = 5,
    C_CID_ROOM = 9,
}
