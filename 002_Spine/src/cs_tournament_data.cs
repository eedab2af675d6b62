/// <summary>
/// Holds the current tournament state: the overall and in-club rank arrays, the tournament type and
/// time, a lucky-star state, and three message and info flags, all as plain get/set properties with
/// no checks. init puts every field back to its declared default: no rank arrays, -1 for type and
/// time, zero lucky-star state, and all flags false. It can therefore reset the object before new
/// data is filled in.
/// </summary>
public class cs_tournament_data
{
	public cs_tournament_rank_data[] tournamentRankInfo
	{
		get
		{
			return this._tournamentRankInfo;
		}
		set
		{
			this._tournamentRankInfo = value;
		}
	}

	public cs_tournament_rank_data[] tournamentRankInfoInClub
	{
		get
		{
			return this._tournamentRankInfoInClub;
		}
		set
		{
			this._tournamentRankInfoInClub = value;
		}
	}

	public int tournamentType
	{
		get
		{
			return this._tournamentType;
		}
		set
		{
			this._tournamentType = value;
		}
	}

	public int tournamentTime
	{
		get
		{
			return this._tournamentTime;
		}
		set
		{
			this._tournamentTime = value;
		}
	}

	public int LuckyStarState
	{
		get
		{
			return this._luckyStarState;
		}
		set
		{
			this._luckyStarState = value;
		}
	}

	public bool IsMessageOpen
	{
		get
		{
			return this._isMessageOpen;
		}
		set
		{
			this._isMessageOpen = value;
		}
	}

	public bool IsCallMessage
	{
		get
		{
			return this._isCallMessage;
		}
		set
		{
			this._isCallMessage = value;
		}
	}

	public bool IsGetInfoOnly
	{
		get
		{
			return this._isGetInfoOnly;
		}
		set
		{
			this._isGetInfoOnly = value;
		}
	}

	public void init()
	{
		this._tournamentRankInfo = null;
		this._tournamentRankInfoInClub = null;
		this._tournamentType = -1;
		this._tournamentTime = -1;
		this._luckyStarState = 0;
		this._isMessageOpen = false;
		this._isCallMessage = false;
		this._isGetInfoOnly = false;
	}

	private cs_tournament_rank_data[] _tournamentRankInfo;

	private cs_tournament_rank_data[] _tournamentRankInfoInClub;

	private int _tournamentType = -1;

	private int _tournamentTime = -1;

	private int _luckyStarState;

	private bool _isMessageOpen;

	private bool _isCallMessage;

	private bool _isGetInfoOnly;
}
