// 送出協議類型
public class ProtocolFishHunterSend
{
    /// <summary>
    /// Top-level command, written as a short right after the game ID; ACTION packets then carry one
    /// of the sub-types below, and KILL_FISH packets carry a list of fish IDs.
    /// </summary>
    public const int GAMECMD_FISHHUNTER_NONE = 0;
    public const int GAMECMD_FISHHUNTER_ACTION = 1;
    public const int GAMECMD_FISHHUNTER_KILL_FISH = 2;
}
// 發送動作子類型
public class ProtocolFishHunterAction_Sub
{
	/// <summary>
	/// Sub-type written as the short after GAMECMD_FISHHUNTER_ACTION; REQUIRE (8) is used for two
	/// requests, told apart by their int values.
	/// </summary>
	public const int GAMECMD_ACT_FISHHUNTER_NONE = 0;
	public const int GAMECMD_ACT_FISHHUNTER_SHOOT = 1;
	public const int GAMECMD_ACT_FISHHUNTER_HIT = 2;
	public const int GAMECMD_ACT_FISHHUNTER_SIT = 3;
	public const int GAMECMD_ACT_FISHHUNTER_BET_CHANGE = 4;
	public const int GAMECMD_ACT_FISHHUNTER_FINISH_HIT = 5;
    public const int GAMECMD_ACT_FISHHUNTER_SKILL = 6;
    public const int GAMECMD_ACT_JOIN_GAME = 7;
    public const int GAMECMD_ACT_FISHHUNTER_REQUIRE = 8;
}
