/*
 * Represents a coin reward as a resource item that holds only an amount, built from a plain
 * number, from a JSON reward array or by reading a double from a network response. Its name and
 * descriptions come from the string table, CreateIconObj hands it to ObjectMoneyItemControl for
 * display, and Merge lets several coin rewards collapse into one summed entry.
 */
using Boomlagoon.JSON;
using TcpNet;
using UnityEngine;

/// <summary>
/// A coin reward: only an amount.
/// </summary>
public class MoneyItem : IResourceItem
{
    public MoneyItem(double count)
    {
        Count = count;
    }

    public MoneyItem(JSONArray json)
    {
        // Element 0 is the resource type; element 1 the amount.
        Count = json[1].Number;
    }

    public MoneyItem(FlashResponseBase prt)
    {
        // Reads the next double at the response's current read position, so the caller must
        // already be at the amount.
        Count = prt.readDouble();
    }

    public double Count { get; private set; }

    public ResourceItemType ResourceType { get { return ResourceItemType.Money; } }
    public string Name { get { return cs_xml_data.getInstance.GetStrV2(30010); } }
    public string Description { get { return Count.ExFormatNumberWithComma(); } }
    public string GetItemDescription { get { return string.Format(cs_xml_data.getInstance.GetStrV2(30401), Count.ExFormatNumberWithComma()); } }
    /// <summary>
    /// With a Money type of, say, 1, this gives "item_1".
    /// </summary>
    public string IconName { get { return string.Format("item_{0}", (int)ResourceType); } }

    public UIBaseItemControl CreateIconObj(GameObject parent, ResourceItemIconType iconType = ResourceItemIconType.Normal)
    {
        return new ObjectMoneyItemControl(parent, this, iconType);
    }

    /// <summary>
    /// Money adds up with money; any other kind stays apart.
    /// </summary>
    public bool Merge(IResourceItem item)
    {
        if (item.ResourceType == ResourceItemType.Money)
        {
            // Merge adds the other item's count to this one and leaves the other item's count as
            // it was.
            Count += ((MoneyItem)item).Count;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Icon object of a MoneyItem.
/// </summary>
public class ObjectMoneyItemControl : UIBaseItemControl
{
    public ObjectMoneyItemControl(GameObject parent, MoneyItem item, ResourceItemIconType iconType)
        : base(parent, item, iconType)
    {
    }

    protected override string PrefabName
    {
        // Only the Square icon type picks the square prefab; every other icon type uses the normal
        // one.
        get { return _iconType == ResourceItemIconType.Square ? "share/Item/ObjectMoneyItemSquare" : "share/Item/ObjectMoneyItem"; }
    }
}
