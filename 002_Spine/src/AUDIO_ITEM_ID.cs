/// <summary>
/// Background music of the select table (audio manager index).
/// </summary>
public enum AUDIO_ITEM_ID
{
	BGM_LOBBY = 2,
	BGM_SLOT_MACHINE = 9,
	BGM_VIP_SELETE_PAGE = 8,
}
