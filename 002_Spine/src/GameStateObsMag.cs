/// <summary>
/// GameStateSubject codes of the xiangqi mahjong menu.
/// </summary>
public class GameStateObsMag
{
	/// <summary>
	/// Every member aliases a GameStateSubject XiangqiMJ code, so these notices travel on the same
	/// subject as the other GameStateSubject notices.
	/// </summary>
	public const int NOTIFY_ENABLE_FLIP_BUTTON = GameStateSubject.NotifyKind_XiangqiMJ_TurnOnFlipButton;
	/// <summary>
	/// Enabling player operation uses the draw-button code.
	/// </summary>
	public const int NOTIFY_ENABLED_PLAYER_OPERATION = GameStateSubject.NotifyKind_XiangqiMJ_TurnOnDrawButton;
	public const int NOTIFY_WATCHPLATE_INIT = GameStateSubject.NotifyKind_XiangqiMJ_WatchPlateInitSet;
	public const int NOTIFY_WATCHPLATE_START = GameStateSubject.NotifyKind_XiangqiMJ_WatchPlateStart;
	public const int NOTIFY_WATCHPLATE_END = GameStateSubject.NotifyKind_XiangqiMJ_WatchPlateEnd;
	public const int NOTIFY_SWITCH_LISTEN = GameStateSubject.NotifyKind_XiangqiMJ_ToListen;
	/// <summary>
	/// The start and reset of the paytable hand type map to the word effect code and the reset
	/// paytable code.
	/// </summary>
	public const int NOTIFY_PAYTABLE_HAND_TYPE_START = GameStateSubject.NotifyKind_XiangqiMJ_PaytableWordFX;
	public const int NOTIFY_PAYTABLE_HAND_TYPE_RESET = GameStateSubject.NotifyKind_XiangqiMJ_ResetPaytable;
	public const int NOTIFY_INIT_BETS = GameStateSubject.NotifyKind_XiangqiMJ_InitData;
	public const int NOTIFY_WIN_REWARD = GameStateSubject.NotifyKind_XiangqiMJ_ShowRewardMoney;
	/// <summary>
	/// Player spin is the auto next spin code, and the autospin button has its own enable code.
	/// </summary>
	public const int NOTIFY_PLAYER_SPIN = GameStateSubject.NotifyKind_XiangqiMJ_AutoNextSpin;
	public const int NOTIFY_UPDATE_FREE_TICKET = GameStateSubject.NotifyKind_XiangqiMJ_UpdateFreeTicket;
	public const int NOTIFY_DESTROY_LISTEN = GameStateSubject.NotifyKind_XiangqiMJ_CloseListenUI;
	public const int NOTIFY_AUTOSPIN_UIACTIVEBUTTON = GameStateSubject.NotifyKind_XiangqiMJ_EnableAutoSpinBtn;
}
