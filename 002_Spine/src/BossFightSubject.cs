/// <summary>
/// Boss fight channel. 1013 is unused, and 1014 and 1015 follow after it.
/// </summary>
public class BossFightSubject : Subject 
{
	/// <summary>
	/// Lobby 開啟UI
	/// </summary>
	public const int NotifyKind_LobbyOpenUI           = 1000;

	/// <summary>
	/// Lobby 關閉UI
	/// </summary>
	public const int NotifyKind_LobbyCloseUI          = 1001;

	/// <summary>
	/// 更新Lobby資訊
	/// </summary>
	public const int NotifyKind_LobbyUpdate           = 1002;

	/// <summary>
	/// BUUUUM! 關閉
	/// </summary>
	public const int NotifyKind_InGameBossHide        = 1003;

	/// <summary>
	/// BUUUUM! 開啟
	/// </summary>
	public const int NotifyKind_InGameBossShow        = 1004;

	/// <summary>
	/// 更新BUUUUM! 狀態
	/// </summary>
	public const int NotifyKind_InGameBossState       = 1005;

	/// <summary>
	/// 更新BUUUUM! 當前魔神
	/// </summary>
	public const int NotifyKind_InGameBossHit         = 1006;

	/// <summary>
	/// 更新BUUUUM! 生命值
	/// </summary>
	public const int NotifyKind_InGameBossHeart       = 1007;

	/// <summary>
	/// 更新BUUUUM! 新訊息
	/// </summary>
	public const int NotifyKind_InGameBossNews        = 1008;

	/// <summary>
	/// 通知BUUUUM! 獎勵領取
	/// </summary>
	public const int NotifyKind_InGameBossGetReward   = 1009;

	/// <summary>
	/// 更新BUUUUM! 總覽資訊
	/// </summary>
	public const int NotifyKind_UpdateOverRall        = 1010;

	/// <summary>
	/// Gate Hit On
	/// </summary>
	public const int NotifyKind_GateOn                = 1011;

	/// <summary>
	/// Gate Hit Off
	/// </summary>
	public const int NotifyKind_GateOff               = 1012;

	// 十連勝處理
	public const int NotifyKind_UpdateInGameRankUI    = 1014;

	// 佔存處理
	public const int NotifyKind_UpdateInGameRank      = 1015;

	/// <summary>
	/// Unlike most subjects, this file has no region markers, but it follows the same singleton
	/// pattern.
	/// </summary>
	public BossFightSubject() : base( "BossFightSubject"){ }

	/// <summary>
	/// A single shared instance, created on first access.
	/// </summary>
	public static BossFightSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// BOSSFIGHT routes these kinds.
		return SubjectKind.BOSSFIGHT;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly BossFightSubject instance = new BossFightSubject();
	}
}
