/// <summary>
/// Notification subject for the collect-bonus feature: it names its codes 1000–1002, reports
/// SubjectKind.COLLECT_BONUS, and exposes one shared object through Instance.
/// </summary>
public class CollectBonusSubject : Subject 
{ 
    /// <summary>
    /// Second names for the same codes: collectBonusSetTime is 1000, collectBonusCanTake 1001 and
    /// collectBonusEffect 1002, so a sender and a receiver may each use either name.
    /// </summary>
    public class Msg
    {
        public const int collectBonusSetTime = NotifyKind_SetTimer;
        public const int collectBonusCanTake = NotifyKind_ReadyTake;
        public const int collectBonusEffect = NotifyKind_CoinEffect;
    }

	//通知種類 (グループ内で重複しないように定義する事)
	// @desc 主にInfo更新通知
	public const int NotifyKind_SetTimer			= 1000;	
	public const int NotifyKind_ReadyTake			= 1001;
	public const int NotifyKind_CoinEffect			= 1002;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CollectBonusSubject() : base( "CollectBonusSubject"){ }

	public static CollectBonusSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.COLLECT_BONUS;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly CollectBonusSubject instance = new CollectBonusSubject();
	}
	
	#endregion
}
