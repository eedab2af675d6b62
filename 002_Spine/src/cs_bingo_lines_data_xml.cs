/// <summary>
/// Pairs an id with an int array. The constructor replaces the initial five-slot array with the
/// caller's array as given.
/// </summary>
public class cs_bingo_lines_data_xml
{
    private int _id;
    private int[] _content = new int[5];

    public cs_bingo_lines_data_xml(int id, int[] content)
    {
        _id = id;
        _content = content;
    }

    public int getId
    {
        get
        {
            return _id;
        }
    }

    public int[] getContent
    {
        get
        {
            return _content;
        }
    }
}
