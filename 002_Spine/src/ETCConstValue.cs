/// <summary>
/// Message of a store error: the string id is the error base plus the error code.
/// </summary>
public class ETCConstValue
{
	public const int MSG_ID_WALKCASH_ERROR = (int)MessageId.NoCoinsLottery;
	public const int INDEX_WALKCASH_ERR_BASE = 9700;
}
