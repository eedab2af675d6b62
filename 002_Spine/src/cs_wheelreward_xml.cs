/// <summary>
/// Holds one fixed wheel reward entry. Auto-properties with private setters are filled once by the
/// constructor. name is an int and image_name is stored as given.
/// </summary>
public class cs_wheelreward_xml
{
    public cs_wheelreward_xml(int id, int type, int name, string image_name)
    {
        this.id = id;
        this.type = type;
        this.name = name;
        this.image_name = image_name;
    }



    public int id
    {
        get;
        private set;
    }

    public int type
    {
        get;
        private set;
    }

    public int name
    {
        get;
        private set;
    }

    public string image_name
    {
        get;
        private set;
    }
}
