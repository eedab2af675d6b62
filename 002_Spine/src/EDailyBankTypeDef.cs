/// <summary>
/// valueA of client action 55.
/// </summary>
public enum EDailyBankTypeDef
{
	EDAILYBANK_OPEN_BANK_UI = 1,
	EDAILYBANK_OPEN_FUND_UI = 2,
}
