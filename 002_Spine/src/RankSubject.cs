/// <summary>
/// Subject for rankings, with codes 1000–1004 for the player's own rank, opening the ranking,
/// ladder and personal updates and awards received, reported as SubjectKind.RANK through one shared
/// Instance.
/// </summary>
public class RankSubject : Subject 
{ 
    /// <summary>
    /// changeRankNotify is 1000, the same as NotifyKind_RankSelf.
    /// </summary>
    public class Msg
    {
        public const int changeRankNotify = NotifyKind_RankSelf;
    }
    /// <summary>
    /// RANK_OPEN is 1001; cast to int to compare it with a raw code.
    /// </summary>
    public enum EnumNotifyID
    {
        RANK_OPEN = NotifyKind_OpenRank,
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc 个人资料列表信息表示自己的本人的更新通知
	public const int NotifyKind_RankSelf			= 1000;
    // @desc Open rank
    public const int NotifyKind_OpenRank = 1001;
    // @desc Rank ShowLadderInfo
    public const int NotifyKind_UpdateLadder = 1002;

    public const int NotifyKind_UpdatePersonal = 1003;

    // @desc GottenAward
    public const int NotifyKind_GottenAward = 1004;

    //======================================================
    //以下実装
    //======================================================

    //======================================================
    #region 実装

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RankSubject() : base( "RankSubject"){ }

	public static RankSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.RANK;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly RankSubject instance = new RankSubject();
	}
	
	#endregion
}
