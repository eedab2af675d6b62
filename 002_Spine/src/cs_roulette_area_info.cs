/// <summary>
/// Holds an unsigned type and parameter, both starting at zero. BetAreaInfo and reset each set both
/// back to zero.
/// </summary>
public class cs_roulette_area_info
{
    private uint _nType = 0;
    private uint _nParam = 0;

    public cs_roulette_area_info() { }

    public void BetAreaInfo()
    {
        reset();
    }

    public void reset()
    {
        _nType = 0;
        _nParam = 0;
    }

    public uint type { get { return _nType; } set { _nType = value; } }
    public uint param { get { return _nParam; } set { _nParam = value; } }
}
