/// <summary>
/// Holds an id, a bingo total and a prize array. The 200-slot array from the declaration is
/// replaced by the constructor's array, so its length is whatever the caller passed.
/// </summary>
public class cs_bingo_prize_xml
{
    private int _id;
    private int _bingo_total;
    private int[] _prize = new int[200];

    public cs_bingo_prize_xml(int id, int bingo_total, int[] prize)
    {
        _id = id;
        _bingo_total = bingo_total;
        _prize = prize;
    }

    public int getId
    {
        get
        {
            return _id;
        }
    }

    public int getBingoTotal
    {
        get
        {
            return _bingo_total;
        }
    }

    public int[] getPrize
    {
        get
        {
            return _prize;
        }
    }
}
