/// <summary>
/// Main kinds of the lobby game tables, the values of cs_player_self_data.lastGameTypeID.
/// </summary>
public class cs_data_game_table
{
    public enum eMainID
    {
        NONE = 0,
        SLOT = 3,
        CIRCLE_SLOT = 10,
        BINGO = 4,
        VOLLEYBALL = 5,
        KOF = 63,
        BINGOMAIN = 11,
    }
}
