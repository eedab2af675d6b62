/// <summary>
/// 大富翁玩家資訊
/// </summary>
public class MONOPOLY_PLAYER_INFO
{
    public uint AccID;
    public int WebType;
    public int ProfileImage;
    public int AvaterFrameId;
    public string WebUID;
    public string Name;
    public int SeatID;
    public int ResultOrder;
    /// <summary>
    /// Cash and Asset are overwritten by each money-update packet for the player at this seat.
    /// </summary>
    public long Cash;
    public long Asset;
}
