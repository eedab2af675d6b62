/// <summary>
/// Immutable discount offer entry; the items hold one [id, var1, var2, var3] array per reward item.
/// </summary>
public class cs_discount_purchase_xml
{
    private int _type;
    private int _typeVar;
    private Boomlagoon.JSON.JSONArray _items;

    public cs_discount_purchase_xml(int id, int type, int typeVar, string adName, int nameId, int payitemId, int order, Boomlagoon.JSON.JSONArray items)
    {
        Id = id;
        _type = type;
        _typeVar = typeVar;
        AdName = adName;
        NameId = nameId;
        PayitemId = payitemId;
        Order = order;
        _items = items;
    }

    public int Id { get; private set; }

    public string AdName { get; private set; }

    public int NameId { get; private set; }

    public int PayitemId { get; private set; }

    public int Order { get; private set; }
}
