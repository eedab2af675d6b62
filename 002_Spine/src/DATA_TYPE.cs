/// <summary>
/// valueB of client action 10 (player info request).
/// </summary>
public enum DATA_TYPE
{
	PROFILE = 0,
	ACH = 1,
}
