/// <summary>
/// The table the player is on: written by cs_main when the server moves the player (MOVETABLE),
/// read by every scene to find its game and bet room.
/// </summary>
public class cs_game_table_info
{
    public uint game_table_id = 0;
    /// <summary>GameConfig.GAME_ID_*; 0 is the lobby.</summary>
    public int game_id = 0;
    /// <summary>
    /// Play area sent with the table. Nine-square tables carry extra data in the high byte, so
    /// only the low byte names the bet room.
    /// </summary>
    public uint play_area_id = 0;

    /// <summary>
    /// The bet room id of the table (the low byte of the play area), the key of the lobby and
    /// slot tables.
    /// </summary>
    public uint getBetID()
    {
        return play_area_id & 0xFF;
    }
}
