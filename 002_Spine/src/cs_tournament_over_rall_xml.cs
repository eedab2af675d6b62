/// <summary>
/// Holds one fixed id, rank and prize triple. The prize here is a long, wider than the int prize in
/// cs_tournament_prize_xml.
/// </summary>
public class cs_tournament_over_rall_xml
{
	private int _id = 0;
	private int _rank = 0;
	private long _prize = 0;

	public cs_tournament_over_rall_xml(int id, int rank, long prize)
	{
		_id = id;
		_rank = rank;
		_prize = prize;
	}

	public int getId
	{
		get{return _id;}
	}

	public int getRank
	{
		get{return _rank;}
	}

	public long getPrize
	{
		get{return _prize;}
	}
}
