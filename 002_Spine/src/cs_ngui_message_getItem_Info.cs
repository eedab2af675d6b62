/*
 * Lists the rewards contained in an item card. V_Create reads the card id, a reward count and a
 * reward array from the content list. It puts the card's name in the title and writes one text
 * line per reward into the body label. The OK button goes through EscapeHandle, which clears the
 * message.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 用來處理一般的訊息勸示跳出
/// </summary>
public class cs_ngui_message_getItem_Info : cs_ngui_base
{
	//==================================================================
	//	public method
	//==================================================================
	/// <param name="content">會被這樣解析
	/// 0: int, item card id
	/// 1: int, reward count
	/// 2: cs_reward_info_data[], rewards
	/// </param>
	public cs_ngui_message_getItem_Info( System.Collections.ArrayList content )
		: base( true, false, null ) // 這個 msg 沒有自動關閉畫面的功能
	{
		_prefabName = "message/panel_message_getItemInfo";

		_pixelPerfect = false;

		_content = content;
	}

	//==================================================================
	//	protected method
	//==================================================================
	protected override void V_Create()
	{
		_btn_ok = bindGameObject("button_ok");
		_label_title = bindLabel("label_title");
		_label_subtitle = bindLabel("label_subtitle");
		_label_content = bindLabel("label");

		// Content is indexed without checks, so it must hold all three entries with the exact
		// boxed types given above.
		cs_item_card_data_xml final_xml = cs_xml_data.getInstance.getItemCardData((int)_content[0]);
		_label_title.text = cs_xml_data.getInstance.getStr(final_xml.name_id);
		_label_subtitle.text = cs_xml_data.getInstance.getStr(9537);

		int count = (int)_content[1];
		cs_reward_info_data[] reward_item = (cs_reward_info_data[])_content[2];
		string content = string.Empty;
		// Count must not exceed the array length. Lines are separated by "\n" with none after the
		// last, so two rewards give "<gold text> * 100\n<card name> * 1".
		for (int i = 0; i < count; i++)
		{
			switch(reward_item[i].rewardType)
			{
				case 1: // 金幣
					content += cs_xml_data.getInstance.getStr(1264) + " * " + reward_item[i].rewardValue;
					break;
				case 2: // 晶幣
					// Unlike gold, no " * " separator is inserted here, so the label string and
					// the value are joined directly.
					content += cs_xml_data.getInstance.getStr(1036) + reward_item[i].rewardValue;
					break;
				case 5: // 卡片
					cs_item_card_data_xml card = cs_xml_data.getInstance.getItemCardData((int)reward_item[i].rewardValue);
					content += cs_xml_data.getInstance.getStr(card.name_id) + " * 1";
					break;
				case 11:
					// Type 11 looks up a common resource entry by the reward value and shows the
					// description of the resource item built from it.
					IResourceItem resource_item = ResourceManager.GetResourceItemFromXml(cs_xml_data.getInstance.GetCommonResourceData((int)reward_item[i].rewardValue).Item);
					content += resource_item.GetItemDescription;
					break;
				default:
					// An unknown type is only logged and adds nothing, but a newline is still
					// appended after it unless it is the last entry.
					Debug.Log("錯誤的 rewardType: " + reward_item[i].rewardType);
					break;
			}

			if (i < count - 1)
				content += "\n";
		}
		_label_content.text = content;

		setOrder(DefNguiOrder.MESSAGE);
	}
	protected override bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_ok ) )
			{
				EscapeHandle();
			}
			return true;
		}

		return false;
	}

	protected override void V_postVisible( bool isVisible )
	{
	}

	protected override void V_Destroy()
	{
	}

	//==================================================================
	//	private property
	//==================================================================
	private GameObject _btn_ok;

	private System.Collections.ArrayList _content;
	private UILabel _label_title;
	private UILabel _label_subtitle;
	private UILabel _label_content;

	public override void EscapeHandle()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
