using System;

/// <summary>
/// One lobby entry. The type text names the kind of entry (slot, scratch, other game or house);
/// game_id is the slot or scratch id, and theme names the other game or house.
/// </summary>
public class cs_lobby_data_xml
{
    /// <summary>
    /// Kind of lobby entry, parsed from the type attribute by name, ignoring case. Unknown text
    /// gives None, which the lobby shows as an empty card.
    /// </summary>
    public enum MachineType
    {
        None,
        Slot,
        Scratch,
        Other,
        House
    }

    private int _id;
    private string _type;
    private string _theme;
    private int _order;
    private int _game_id;
    private int _top_label;         // 1 new, 2 event
    private int _exc_param;

    public cs_lobby_data_xml(int id, string type, string theme, int order, int game_id, int top_label, int exc_param, int big)
    {
        _id = id;
        _type = type;
        _theme = theme;
        _order = order;
        _game_id = game_id;
        _top_label = top_label;
        _exc_param = exc_param;

        MachineType machineType;
        Type = Enum.TryParse(type, true, out machineType) && Enum.IsDefined(typeof(MachineType), machineType) ? machineType : MachineType.None;
        IsBig = big > 0;
    }

    public MachineType Type { get; private set; }
    public bool IsBig { get; private set; }
    public string Theme { get { return _theme; } }

    public int getID { get { return _id; } }
    public string getType { get { return _type; } }
    public string getTheme { get { return _theme; } }
    public int getSort_id { get { return _order; } }
    public int getGame_id { get { return _game_id; } }
    /// <summary>
    /// For a slot entry the game id is the slot id.
    /// </summary>
    public int getSlot_id { get { return _game_id; } }
    public int getTop_label { get { return _top_label; } }
    public int getExc_param { get { return _exc_param; } }
}
