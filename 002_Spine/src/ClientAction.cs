/// <summary>
/// Tournament client actions; requesting tournament data is action 41, which the tournament
/// windows also send by number.
/// </summary>
public enum ClientAction
{
    TOURNAMENT_REQUEST_DATA = 41,
    TOURNAMENT_LUCKYSTAR = 168,
}
