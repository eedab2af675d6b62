/// <summary>
/// Plain holder for one bingo group's state: its ID, player count, a state code and an unsigned
/// timer, each exposed through a get/set property with no checks or side effects.
/// </summary>
public class cs_bingo_group_info
{
    private int _groupID = 0;
    private int _players = 0;
    private int _state = 0;
    private uint _timer = 0;

    public cs_bingo_group_info()
    {
   
    }

    public int GroupID
    {
        set{ _groupID = value; }
        get{ return _groupID; }
    }

    public int Players
    {
        set{ _players = value; }
        get{ return _players; }
    }

    public int State
    {
        set{ _state = value; }
        get{ return _state; }
    }

    public uint Timer
    {
        set { _timer = value; }
        get { return _timer; }
    }
}
