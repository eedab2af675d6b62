/// <summary>
/// One daily ranking reward icon: its sprite name and the game and slot it belongs to.
/// </summary>
public class cs_dailyrankicon_xml
{
    public cs_dailyrankicon_xml(int id, string iconName, int gameId, int slotId)
    {
        ID = id;
        ICON_NAME = iconName;
        GAME_ID = gameId;
        SLOT_ID = slotId;
    }

    public int ID { get; private set; }

    public string ICON_NAME { get; private set; }

    public int GAME_ID { get; private set; }

    public int SLOT_ID { get; private set; }
}
