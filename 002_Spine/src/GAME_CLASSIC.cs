/// <summary>
/// Game ids whose minor win message ends with the slot next-state action (Mario with its own).
/// </summary>
public enum GAME_CLASSIC
{
	SLOTS = DefGameID.SLOT,
	BAR = DefGameID.CLASSIC,
	LINZI = DefGameID.MATCH3,
	CHENGZHU = DefGameID.PAYLINEMAG,
	WUSHU = DefGameID.MATCH4,
	FINESTAR = DefGameID.GAMEID_PROB_SLOT,
	OLDSLOT = DefGameID.CLUSTER,
	KONGFU = DefGameID.NINESQUARE,
	MARIO = DefGameID.SMALLMARIO,
}
