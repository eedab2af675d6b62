/*
 * Re-points an existing lobby tile at a different bet ID in place. RefreshData reloads the slot
 * data, icon and atlas name, then resets the tile to a locked, greyed, coming-soon state. The
 * required level comes from the slot data unless an event level-limit entry for the same theme
 * replaces it.
 */
using UnityEngine;

public class cs_table_info_boss : cs_table_info
{
	public void RefreshData(int newBetId)
	{
		// The same ID returns at once, so refreshing with unchanged data keeps the tile's current
		// state.
		if (this._bet_id == newBetId)
		{
			return;
		}
		this._bet_id = newBetId;
		this._slot_id = cs_xml_data.getInstance.getSlotID(this._bet_id);
		this._root.name = "game_" + this._bet_id.ToString();
		cs_slots_data_xml slotData = cs_xml_data.getInstance.getSlotData(this._slot_id);
		// Without slot data, the IDs and the root name still change, but the icon and flags keep
		// their old values.
		if (slotData != null)
		{
			this._slot_level = this.getSlotLevel(slotData);
			this._slot_vipLevel = slotData.getVipLevel;
			this._sp_state = slotData.getSpState;
			this._game_name = slotData.getThemeName;
			base.setBackgroundAtlas(this._bet_id);
			string text = "icon_" + this._game_name;
			text = GMethod.CheckIconLang(this._game_name, text);
			this._atlasName = "_icon_2dui";
			base.setBackgroundSprite(text);
			this._is_lock = true;
			this._is_download = false;
			this._can_download = false;
			this._is_comingsoon = true;
			this._obj_lock.SetActive(false);
			this._button_download.SetActive(false);
			this._unlock_info.SetActive(false);
			this._button.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f, 1f);
			this._button.GetComponent<UIButton>().isEnabled = false;
			int vipLs = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			this.setDownloadState(false);
		}
	}

	/// <summary>
	/// The first event entry for this theme whose cGameID is not 15 replaces the slot's level. With
	/// no match or no buffer, the slot level stands.
	/// </summary>
	private int getSlotLevel(cs_slots_data_xml slot)
	{
		int num = slot.getLevel;
		cs_slots_event_data_lv_limit[] slotEventDataBuf = cs_main.getInstance.SlotEventDataBuf;
		if (slotEventDataBuf != null)
		{
			int num2 = slotEventDataBuf.Length;
			for (int i = 0; i < num2; i++)
			{
				if (this._slot_id == slotEventDataBuf[i].dwThemeID && slotEventDataBuf[i].cGameID != 15)
				{
					num = slotEventDataBuf[i].dwLvLimit;
					break;
				}
			}
		}
		return num;
	}
}
