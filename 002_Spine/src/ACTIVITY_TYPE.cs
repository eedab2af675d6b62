/// <summary>
/// Activity number of the lucky bank.
/// </summary>
public class ACTIVITY_TYPE
{
	public const int LUCKY_BANK = 12;
}
