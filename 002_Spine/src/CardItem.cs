/*
 * A card reward identified by Id with a Count, built from JSON indices 1 and 2 or from two
 * unsigned shorts in a packet. Name, description, icon name and BetMax all come from the card
 * record looked up by Id on each access.
 */
using Boomlagoon.JSON;
using TcpNet;
using UnityEngine;

public class CardItem : IResourceItem
{
	public CardItem(JSONArray json)
	{
		Id = (int)json[1].Number;
		Count = (int)json[2].Number;
	}

	public CardItem(FlashResponseBase prt)
	{
		Id = prt.readUnsignedShort();
		Count = prt.readUnsignedShort();
	}

	public ResourceItemType ResourceType { get { return ResourceItemType.Card; } }
	public string Name { get { return cs_xml_data.getInstance.GetStrV2(XmlData.name_id); } }
	public string Description { get { return cs_xml_data.getInstance.GetStrV2(XmlData.title_id); } }
	public string GetItemDescription { get { return string.Format(cs_xml_data.getInstance.GetStrV2(30402), Name, Count); } }
	public string IconName { get { return string.Format("item_{0}_{1}", (int)ResourceType, XmlData.icon_id); } }

	public UIBaseItemControl CreateIconObj(GameObject parent, ResourceItemIconType iconType = ResourceItemIconType.Normal)
	{
		return new ObjectCardItemControl(parent, this, iconType);
	}

	/// <summary>
	/// Adds the other item's Count only when it is also a card with the same Id, and returns true.
	/// For example, Count 3 merged with a same-Id card of Count 2 gives 5. Any other item leaves
	/// this card unchanged and returns false.
	/// </summary>
	public bool Merge(IResourceItem item)
	{
		if(item.ResourceType == ResourceItemType.Card)
		{
			var CardItem = (CardItem)item;

			if(CardItem.Id == Id)
			{
				Count += CardItem.Count;
				return true;
			}
		}

		return false;
	}

	public int Id { get; private set; }
	public int Count { get; private set; }

	public int BetMax
	{
		get
		{
			return XmlData.bet_max;
		}
	}

	public cs_item_card_data_xml XmlData
	{
		get { return cs_xml_data.getInstance.getItemCardData(Id); }
	}
}
