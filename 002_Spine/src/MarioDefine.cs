/// <summary>
/// Mario jackpot code, equal to the machine jackpot update code.
/// </summary>
public class MarioDefine
{
	public const int MARIO_SET_JP = GameStateSubject.NotifyKind_MACHINE_JACKPOT_UPDATE;
}
