/// <summary>
/// Where the player leaves from with eGameAction.ON_CLICK_RETURN_BUTTON.
/// </summary>
public enum eGameState
{
	TABLE = 3,
}
