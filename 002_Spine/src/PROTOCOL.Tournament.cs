/// <summary>
/// Client action that asks for the tournament data (action 41).
/// </summary>
public enum PROTOCOL
{
    MSGREQUESTTOURNAMENT = ClientAction.TOURNAMENT_REQUEST_DATA,
}
