/*
 * A timed buffer reward that carries only a Minutes value, read from JSON index 1 or from an
 * unsigned short in a packet. Its name and item text format Minutes into localized strings, and
 * its icon name is built from the numeric resource type.
 */
using System;

using Boomlagoon.JSON;
using TcpNet;
using UnityEngine;

public class BufferItem : IResourceItem
{
	public BufferItem(JSONArray json)
	{
		Minutes = (int)json[1].Number;
	}

	public BufferItem(FlashResponseBase prt)
	{
		Minutes = prt.readUnsignedShort();
	}

	public ResourceItemType ResourceType { get { return ResourceItemType.Buffer; } }
	public string Name { get { return string.Format(cs_xml_data.getInstance.GetStrV2(30011), Minutes); } }
	public string Description { get { return cs_xml_data.getInstance.GetStrV2(30012); } }
	/// <summary>
	/// Minutes fills the first placeholder and a fixed 1 fills the second.
	/// </summary>
	public string GetItemDescription { get { return string.Format(cs_xml_data.getInstance.GetStrV2(30407), Minutes, 1); } }
	public string IconName { get { return string.Format("item_{0}", (int)ResourceType); } }

	public UIBaseItemControl CreateIconObj(GameObject parent, ResourceItemIconType iconType = ResourceItemIconType.Normal)
	{
		return new ObjectBufferItemControl(parent, this, iconType);
	}

	public bool Merge(IResourceItem item)
	{
		return false;
	}

	public int Minutes { get; private set; }
}
