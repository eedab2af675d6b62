/// <summary>
/// Game state notices of the classic machines, sent through GameStateSubject; the others are numbered after
/// GameStateSubject's own kinds.
/// </summary>
public class GSID
{
    // A seat's win once its reels stopped (seat, win), the idle machine, the spin (seat, by auto, spins left), the
    // gamble decision, the free-spin end (seat) and the machine jackpots (double[]): the notices the classic manager
    // and cs_classic_control send.
    public const int START_SETTLE = GameStateSubject.NotifyKind_SpinFinish;
    public const int UNLOCK = cs_subject_notify_msg.NTY_MACHINE_IDLE;
    public const int AUTO_SPIN_START = cs_subject_notify_msg.NTY_MACHINE_SPIN;
    public const int UNLOCK_TO_IDLE = cs_subject_notify_msg.NTY_MACHINE_GAMBLEDECISION;
    public const int FREE_GAME_START = 1504;
    public const int FREE_GAME_END = cs_subject_notify_msg.NTY_MACHINE_FREE_SPIN_END;
    public const int WheelBonus_Start = 1506;
    public const int WheelBonus_Normal_End = 1507;
    public const int WheelBonus_Super_End = 1508;
    public const int JP_RANDOM = cs_subject_notify_msg.NTY_STARTGAME_MJPINFO;
}
