/// <summary>
/// Placeholder lobby table with a fixed name, a generic icon, and a default SortId of 9999 that
/// places it after the real tables. It is closed and unlocked, and its GotoTable does nothing.
/// </summary>
public class EmptyTableData : ITableData
{
    protected string _tableName;

    public EmptyTableData(int sortId = 9999)
    {
        _tableName = "Empty";
        SortId = sortId;
        IsBig = false;
        TopType = DefSlot.TableTopType.Delete;
        IsLock = false;
        IsClose = true;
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
        get { return "icon_unknow"; }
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
    }
}
