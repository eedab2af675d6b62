public enum RewardType
{
	TOURNAMENT
}

public enum SubjectKind
{
	/// <summary>
	/// Starts at 1, so a default 0 matches no subject.
	/// </summary>
	COMMON = 1,
	PLAYER_INFO,
	SNS_INFO,
	FRIENDS_INFO,
	TOURNAMENT,
	GIFT,
	RANK,
	COLLECT_BONUS,
	DAILYQUEST,
	DAILYLOGIN,
	NEWS,
	HINT,
	ACTIVITY,
	LOBBY_TABLE,
	IN_GAME_TABLE,
	GAME_STATE,
	EMOTION,
	PAY_MENT,
	RENAME,
	CLUB,
	CHAT,
	PACHISLOT,
	MONOPOLY,
	SELECT_TABLE_CREATION,
	RULE_CREATION,
	BOSSFIGHT,
	WHEEL_CARNIVAL,
	LOGIN,
	DAILY_PURCHASE_LIMIT,
	LOGIN_BONUS,
	ALTER_MESSAGE,
	ANIMATOR,
	UNIONSBATTLE
}

public static class TimeDefine
{
	/// <summary>
	/// A DateTime tick is 100 ns, so 10,000,000 ticks make one second; 25,000,000 ticks is 2.5 s.
	/// </summary>
	public const int DATE_TIME_SEC_PLACE = 10000000;
}

public enum UIVisibleType
{
	Active,
	Move
}

/// <summary>
/// Same strings as MouseMode in the Fantasia bonus game; keep them equal if values are compared
/// across both.
/// </summary>
public static class cs_TouchAction
{
	public const string DRAG = "Drag";

	public const string DOWN = "Down";

	public const string UP = "Up";
}
