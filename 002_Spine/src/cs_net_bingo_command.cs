/// <summary>
/// Bingo request types; 0 sets the bet, as the bingo scene sends by number.
/// </summary>
public class cs_net_bingo_command
{
    public enum BingoCommand
    {
        SET_BET_ID = 0,
    }
}
