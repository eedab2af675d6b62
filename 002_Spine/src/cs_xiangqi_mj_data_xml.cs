/// <summary>
/// Holds one fixed row of game settings. The constructor copies nine int arguments into private
/// fields, and each property returns one of them unchanged.
/// </summary>
public class cs_xiangqi_mj_data_xml
{
	private int _id = 0;
	private int _name_id = 0;
	private int _order = 0;
	private int _level = 0;
	private int _vipLevel = 0;
	private int _bigWinCopper = 0;
	private int _bigWinSilver = 0;
	/// <summary>
	/// _is_tournament is an int that is passed through without interpretation, so callers decide
	/// what nonzero means.
	/// </summary>
	private int _is_tournament = 0;
	private int _tournament_type = 0;

	/// <summary>
	/// The parameter names differ from the field and getter names: vip_level fills _vipLevel,
	/// copper fills _bigWinCopper and silver fills _bigWinSilver. Since all nine parameters are
	/// ints, swapped arguments compile silently.
	/// </summary>
	public cs_xiangqi_mj_data_xml(int id, int name_id, int order, int level, int vip_level, int copper, int silver, int is_tournament, int tournament_type)
	{
		_id = id;
		_name_id = name_id;
		_order = order;
		_level = level;
		_vipLevel = vip_level;
		_bigWinCopper = copper;
		_bigWinSilver = silver;
		_is_tournament = is_tournament;
		_tournament_type = tournament_type;
	}
	
	public int getId
	{
		get{return _id;}
	}

	public int getNameId
	{
		get{return _name_id;}
	}

	public int getOrder
	{
		get{return _order;}
	}

	public int getLevel
	{
		get{return _level;}
	}

	public int getVipLevel
	{
		get{return _vipLevel;}
	}

	public int getBigWinCopper
	{
		get{return _bigWinCopper;}
	}

	public int getBigWinSilver
	{
		get{return _bigWinSilver;}
	}

	public int getIsTournament
	{
		get{return _is_tournament;}
	}

	public int getTournamentType
	{
		get{return _tournament_type;}
	}
}
