/// <summary>
/// Table sizes shared by the nine-square tables.
/// </summary>
public class GameStatusBase
{
    /// <summary>Seats at a nine-square table, the size of its seat table.</summary>
    public const int GAME_SEAT_COUNT = 5;
}
