/// <summary>
/// GameStateSubject codes of the classic slot seats.
/// </summary>
public enum state_kind
{
	/// <summary>
	/// FREE_GAME_ST, BASE_GAME_ST and MWINU are the literals 4471–4473, not GameStateSubject
	/// constants. FREE_GAME is a separate member.
	/// </summary>
	FREE_GAME_ST = 4471,
	BASE_GAME_ST = 4472,
	END_TURN = GameStateSubject.NotifyKind_SpinFinish,
	MWINU = 4473,
	FREE_GAME = GameStateSubject.NotifyKind_FreeSpin,
	BONUS_GAME = GameStateSubject.NotifyKind_BonusGame,
	SHOW_BIG_WIN_DIALOG = GameStateSubject.NotifyKind_BigWin,
	SHOW_JACKPOT_DIALOG = GameStateSubject.NotifyKind_Jackpot,
	MEGA_WIN = GameStateSubject.NotifyKind_MegaWin,
	/// <summary>
	/// Levels 1 to 3 map in order to the grand, major and minor win codes.
	/// </summary>
	SLOT_INIT_JP_LEVEL1_WIN = GameStateSubject.NotifyKind_GrandWin,
	SLOT_INIT_JP_LEVEL2_WIN = GameStateSubject.NotifyKind_MajorWin,
	SLOT_INIT_JP_LEVEL3_WIN = GameStateSubject.NotifyKind_MinorWin,
}
