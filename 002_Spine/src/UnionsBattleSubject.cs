/*
 * Holds the unions battle notification codes and one shared UnionsBattleSubject built lazily
 * through Soloist on the first read of Instance.
 */
using UnityEngine;

public class UnionsBattleSubject : Subject
{
    /// <summary>
    /// OPEN_ACTIVITY and CLOSE_ACTIVITY alias 1006 and 1007, the rank info open and close codes, so
    /// either name gives the same value.
    /// </summary>
    public const int OPEN_ACTIVITY = NotifyKind_OpenRankInfo;
    public const int CLOSE_ACTIVITY = NotifyKind_CloseRankInfo;

	// UI
	public const int NotifyKind_UpdateInfo		    = 1000;
	public const int NotifyKind_UpdateRank		    = 1001;
	public const int NotifyKind_UpdateSingleRank	= 1002;
	public const int NotifyKind_MsgReward			= 1003;
	public const int NotifyKind_UpdateSelfInfo		= 1004;
	public const int NotifyKind_CloseInGameUI		= 1005;
	public const int NotifyKind_OpenRankInfo        = 1006;
	public const int NotifyKind_CloseRankInfo       = 1007;
	public const int NotifyKind_ChangeInGameState   = 1008;
	public const int NotifyKind_UpdateInGameReward  = 1009;
	public const int NotifyKind_Client_ChangeTestData = 1010;
	public const int NotifyKind_Client_IsUpdateData = 1011;
	/// <summary>
	/// The codes run from 1000 to 1012 with no gaps, so a new one would take 1013.
	/// </summary>
	public const int NotifyKind_FreshTime = 1012;

	
	public UnionsBattleSubject() : base( "UnionsBattleSubject" )
	{
	}
	
	public static UnionsBattleSubject Instance
	{
		get
		{
			return Soloist.instance;
		}
	}
	
	private class Soloist
	{
		static Soloist() { }
		public Soloist() { }
		
		internal static readonly UnionsBattleSubject instance = new UnionsBattleSubject();
	}
	
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.UNIONSBATTLE;
	}
}
