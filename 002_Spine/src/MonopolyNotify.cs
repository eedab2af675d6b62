/// <summary>
/// MonopolySubject codes under the names of the monopoly info screen (new codes from 4300).
/// </summary>
public class MonopolyNotify
{
	/// <summary>
	/// The first fourteen codes alias MonopolySubject; the rest are the literals 4440 to 4448.
	/// </summary>
	public const int GAME_SETTING = MonopolySubject.NotifyKind_GameStart;
	public const int BROAD_CAST_MONEY = MonopolySubject.NotifyKind_UpdateMoney;
	/// <summary>
	/// GAME_ROLL_INFO is the next-turn code, and GAME_ROLLING is the roll code.
	/// </summary>
	public const int GAME_ROLL_INFO = MonopolySubject.NotifyKind_NextTurn;
	public const int GAME_ROLLING = MonopolySubject.NotifyKind_Roll;
	public const int MONOLAYER_CARD_MISSION = MonopolySubject.NotifyKind_ShowCard;
	public const int GAME_IS_OVER = MonopolySubject.NotifyKind_Result;
	/// <summary>
	/// ROLL_IS_DONE is bound to the code for all rolls ending, not to a single roll.
	/// </summary>
	public const int ROLL_IS_DONE = MonopolySubject.NotifyKind_AllRollEnd;
	public const int SHOW_SPIN_BUTTON = MonopolySubject.NotifyKind_ShowSpin;
	public const int FLYING_JP = MonopolySubject.NotifyKind_JpWinner;
	public const int SPLIT_FORTUNE_EFFECT = MonopolySubject.NotifyKind_Snatch;
	public const int MUSIC_SPEED = MonopolySubject.NotifyKind_SyncMusicSpeed;
	public const int FLYING_MONEY = MonopolySubject.NotifyKind_ShowChipEffect;
	/// <summary>
	/// The two curtain names take the curtain closed and curtain opened codes.
	/// </summary>
	public const int CURTAIN_UNABLE = MonopolySubject.NotifyKind_CurtainClosed;
	public const int CURTAIN_ALL_OPEN = MonopolySubject.NotifyKind_CurtainOpened;
	/// <summary>
	/// From here on the codes count up by one, from 4440 to 4448, with no subject behind them.
	/// </summary>
	public const int MONOLAYER_SKIP_BONUS = 4440;
	public const int REQ_AUTOPLAY = 4441;
	public const int CLEAR_MONOLAYER_POPUP = 4442;
	public const int ASK_ALL_FIELDS_REBET = 4443;
	public const int SET_MAIN_PLAYER_ROLL = 4444;
	public const int FORCE_MOVE_TO_BYPOS = 4445;
	public const int ASK_AUTOMATION = 4446;
	public const int SET_NPC_ICONS = 4447;
	public const int FORCE_RESPIN = 4448;
}
