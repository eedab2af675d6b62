/// <summary>
/// Slot action acknowledging a big win message.
/// </summary>
public enum BJLNetCode
{
    CS_ACT_Request_BigWin = 14,
}
