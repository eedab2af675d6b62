/// <summary>
/// Symbol kinds of the classic roulette table: symbols above FREE_SPIN are the bonus symbols.
/// </summary>
public class cs_game_data
{
    public enum symbol_Status
    {
        NONE = 0,
        REWARD = 1,
        FREE_SPIN = 2,
        BONUS = 3,
    }
}
