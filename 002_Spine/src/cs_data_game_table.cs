/// <summary>
/// Main kinds of the lobby game tables, the values of cs_player_self_data.lastGameTypeID.
/// </summary>
public class cs_data_game_table
{
    public enum eMainID
    {
        NONE = 0,
        SLOT = 1,
        CIRCLE_SLOT = 2,
        BINGO = 3,
        VOLLEYBALL = 4,
        KOF = 5,
        BINGOMAIN = 6,
    }
}
