/// <summary>
/// Notices cs_game_control sends for other seats (InGameTableSubject for seats, GameStateSubject for the game).
/// </summary>
public enum ObServerType
{
	OB_ENTER_OTHER_SEAT = InGameTableSubject.NotifyKind_JoinTable,
	OB_LEAVE_OTHER_SEAT = InGameTableSubject.NotifyKind_LeaveTable,
	OB_SPIN_START_Other = GameStateSubject.NotifyKind_Spin,
	OB_BONUS_GAME_Other = GameStateSubject.NotifyKind_BonusGame,
	OB_FREE_SPIN_START_Other = GameStateSubject.NotifyKind_FreeSpin,
	OB_FREE_SPIN_GAME_Other = GameStateSubject.NotifyKind_FreeSpinGame,
	OB_SPIN_END = GameStateSubject.NotifyKind_Idle,
	OB_GAMBLE_START = GameStateSubject.NotifyKind_EnterGamble,
	OB_GAMBLE_INFO = GameStateSubject.NotifyKind_PlayGamble,
	OB_GAMBLE_END = GameStateSubject.NotifyKind_CollectGamble,
	OB_SHOW_JP_INFO_ALL = GameStateSubject.NotifyKind_MACHINE_JACKPOT_UPDATE,
	OB_DECISION_START = GameStateSubject.NotifyKind_Gamble,
	OB_SPIN_PUBLIC_INFO_SYMBOL_RESET = 4411,
	OB_SPIN_PUBLIC_INFO_SYMBOL_RESET_FRUITS = 4412,
	OB_FREE_SPIN_END_JP = 4413,
	OB_FREE_SPIN_END_Who_OVER = GameStateSubject.NotifyKind_FreeSpinEnd, // the slot menu's free-spin end (CHANGE_GAMESTATE + FREESPIN_LEAVE)
	OB_WILD_WHEEL_Other = 4415,
}
