/// <summary>
/// Holds one fixed set of tournament settings. The constructor copies its nineteen arguments into
/// private fields, and each read-only property returns one field as stored. Nothing can change a
/// value after construction, and nothing is checked or converted on the way in or out.
/// </summary>
public class cs_tournament_data_xml
{
	private int _id = 0;
	private int _tournament_id = 0;
	private int _runSec = 0;
	private int _cdSec = 0;
	/// <summary>
	/// _isOpen is an int, not a bool, and is passed through without interpretation, so callers
	/// decide what a nonzero value means.
	/// </summary>
	private int _isOpen = 0;
	private int _bonusRate = 0;
	private int _luckystarRate=0;
	private int _topicType=0;
	private int _land_id = 0;
	private int _type_id = 0;
	/// <summary>
	/// The eight _game_* fields are plain ints stored exactly as given, and no range is enforced
	/// here.
	/// </summary>
	private int _game_slot = 0;
	private int _game_bingo = 0;
	private int _game_horseracing = 0;
	private int _game_scratch = 0;
	private int _game_mjbingo = 0;
	private int _game_fishhunter = 0;
	private int _game_xiangqimj = 0;
    private int _game_fish2 = 0;

    /// <summary>
    /// The empty default never survives construction: the constructor always overwrites it with the
    /// sort_string argument, even when that argument is null.
    /// </summary>
    private string _sort_string = "";

	/// <summary>
	/// Every parameter except the last is an int, so swapped arguments still compile. game_fish2
	/// comes after game_xiangqimj and before sort_string, which is not the order its fields are
	/// assigned in.
	/// </summary>
	public cs_tournament_data_xml(int id,int tournament_id,int runSec,int cdSec,int isOpen,int bonusRate,int luckystarRate,int topicType,
        int land_id, int type_id, int game_slot, int game_bingo, int game_horseracing, int game_scratch, int game_mjbingo, int game_fishhunter, int game_xiangqimj,
        int game_fish2, string sort_string)
	{
		_id = id;
		_tournament_id = tournament_id;
		_runSec = runSec;
		_cdSec = cdSec;
		_isOpen = isOpen;
		_bonusRate = bonusRate;
		_luckystarRate = luckystarRate;
		_topicType = topicType;
		_land_id = land_id;
		_type_id = type_id;
		_game_slot = game_slot;
		_game_bingo = game_bingo;
		_game_horseracing = game_horseracing;
		_game_scratch = game_scratch;
		_game_mjbingo = game_mjbingo;
		_game_fishhunter = game_fishhunter;
        _game_xiangqimj = game_xiangqimj;
        _sort_string = sort_string;
        _game_fish2 = game_fish2;
    }

	public int getId
	{
		get {return _id;}
	}

	public int getTournamentId
	{
		get {return _tournament_id;}
	}

	public int getRunSec
	{
		get {return _runSec;}
	}

	public int getCDSec
	{
		get {return _cdSec;}
	}

	public int getIsOpen
	{
		get {return _isOpen;}
	}

	public int getBonusRate
	{
		get{return _bonusRate;}
	}

	public int getLuckystarRate
	{
		get{return _luckystarRate;}
	}
	public int getTopicType
	{
		get{return _topicType;}
	}
	
	public int getLandId
	{
		get{return _land_id;}
	}

	public int getTypeId
	{
		get{return _type_id;}
	}

	public int getGameSlot
	{
		get{return _game_slot;}
	}

	public int getGameBingo
	{
		get{return _game_bingo;}
	}

	public int getGameHorseRacing
	{
		get{return _game_horseracing;}
	}

	public int getGameScratch
	{
		get{return _game_scratch;}
	}

	public int getGameMJBingo
	{
		get{return _game_mjbingo;}
	}

	public int getGameFishHunter
	{
		get{return _game_fishhunter;}
	}

	public int getGameXiangqiMJ
	{
		get{return _game_xiangqimj;}
    }

	public int getGameFish2
	{
		get{return _game_fish2;}
	}

    public string getSortString
    {
        get { return _sort_string; }
    }
}
