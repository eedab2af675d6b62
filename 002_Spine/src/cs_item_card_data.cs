/// <summary>
/// One item card the player owns: its own id, the card table row (xmlID), how many and whether it
/// has expired.
/// </summary>
public class cs_item_card_data
{
    public uint ID;
    public int xmlID;
    public int count;
    public bool isTimeOut;
}
