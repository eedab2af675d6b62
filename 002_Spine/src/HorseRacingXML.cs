/// <summary>
/// Ids of the horse racing game as the lobby and tournament lists know it.
/// </summary>
public class HorseRacingXML
{
    /// <summary>
    /// The horse racing table id (HorseRacingTableData), listed among the tournament bet ids.
    /// </summary>
    public const int TOURNAMENT_GAME_ID = GameConfig.PATCH_DATA_INDEX_HORSERACING;
}
