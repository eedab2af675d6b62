/// <summary>
/// One shop entry sent by the server: its shop id, the item (proto) it sells, the page group it
/// belongs to (DefShopPageGroup) and the page inside that group.
/// </summary>
public class cs_shop_item_info
{
    public cs_shop_item_info(int id, int itemProto, int pageGroup, int page)
    {
        getID = id;
        getItemProto = itemProto;
        getPageGroup = pageGroup;
        getPage = page;
    }

    public int getID { get; private set; }
    public int getItemProto { get; private set; }
    public int getPageGroup { get; private set; }
    public int getPage { get; private set; }
}
