/// <summary>
/// Codes cs_classic_control sends to the table, game state and player info subjects.
/// </summary>
public class cs_subject_notify_msg
{
	/// <summary>
	/// NTY_OHTEA_SIT and NTY_OTHER_STANDUP hold the same values as obj_kind.PLAYER_JOIN and
	/// PLAYER_LEAVE.
	/// </summary>
	public const int NTY_OHTEA_SIT = InGameTableSubject.NotifyKind_JoinTable;
	public const int NTY_OTHER_STANDUP = InGameTableSubject.NotifyKind_LeaveTable;
	public const int NTY_MACHINE_IDLE = GameStateSubject.NotifyKind_Idle;
	public const int NTY_MACHINE_SPIN = GameStateSubject.NotifyKind_Spin;
	/// <summary>
	/// This equals notifyCommand.SET_BONUS_GAME and state_kind.BONUS_GAME, so any of the three
	/// names gives the same code.
	/// </summary>
	public const int NTY_SHOW_BONUS_GAME = GameStateSubject.NotifyKind_BonusGame;
	public const int NTY_MACHINE_ENTERGAMBLE = GameStateSubject.NotifyKind_EnterGamble;
	/// <summary>
	/// NTY_MACHINE_GAMBLE and NTY_MACHINE_GAMBLEDECISION read two different GameStateSubject
	/// members, PlayGamble and Gamble.
	/// </summary>
	public const int NTY_MACHINE_GAMBLE = GameStateSubject.NotifyKind_PlayGamble;
	public const int NTY_MACHINE_GAMBLEDECISION = GameStateSubject.NotifyKind_Gamble;
	public const int NTY_MACHINE_COLLECTGAMBLEBANK = GameStateSubject.NotifyKind_CollectGamble;
	public const int NTY_MACHINE_FREE_SPIN_END = GameStateSubject.NotifyKind_FreeSpinEnd;
	/// <summary>
	/// Unlike the other machine codes here, which come from GameStateSubject, this one is taken
	/// from PlayInfoSubject.
	/// </summary>
	public const int NTY_JOINGAME_JACKPOT = PlayInfoSubject.NotifyKind_SetJackpot;
	public const int NTY_STARTGAME_MJPINFO = GameStateSubject.NotifyKind_MACHINE_JACKPOT_UPDATE;
}
