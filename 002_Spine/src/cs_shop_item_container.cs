using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Every shop entry the server listed (RTS_FC2C_SHOPITEM), by shop id and by page group.
/// Packet: ushort count, then per entry ushort shop id, ushort item proto, byte page group, byte
/// page.
/// </summary>
public class cs_shop_item_container
{
    private Dictionary<int, cs_shop_item_info> _items = new Dictionary<int, cs_shop_item_info>();
    private Dictionary<int, cs_shop_page_container> _pageGroups = new Dictionary<int, cs_shop_page_container>();

    public void receiveAllDataFromServer(FlashResponseBase prt)
    {
        _items.Clear();
        _pageGroups.Clear();
        int count = prt.readUnsignedShort();
        for (int i = 0; i < count; i++)
        {
            int id = prt.readUnsignedShort();
            int proto = prt.readUnsignedShort();
            int group = prt.readUnsignedByte();
            int page = prt.readUnsignedByte();
            cs_shop_item_info info = new cs_shop_item_info(id, proto, group, page);
            _items[id] = info;
            getShopPageContainer(group).addItem(info);
        }
    }

    /// <summary>
    /// The page group's container; an empty one when the server listed nothing for it.
    /// </summary>
    public cs_shop_page_container getShopPageContainer(int pageGroup)
    {
        cs_shop_page_container container;
        if (!_pageGroups.TryGetValue(pageGroup, out container))
        {
            container = new cs_shop_page_container();
            _pageGroups.Add(pageGroup, container);
        }
        return container;
    }

    public cs_shop_item_info getShopItemInfo(int shopID)
    {
        cs_shop_item_info info;
        return _items.TryGetValue(shopID, out info) ? info : null;
    }
}
