/// <summary>
/// FH2Event names of the fish hunter 2 server packets that FH2Services dispatches.
/// </summary>
public class FH2EventDef
{
	/// <summary>
	/// Each id equals an FH2Event constant, so code that switches on FH2Event values matches these
	/// ids too.
	/// </summary>
	public const int EVENT_ID_SHOOT = FH2Event.S2C_SHOOT;
	public const int EVENT_ID_SCENE = FH2Event.S2C_SCENE;
	public const int EVENT_ID_KILL_FISH = FH2Event.S2C_KILL_FISH;
	public const int EVENT_ID_SOMEBODY_SITDOWN = FH2Event.S2C_NOTIFY_OTHER_PLAYER_SIT;
	public const int EVENT_ID_SOMEBODY_STANDUP = FH2Event.S2C_NOTIFY_OTHER_PLAYER_STAND_UP;
	public const int EVENT_ID_CARD_NOTIFY = FH2Event.S2C_CARD_NOTIFY;
	public const int EVENT_ID_WEAPON = FH2Event.S2C_WEAPON;
	public const int EVENT_ID_RANGE_SHOOT = FH2Event.S2C_RANGE_SHOOT;
	/// <summary>
	/// EVENT_ID_FROZEN aliases S2C_FREEZE under a different name.
	/// </summary>
	public const int EVENT_ID_FROZEN = FH2Event.S2C_FREEZE;
	public const int EVENT_ID_ERASEFISH = FH2Event.S2C_ERASE_FISH;
	public const int EVENT_ID_EQUIP_FORT = FH2Event.S2C_FORT_EQUIP;
	public const int EVENT_ID_GAME_START_DONE = FH2Event.S2C_GAME_START;
	public const int EVENT_ID_KILL_FISHS = FH2Event.S2C_KILL_FISHS;
	public const int EVENT_ID_PLAYER_PEARL_UPDATE = FH2Event.S2C_PEARL_UPDATES;
	/// <summary>
	/// From here on the sources are FH2Event's TOUI_ members rather than its S2C_ packet ids.
	/// </summary>
	public const int EVENT_ID_GET_WEAPONCARD = FH2Event.TOUI_UPDATE_CARD;
	public const int EVENT_ID_CHIP_MERGE = FH2Event.TOUI_CHIP_MERGE;
	public const int EVENT_ID_GACHA_LIST = FH2Event.TOUI_UPDATE_GACHA;
	public const int EVENT_ID_GACHA_RESULT_SUCCESS = FH2Event.TOUI_SHOW_GACHA_REWARD;
	public const int EVENT_ID_NOTIFY_GACHA_REDDOT = FH2Event.TOUI_GACHA_REDDOT;
	public const int EVENT_ID_NOTIFY_CARDBAG_REDDOT = FH2Event.TOUI_CARDBAG_REDDOT;
	/// <summary>
	/// The last five ids are the plain literals 424 to 428, not FH2Event aliases, so nothing here
	/// keeps them apart from FH2Event's own numbers.
	/// </summary>
	public const int EVENT_ID_GACHA_RESULT_FAIL = 424;
	public const int EVENT_ID_GAMEAPI_KILL_FISHS_REPLY = 425;
	public const int EVENT_ID_SPEED_BGM = 426;
	public const int EVENT_ID_LOAD_NORMAL_WEAPON = 427;
	public const int EVENT_ID_ON_FORT_ITEM = 428;
}
