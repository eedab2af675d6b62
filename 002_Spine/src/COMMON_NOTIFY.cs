/// <summary>
/// Maps the coin-bank reply to CommonSubject's show-coin-bank notice code.
/// </summary>
public enum COMMON_NOTIFY
{
	ON_REPLY_COIN_BANK = CommonSubject.NotifyKind_ShowCoinBank,
}
