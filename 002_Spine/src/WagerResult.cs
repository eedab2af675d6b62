/// <summary>
/// Exposes the Super 8 wager win result as WagerResult.WIN.
/// </summary>
public class WagerResult
{
	public const int WIN = DefSuperEight.SUPER8_WAGER_RESULT_WIN;
}
