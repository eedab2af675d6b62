using System.Collections.Generic;

/// <summary>
/// The shop entries of one page group, split into pages.
/// </summary>
public class cs_shop_page_container
{
    private List<List<cs_shop_item_info>> _pages = new List<List<cs_shop_item_info>>();

    public void addItem(cs_shop_item_info info)
    {
        while (_pages.Count <= info.getPage)
        {
            _pages.Add(new List<cs_shop_item_info>());
        }
        _pages[info.getPage].Add(info);
    }

    /// <summary>
    /// Orders every page by shop id.
    /// </summary>
    public void sortItem()
    {
        foreach (List<cs_shop_item_info> page in _pages)
        {
            page.Sort((a, b) => a.getID.CompareTo(b.getID));
        }
    }

    public int getPageItemNum(int page)
    {
        return page >= 0 && page < _pages.Count ? _pages[page].Count : 0;
    }

    /// <summary>
    /// Null when the page or index is out of range.
    /// </summary>
    public cs_shop_item_info getShopItemInfo(int page, int index)
    {
        if (index < 0 || index >= getPageItemNum(page))
        {
            return null;
        }
        return _pages[page][index];
    }

    public int getItemID(int page, int index)
    {
        cs_shop_item_info info = getShopItemInfo(page, index);
        return info != null ? info.getID : 0;
    }

    /// <summary>
    /// The item table row of the entry's item; null when the entry or the row is missing.
    /// </summary>
    public cs_item_data_xml getItemData(int page, int index)
    {
        cs_shop_item_info info = getShopItemInfo(page, index);
        return info != null ? cs_xml_data.getInstance.getItemData(info.getItemProto) : null;
    }
}
