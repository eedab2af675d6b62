/// <summary>
/// Client actions of cs_main (9 leaves a table; its valueA is an eGameState).
/// </summary>
public enum eGameAction
{
	ON_CLICK_RETURN_BUTTON = 9,
	REQ_TYPE_OUT_OF_GAMBLE = (int)DefActType.ACT_TYPE_TYR_TO_LEAVE_WHR_GAMBLE, // valueA the horse racing table type
	ON_CLICK_REQ_TOURNAMENT_NOTIFY = 181,
	REQ_TYPE_HORSE_BET = 182,         // valueA target (horse 1-6, or a pair as tens and units), valueB tickets
	REQ_TYPE_HORSE_AUTO_BET = (int)DefActType.ACT_TYPE_AUTO_BET_ENABLE_CHANGE, // valueA 1 auto bet on, valueB rounds
}
