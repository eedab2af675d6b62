// Bingo 開獎盤面資料
public class cs_bingo_card_data
{
    private double _cardID = 0;
    /// <summary>
    /// Holds the 25 cells of a 5 by 5 card as one flat array; the slots start null, and the setter
    /// may swap in an array of any length.
    /// </summary>
    private cs_bingo_content_data[] _bingoCard = new cs_bingo_content_data[5 * 5];

    public cs_bingo_card_data()
    {

    }

    public double cardID
    {
        get { return _cardID; }
        set { _cardID = value; }
    }

    public cs_bingo_content_data[] bingoCard
    {
        get{ return _bingoCard; }
        set{ _bingoCard = value; }
    }

    /// <summary>
    /// Linear scan that returns the first cell whose number equals value, or null if none matches;
    /// every slot it reaches must already be filled.
    /// </summary>
    public cs_bingo_content_data GetContentByNumber( int value )
    {
        for( int index = 0; index < _bingoCard.Length; index++ )
        {
            if( _bingoCard[ index ].number == value )
            {
                return _bingoCard[ index ];
            }
        }

        return null;
    }
}

// Bingo 盤面號碼資料
public class cs_bingo_content_data
{
    private int _number = 0;
    private int _itemType = 0;

    public cs_bingo_content_data()
    {

    }

    public int number
    {
        get { return _number; }
        set { _number = value; }
    }

    public int itemType
    {
        get{ return _itemType; }
        set{ _itemType = value; }
    }
}
