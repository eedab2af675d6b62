/// <summary>
/// One rank of the boss race overall prize table.
/// </summary>
public class cs_boss_overall_xml
{
    private int _id;
    private int _rank;
    private long _prize;

    public cs_boss_overall_xml(int id, int rank, long prize)
    {
        _id = id;
        _rank = rank;
        _prize = prize;
    }

    public int getRank { get { return _rank; } }
    public long getPrize { get { return _prize; } }
}
