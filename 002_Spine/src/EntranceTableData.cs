/*
 * Lobby entrance tile for a group of games, identified by one of three name constants. It builds
 * its icon name from the table name on first use, and only the slots entrance reacts when entered.
 */
using System.Collections;

public class EntranceTableData : ITableData
{
    public const string Slots = "slots";
    public const string CircleSlots = "circleslots";
    public const string VipRoom = "viproom";

    protected string _tableName;
    protected string _iconTexName;

    public EntranceTableData(string name)
    {
        _tableName = name;
        SortId = 0;
        IsBig = false;
        _iconTexName = string.Empty;
        TopType = DefSlot.TableTopType.Delete;
        IsLock = false;
        IsClose = false;
    }

    public string TableName
    {
        get { return _tableName; }
    }

    public int SortId
    {
        get;
        set;
    }

    public bool IsBig
    {
        get;
        set;
    }

    public string IconTexName
    {
        get
        {
            // Computed once and then cached. "viproom" gives "viproom_icon"; any other name, such
            // as "slots", gives "title_slots".
            if (_iconTexName == string.Empty)
            {
                if (_tableName == VipRoom)
                {
                    _iconTexName = _tableName + "_icon";
                }
                else
                {
                    _iconTexName = "title_" + _tableName;
                }
            }

            return _iconTexName;
        }
    }

    public DefSlot.TableTopType TopType
    {
        get;
        set;
    }

    public bool IsLock
    {
        get;
        set;
    }

    public bool IsClose
    {
        get;
        set;
    }

    public void GotoTable()
    {
        // Only Slots raises a lobby notice. CircleSlots, VipRoom and unknown names do nothing.
        switch (TableName)
        {
            case Slots:
                ((Subject)LobbyTableSubject.Instance).SubjectNotify((int)LobbyTableScript.PageNoticeCode.MainMenu_EnterSlots, (ArrayList)null);
                break;

            case CircleSlots:
                break;

            case VipRoom:
                break;
        }
    }
}
