/// <summary>
/// GameStateSubject and CommonSubject codes of the bonus coin bank.
/// </summary>
public class DefCommonData
{
	public const int RECVBONUSCOIN = 4465;
	public const int PB_Coinbank = CommonSubject.NotifyKind_ShowCoinBank;
}
