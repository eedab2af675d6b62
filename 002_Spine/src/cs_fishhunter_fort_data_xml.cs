/// <summary>
/// One fish hunter cannon (fort): its bet, firing interval in milliseconds, icon number and the
/// level, VIP and condition that unlock it.
/// </summary>
public class cs_fishhunter_fort_data_xml
{
    private int _id;
    private uint _bet;
    private int _interval;
    private int _bet_icon;          // 1-based icon number
    private int _level;
    private int _vip;
    private int _condition;

    public cs_fishhunter_fort_data_xml(int id, uint bet, int interval, int bet_icon, int level, int vip, int condition)
    {
        _id = id;
        _bet = bet;
        _interval = interval;
        _bet_icon = bet_icon;
        _level = level;
        _vip = vip;
        _condition = condition;
    }

    public int getId { get { return _id; } }
    public uint getBet { get { return _bet; } }
    public int getInterval { get { return _interval; } }
    public int getBetIcon { get { return _bet_icon; } }
}
