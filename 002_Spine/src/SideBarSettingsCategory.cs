/*
 * Builds the settings section of the side bar: a header, then one option for each entry of
 * SideBarDef.BUTTON_SETTING that CheckSettingMenu allows in the current state. The full and sound
 * button displays are refreshed, and the section starts folded with _length equal to the header
 * height.
 */
using UnityEngine;

public class SideBarSettingsCategory : cs_ngui_side_bar_category
{
    public SideBarSettingsCategory(bool bInTable) : base(bInTable)
    {

    }

    public void CreatSettingContent(GameObject parent, int category, int locY, int selectSpaceY, int optionSpaceY)
    {

		GameObject select = ResourcesBundleLoader.Load ("_prefab/ngui/sideBar/select", typeof(GameObject)) as GameObject;
		GameObject option = ResourcesBundleLoader.Load ("_prefab/ngui/sideBar/settingOption", typeof(GameObject)) as GameObject;

		_category = category;
		_locY = locY;
		_selectSpaceY = selectSpaceY;
		_optionSpaceY = optionSpaceY;
		_countDisplyItem = 0;

		CreatCategorySelect (
			select, 
			parent, 
			BUTTON_KEY_SETTING_SELECT,//Category Name Key
			GMethod.getLocalizeString ("44450"),//Category Name
			ICON_SELECT_SETTING, // Icon 
			BG_SELECT_DEFAULT //Bg Sprite Name
		);

		for (int i = 0; i < SideBarDef.BUTTON_SETTING.Count; ++i) {
            // An entry whose rule fails gets no option and does not add to _countDisplyItem.
            if (!CheckSettingMenu(SideBarDef.BUTTON_SETTING[i]))
                continue;
		
            CreatCategoryOption (
                option,
                parent,
                new Vector3 (0f, CalculateY (_locY, selectSpaceY, optionSpaceY, i), 0f),
                BUTTON_KEY_SETTING + SideBarDef.BUTTON_SETTING[i].GetKind.ToString (),//Content Name Key
                GMethod.getLocalizeString (SideBarDef.BUTTON_SETTING [i].GetTitleID.ToString ())//Content Name Key
            );
            _countDisplyItem++;
        }

		CloseCategoryFastVer ();
		ChangeFullBtnUIDisplaysInfo (_bFull);
		ChangeSoundBtnUIDisplaysInfo();
		_length = selectSpaceY;
		UpdateRedPoint ();
    }
    /// <summary>
    /// Decides, kind by kind, whether a settings entry is shown; any kind not listed here is
    /// hidden.
    /// </summary>
    private bool CheckSettingMenu(SideBarSettingObject sideBarSettingObj)
    {
        bool bCheckValue = false;
        switch (sideBarSettingObj.GetKind)
        {
            case (int)pos_config_kind.EVENT:
                if (GameConfig.OPEN_TARGET == 2 && Localization.language == "Chinese")
                {
                    bCheckValue = true;
                }
                break;
            // Shown while any account link is still missing. Two links count whenever they are
            // unbound. The SMS link counts only while the CanSMSLogin pref is 1, and the last two
            // only while the CanChinaLogin pref is 1.
            case (int)pos_config_kind.BIND_ACCOUNT:
                if (!cs_player_self_data.getInstance.IsFacebookBound())
                {
                    bCheckValue = true;
                }
                if (!cs_player_self_data.getInstance.IsSMSBound() && PlayerPrefs.GetInt("CanSMSLogin", 0) == 1)
                {
                    bCheckValue = true;
                }
                if (!cs_player_self_data.getInstance.IsSIWABound())
                {
                    bCheckValue = true;
                }
                if (!cs_player_self_data.getInstance.IsWeChatBound() && PlayerPrefs.GetInt("CanChinaLogin", 0) == 1)
                {
                    bCheckValue = true;
                }
                if (!cs_player_self_data.getInstance.IsQQBound() && PlayerPrefs.GetInt("CanChinaLogin", 0) == 1)
                {
                    bCheckValue = true;
                }
                break;
            // Switch account, switch sound and suggest are offered only outside a table.
            case (int)pos_config_kind.SWITCH_ACCOUNT:

                if (!_bInTable)
                {
                    bCheckValue = true;
                }
                break;
            // Paytable is offered only inside a table, and never for the listed game ids or slot
            // ids. The _bInTable check that follows overrides the first test.
            case (int)pos_config_kind.PAYTABLE:
                if (cs_player_self_data.getInstance.table_Info.game_id != 4 && cs_player_self_data.getInstance.table_Info.game_id != 5 && cs_player_self_data.getInstance.table_Info.game_id != 9 && cs_player_self_data.getInstance.table_Info.game_id != 16 && cs_player_self_data.getInstance.table_Info.game_id != 15 
					&& _slotID!=83 && _slotID!=85)
                {
                    bCheckValue = true;
                }

                if (!_bInTable)
                {
                    bCheckValue = false;
                }
                break;
            // Mute, big-win setting and channel switch are always offered.
            case (int)pos_config_kind.SWITCH_MUTE:
			case (int)pos_config_kind.BIG_WIN_SETTING:
                bCheckValue = true;
                break;
            case (int)pos_config_kind.SWITCH_CHANNEL: 
                bCheckValue = true;

                break;
            case (int)pos_config_kind.SWITCH_SOUND:
                if (!_bInTable)
                {
                    bCheckValue = true;
                }
                break;
            case (int)pos_config_kind.SUGGEST:
                if (!_bInTable)
                {
                    bCheckValue = true;
                }
                break;
            // Hidden only when the language is Simplified; every other language shows it.
            case (int)pos_config_kind.ENGLISH_LAGUAGE:
                if (Localization.language != "Simplified")
                {
                    bCheckValue = true;
                }
				else
				{
					bCheckValue = false;
				}
                break;
        }
       
        return bCheckValue;
    }
}
