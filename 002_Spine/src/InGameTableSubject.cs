/// <summary>
/// Subject for joining and leaving a table, with codes 1000–1002 and the separate 4369, reported as
/// SubjectKind.IN_GAME_TABLE through one shared Instance. Several names below share the join code.
/// </summary>
public class InGameTableSubject : Subject 
{ 
    /// <summary>
    /// LOGIN and Event.SelfJoin both equal NotifyKind_JoinTable, 1000.
    /// </summary>
    public const int LOGIN = NotifyKind_JoinTable;
    /// <summary>
    /// 4369 stands apart from the 1000–1002 range, so it never collides with the NotifyKind codes
    /// here.
    /// </summary>
    public const int RESET_BET_CASH = 4369;
    public enum Event
    {
        SelfJoin = NotifyKind_JoinTable,
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc 加入台桌
	public const int NotifyKind_JoinTable			= 1000;

	// @desc 離開台桌
	public const int NotifyKind_LeaveTable			= 1001;

	public const int NorifyKind_LowerFreespin = 1002;

    //======================================================
    //以下実装
    //======================================================
    
    //======================================================
    #region 実装

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public InGameTableSubject() : base( "InGameTableSubject"){ }

	public static InGameTableSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.IN_GAME_TABLE;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly InGameTableSubject instance = new InGameTableSubject();
	}

    #endregion
}
