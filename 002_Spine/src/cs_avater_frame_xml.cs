/// <summary>
/// Immutable record of one avatar frame: id, type, name id, ad name and order, all set once by the
/// constructor.
/// </summary>
public class cs_avater_frame_xml
{
    public cs_avater_frame_xml(int id, int type, int nameId, string adName, int order)
    {
        Id = id;
        Type = type;
        NameId = nameId;
        AdName = adName;
        Order = order;

    }

    public int Id { get; private set; }

    public int Type { get; private set; }

    public int NameId { get; private set; }

    public string AdName { get; private set; }

    public int Order { get; private set; }


}
