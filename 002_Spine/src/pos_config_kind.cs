/// <summary>
/// Entries of the settings side bar.
/// </summary>
public enum pos_config_kind
{
	EVENT = 0,
	BIND_ACCOUNT,
	SWITCH_ACCOUNT,
	PAYTABLE,
	SWITCH_MUTE,
	BIG_WIN_SETTING,
	SWITCH_CHANNEL,
	SWITCH_SOUND,
	SUGGEST,
	ENGLISH_LAGUAGE,
}
