/// <summary>
/// Shared definitions: reward and subject kinds, a tick constant, a UI visibility mode, touch
/// action strings, and a static table of per-figure sprite suffixes and transforms. Only
/// DefCommon.Growup and the elements of its arrays can change at run time; everything else is a
/// constant or enum member.
/// </summary>
public enum RewardType
{
	TOURNAMENT,
	/// <summary>
	/// Alias of TOURNAMENT with the same value 0, so ToString on either value may print either
	/// name.
	/// </summary>
	TournamentReward = TOURNAMENT,
}

public enum SubjectKind
{
	/// <summary>
	/// Starts at 1, so a default SubjectKind of 0 matches no member; later values follow implicitly
	/// up to UNIONSBATTLE at 33, so inserting a member shifts every value after it.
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
	/// Number of 100-nanosecond DateTime ticks in one second: 25000000 ticks divided by it gives 2
	/// seconds in integer division.
	/// </summary>
	public const int DATE_TIME_SEC_PLACE = 10000000;
}

public enum UIVisibleType
{
	Active,
	Move
}

public static class cs_TouchAction
{
	public const string DRAG = "Drag";

	public const string DOWN = "Down";

	public const string UP = "Up";
}

/// <summary>
/// Figure of the bunny girl drawn in the NGUI panels: whether the grown-up figure is used, and per
/// figure id the sprite name suffixes and the transforms of body, ears and face.
/// </summary>
public static class DefCommon
{
    public static bool Growup = false;

    /// <summary>
    /// Each table holds one entry, so index 0 is the only valid figure id and any other index
    /// throws IndexOutOfRangeException; keep all twelve arrays the same length.
    /// </summary>
    public static readonly string[] TOTO_BODY_MAPPING = { "0" };
    public static readonly string[] TOTO_EARS_MAPPING = { "0" };
    public static readonly string[] TOTO_FACE_MAPPING = { "0" };

    public static readonly UnityEngine.Vector3[] TOTO_BODY_POS = { UnityEngine.Vector3.zero };
    public static readonly UnityEngine.Vector3[] TOTO_EARS_POS = { UnityEngine.Vector3.zero };
    public static readonly UnityEngine.Vector3[] TOTO_FACE_POS = { UnityEngine.Vector3.zero };

    public static readonly UnityEngine.Vector3[] TOTO_BODY_EUL = { UnityEngine.Vector3.zero };
    public static readonly UnityEngine.Vector3[] TOTO_EARS_EUL = { UnityEngine.Vector3.zero };
    public static readonly UnityEngine.Vector3[] TOTO_FACE_EUL = { UnityEngine.Vector3.zero };

    public static readonly UnityEngine.Vector3[] TOTO_BODY_SCA = { UnityEngine.Vector3.one };
    public static readonly UnityEngine.Vector3[] TOTO_EARS_SCA = { UnityEngine.Vector3.one };
    public static readonly UnityEngine.Vector3[] TOTO_FACE_SCA = { UnityEngine.Vector3.one };
}
