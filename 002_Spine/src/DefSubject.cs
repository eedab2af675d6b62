/// <summary>
/// Codes of the Super Eight table (GameStateSubject), its free coins (PlayInfoSubject) and the racing messages (message ids).
/// </summary>
public enum DefSubject
{
	/// <summary>
	/// The members take their numbers from GameStateSubject, NotifyKind, PlayInfoSubject and
	/// MessageId, so each one is meaningful only on its own channel.
	/// </summary>
	SUPEREIGHT_WAGER = GameStateSubject.NotifyKind_CollectWager,
	SUPEREIGHT_AUTO_WAGER = GameStateSubject.NotifyKind_AUTO_ENTER_WAGER,
	SUPEREIGHT_AUTO_STAR_WAGER = GameStateSubject.NotifyKind_AUTO_WAGER,
	SUPEREIGHT_SELECT_WAGER = GameStateSubject.NotifyKind_Auto_SelectWager,
	SUPEREIGHT_WAGER_MENU_HIDE_UI = GameStateSubject.NotifyKind_S8_WAGER_BTN_SHOW,
	SUPEREIGHT_WAGER_MENU_HIDE_UI2 = GameStateSubject.NotifyKind_S8_INWAGER_BTN_SHOW,
	/// <summary>
	/// This member comes from NotifyKind.NotifyKind_RoundOver, which is the literal 4200, not a
	/// GameStateSubject code.
	/// </summary>
	SUPEREIGHT_LOCK_SPIN_BUTTON_ONLY = NotifyKind.NotifyKind_RoundOver,
	/// <summary>
	/// The nine-square members have the same values as NotifyKind's SpinFinish, FeverAnim and
	/// SlotOverallBgActive entries.
	/// </summary>
	NINESQUARE_FINISH_SPIN = GameStateSubject.NotifyKind_SpinFinish,
	SLOT_NINESQUARE_PLAY_OVERALL_EFFECT = GameStateSubject.NotifyKind_FeverAnim,
	SLOT_NINESQUARE_HIDE_OVERALL_EFFECT = GameStateSubject.NotifyKind_Slot_Overall_FullAnimEnd,
	SUBJECT_PLAYINFO_GET_FREE_COLIN = PlayInfoSubject.NotifyKind_AddMoney,
	/// <summary>
	/// A literal 4523, one past DefObserver's 4522.
	/// </summary>
	SUBJ_PLAY_SPECIAL_COIN_OVER = 4523,
	SUBJ_MSG_RACING_FIRSTLOGIN = MessageId.racingFirstLoginEnd,
	SUBJ_MSG_RACING_LOGOUT = MessageId.racingLogoutEnd,
}
