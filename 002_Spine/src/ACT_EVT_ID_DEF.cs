/// <summary>
/// Activity number of the lucky box.
/// </summary>
public class ACT_EVT_ID_DEF
{
	public const int EVT_LUCKYBOX = 11;
}
