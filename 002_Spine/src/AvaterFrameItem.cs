/*
 * Represents an avatar-frame reward with a frame Id and a Minutes value, built either from a JSON
 * array or from a network packet. Its name and item text come from fixed string ids, while its
 * description and icon name come from the frame record looked up by Id on every access.
 */
using Boomlagoon.JSON;
using TcpNet;
using UnityEngine;

public class AvaterFrameItem : IResourceItem
{
	public AvaterFrameItem(JSONArray json)
	{
		Id = (int)json[1].Number;
		Minutes = (uint)json[2].Number;
	}

	/// <summary>
	/// The packet is read in wire order, Id as an unsigned short and then Minutes as a uint, so
	/// swapping the two reads would misalign them.
	/// </summary>
	public AvaterFrameItem(FlashResponseBase prt)
	{
		Id = prt.readUnsignedShort();
		Minutes = prt.readUint();
	}

	public ResourceItemType ResourceType { get { return ResourceItemType.AvaterFrame; } }
	public string Name { get { return cs_xml_data.getInstance.GetStrV2(30013); } }
	public string Description { get { return cs_xml_data.getInstance.GetStrV2(XmlData.NameId); } }
	public string GetItemDescription { get { return cs_xml_data.getInstance.GetStrV2(30413); } }
	public string IconName { get { return XmlData.AdName; } }

	public UIBaseItemControl CreateIconObj(GameObject parent, ResourceItemIconType iconType = ResourceItemIconType.Normal)
	{
		return new ObjectAvaterFrameItemControl(parent, this, iconType);
	}

	/// <summary>
	/// Always returns false, so another frame reward is never folded into this one.
	/// </summary>
	public bool Merge(IResourceItem item)
	{
		return false;
	}

	public int Id { get; private set; }
	public uint Minutes { get; private set; }

	public cs_avater_frame_xml XmlData
	{
		get { return cs_xml_data.getInstance.GetAvaterFrameData(Id); }
	}
}
