/// <summary>
/// Overall kinds of a Super Eight result (DefSuperEight.SUPER8_REC_*).
/// </summary>
public enum PrizeLine
{
	LineID_OV_NONE = DefSuperEight.SUPER8_REC_OVERALL_NONE,
	LineID_OV_FREE_SPIN = DefSuperEight.SUPER8_REC_SPECIAL,
	LineID_OV_JACKPOT = DefSuperEight.SUPER8_REC_OVERALL_BLUE7,
}
