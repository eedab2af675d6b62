/// <summary>
/// Codes of the flip coin bonus game.
/// </summary>
public class DefCommonCmd
{
	public const int ENTER_BONUS_COINBANK = 4462;
	public const int TURN_OFF_SPIN_M5 = 4463;
	public const int CLOSE_TRIGGERED_BY_TIMER = 4464;
}
