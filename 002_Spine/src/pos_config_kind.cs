/// <summary>
/// Entries of the settings side bar: the kinds of SideBarDef (SIDE_SETTING_TYPE_*), which name the side bar's
/// option objects ("Setting" + kind) and its click cases.
/// </summary>
public enum pos_config_kind
{
	EVENT = SideBarDef.SIDE_SETTING_TYPE_NULL,
	BIND_ACCOUNT = SideBarDef.SIDE_SETTING_TYPE_BINDFB,
	SWITCH_ACCOUNT = SideBarDef.SIDE_SETTING_TYPE_LOGOUT,
	PAYTABLE = SideBarDef.SIDE_SETTING_TYPE_FULL,
	SWITCH_MUTE = SideBarDef.SIDE_SETTING_TYPE_RATEAPP,
	BIG_WIN_SETTING = SideBarDef.SIDE_SETTING_TYPE_ITEM,
	SWITCH_CHANNEL = SideBarDef.SIDE_SETTING_TYPE_CHAT,
	SWITCH_SOUND = SideBarDef.SIDE_SETTING_TYPE_SOUND,
	SUGGEST = SideBarDef.SIDE_SETTING_TYPE_CONTACT,
	ENGLISH_LAGUAGE = SideBarDef.SIDE_SETTING_TYPE_FANPAGE,
}
