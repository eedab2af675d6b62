/// <summary>
/// Immutable common resource entry; Item is the [id, var1, var2, var3] array of its resource, or
/// empty when the row has no item.
/// </summary>
public class cs_common_resource_data_xml
{
    public cs_common_resource_data_xml(int id, Boomlagoon.JSON.JSONArray item)
    {
        Id = id;
        Item = item;
    }

    public int Id { get; private set; }

    public Boomlagoon.JSON.JSONArray Item { get; private set; }
}
