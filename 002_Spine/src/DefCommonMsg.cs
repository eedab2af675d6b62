/// <summary>
/// First message id of the machine jackpot messages (grand, major, minor, mini, MJP5).
/// </summary>
public class DefCommonMsg
{
	public const int SLOT_BONUS_WIN_GRAND = (int)MessageId.TypeMachineGrandJackpot;
}
