/// <summary>
/// Client actions and states the fish-hunter tournament panel uses.
/// </summary>
public static class cs_data_center
{
    /// <summary>
    /// Tournament data request; with CLIENT_ACTION_TOURNAMENT_RANK it asks for the ranking.
    /// </summary>
    public const uint CLIENT_ACTION_TYPE_FISH = (uint)ClientAction.TOURNAMENT_REQUEST_DATA;
    public const int CLIENT_ACTION_TOURNAMENT_RANK = 3;

    /// <summary>
    /// Lucky-star request; CLIENT_ACTION_LUCKYSTAR_RANK asks for its ranking.
    /// </summary>
    public const uint CLIENT_ACTION_TYPE_SYSTEM = (uint)ClientAction.TOURNAMENT_LUCKYSTAR;
    public const int CLIENT_ACTION_LUCKYSTAR_RANK = 0;

    /// <summary>
    /// Lucky-star round running.
    /// </summary>
    public const int LUCKY_STAR_STATE_INT = (int)LuckyStarState.YES;
}
