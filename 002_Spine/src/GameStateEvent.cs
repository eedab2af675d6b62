/// <summary>
/// GameStateSubject codes of the five-card poker table.
/// </summary>
public class GameStateEvent
{
	public const int five_other_rep = 4478;
	public const int five_other_rep2 = 4479;
	public const int five_other_apn = 4480;
	public const int five_apn_openCard = 4481;
	public const int five_other_show_coin = 4482;
}
