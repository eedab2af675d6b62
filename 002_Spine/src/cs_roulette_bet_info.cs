/// <summary>
/// Chip amounts for one roulette bet; uint, so none can be negative.
/// </summary>
public class cs_roulette_bet_info
{
    public uint dwPlacedValue = 0;          // 배팅한 칩
    public uint dwWinValue = 0;             // 배당금
    public uint dwLoseValue = 0;            // 잃은 금액
}
