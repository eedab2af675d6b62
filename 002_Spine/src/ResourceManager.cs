using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using TcpNet;

/// <summary>
/// Builds IResourceItem rewards from the common-resource table ([type, var1, var2, var3] arrays)
/// and from server packets (ushort count, then per item ushort type and that item's fields).
/// </summary>
public static class ResourceManager
{
    private static Dictionary<ResourceItemType, Func<JSONArray, IResourceItem>> _fromJson;
    private static Dictionary<ResourceItemType, Func<FlashResponseBase, IResourceItem>> _fromServer;

    public static void Initialize()
    {
        _fromJson = new Dictionary<ResourceItemType, Func<JSONArray, IResourceItem>>
        {
            { ResourceItemType.Money, json => new MoneyItem(json) },
            { ResourceItemType.Card, json => new CardItem(json) },
            { ResourceItemType.Buffer, json => new BufferItem(json) },
            { ResourceItemType.AvaterFrame, json => new AvaterFrameItem(json) },
        };
        _fromServer = new Dictionary<ResourceItemType, Func<FlashResponseBase, IResourceItem>>
        {
            { ResourceItemType.Money, prt => new MoneyItem(prt) },
            { ResourceItemType.Card, prt => new CardItem(prt) },
            { ResourceItemType.Buffer, prt => new BufferItem(prt) },
            { ResourceItemType.AvaterFrame, prt => new AvaterFrameItem(prt) },
        };
    }

    /// <summary>
    /// Null for an empty array or a kind with no item class.
    /// </summary>
    public static IResourceItem GetResourceItemFromXml(JSONArray json)
    {
        if (json == null || json.Length == 0)
        {
            return null;
        }
        ResourceItemType type = (ResourceItemType)(int)json[0].Number;
        Func<JSONArray, IResourceItem> create;
        if (_fromJson != null && _fromJson.TryGetValue(type, out create))
        {
            return create(json);
        }
        UnityEngine.Debug.LogError("ResourceManager: no item for type " + type);
        return null;
    }

    public static List<IResourceItem> GetResourceItemsFromServer(FlashResponseBase prt)
    {
        List<IResourceItem> items = new List<IResourceItem>();
        int count = prt.readUnsignedShort();
        for (int i = 0; i < count; i++)
        {
            ResourceItemType type = (ResourceItemType)prt.readUnsignedShort();
            Func<FlashResponseBase, IResourceItem> create;
            if (_fromServer == null || !_fromServer.TryGetValue(type, out create))
            {
                // The rest of the packet cannot be read without knowing this item's size.
                UnityEngine.Debug.LogError("ResourceManager: no item for type " + type);
                break;
            }
            items.Add(create(prt));
        }
        return items;
    }
}
