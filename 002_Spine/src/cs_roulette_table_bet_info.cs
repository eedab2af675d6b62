/// <summary>
/// Keeps odds in an array sized once by the constructor. Writes outside 0 to size-1 are dropped,
/// and Odds hands out the array itself, not a copy.
/// </summary>
public class cs_roulette_table_bet_info
{
    private int _nSize;
    private int[] _nIconOdds;

    public cs_roulette_table_bet_info(int nSize)
    {
        _nSize = nSize;
        _nIconOdds = new int[nSize];
    }

    public int[] Odds
    {
        get
        {
            return _nIconOdds;
        }
    }

    public void SetOddsByOrder(int nOrder, int nOdds)
    {
        if (nOrder >= 0 && nOrder < _nSize)
        {
            _nIconOdds[nOrder] = nOdds;
        }
    }
}
