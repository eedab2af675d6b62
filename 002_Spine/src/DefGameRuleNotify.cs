/// <summary>
/// PaytableCreateSubject codes of the paytable window.
/// </summary>
public enum DefGameRuleNotify
{
	/// <summary>
	/// Only the first three values are PaytableCreateSubject aliases; the bingo and VIP scatter
	/// entries are the fixed literals 4507 to 4510.
	/// </summary>
	CREATE_MONOPOLY_PAYTABLE = PaytableCreateSubject.NotifyKind_PCMonopoly,
	CREATE_FISHHUNTER_PAYTABLE = PaytableCreateSubject.NotifyKind_PCFishHunter,
	CREATE_FISHHUNTER2_PAYTABLE = PaytableCreateSubject.NotifyKind_PCFishHunter2,
	CREATE_BINGO_PAYTABLE = 4507,
	CREATE_VIP_SCATTER_PAYTABLE = 4508,
	CREATE_VIP_SCATTER_PAYTABLE2 = 4509,
	CREATE_VIP_SCATTER_PAYTABLE3 = 4510,
}
