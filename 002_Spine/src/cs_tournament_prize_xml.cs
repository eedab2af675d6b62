/// <summary>
/// Holds one fixed prize entry that pairs a tournament id and a rank with an int prize. The
/// constructor sets all four fields, and the properties only read them.
/// </summary>
public class cs_tournament_prize_xml
{
	private int _id = 0;
	private int _tournament_id = 0;
	private int _rank = 0;
	private int _prize = 0;

	public cs_tournament_prize_xml(int id, int tournament_id, int rank, int prize)
	{
		_id = id;
		_tournament_id = tournament_id;
		_rank = rank;
		_prize = prize;
	}

	public int getId
	{
		get{return _id;}
	}

	public int getTournamentId
	{
		get{return _tournament_id;}
	}

	public int getRank
	{
		get{return _rank;}
	}

	public int getPrize
	{
		get{return _prize;}
	}
}
