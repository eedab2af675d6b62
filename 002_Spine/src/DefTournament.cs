////+= ===========================================================================
///|  This file is common defines.
////+= ===========================================================================

class DefTournament
{
	/// <summary>
	/// Each group restarts at 0x00, so the same number means different things in different groups
	/// and a value only makes sense together with its group.
	/// </summary>
	public const int TOURNAMENT_ACT_CLOSE = 0x00;
	public const int TOURNAMENT_ACT_OPEN = 0x01;

	public const int TOURNAMENT_DATA_CLUB = 0x00;
	public const int TOURNAMENT_DATA_PERSON = 0x01;

	public const int TOURNAMENT_REQ_INFO = 0x00;
	public const int TOURNAMENT_REQ_INFO_SELF = 0x01;
	public const int TOURNAMENT_REQ_OVERALL_RANK = 0x02;
	public const int TOURNAMENT_REQ_CLUB_RANK = 0x03;
	public const int TOURNAMENT_REQ_RANK_LIST = 0x04;

	public const int TOURNAMENT_MATCH_TYPE_CLUB = 0x00;
	public const int TOURNAMENT_MATCH_TYPE_PERSON = 0x01;

	/// <summary>
	/// Lucky star states step from 0x00 to 0x03 in the order listed.
	/// </summary>
	public const int ETLUCKYSTAR_STATE_NONEINFO = 0x00;
	public const int ETLUCKYSTAR_STATE_IDLE = 0x01;
	public const int ETLUCKYSTAR_STATE_PREPARE = 0x02;
	public const int ETLUCKYSTAR_STATE_TAKE_EFFECT = 0x03;

	public const int LUCKYSTAR_ICON_STATE_EXP = 0x00;
	public const int LUCKYSTAR_ICON_STATE_STAR = 0x01;

	/// <summary>
	/// Tournament game types run 0x00 to 0x07, and the two fish hunter games have separate codes,
	/// 0x05 and 0x07.
	/// </summary>
	public const int TOURNAMENT_TYPE_SLOT = 0x00;
	public const int TOURNAMENT_TYPE_BINGO = 0x01;
	public const int TOURNAMENT_TYPE_HORSE = 0x02;
	public const int TOURNAMENT_TYPE_SCRATCH = 0x03;
	public const int TOURNAMENT_TYPE_MJBINGO = 0x04;
	public const int TOURNAMENT_TYPE_FISHHUNTER = 0x05;
	public const int TOURNAMENT_TYPE_XIANGQIMJ = 0x06;
	public const int TOURNAMENT_TYPE_FISHHUNTER2 = 0x07;

};
