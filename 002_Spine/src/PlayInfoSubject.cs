/// <summary>
/// Subject for player level, money, jackpots, bingo experience and item-card effects, with codes
/// 1000–1007 reported as SubjectKind.PLAYER_INFO through one shared Instance. The nested types and
/// top-level constants add second names, so the level and money codes each appear under several
/// names.
/// </summary>
public class PlayInfoSubject : Subject 
{ 
    /// <summary>
    /// ADD_MONEY and ACTION.SYNC_BONUS are both 1002.
    /// </summary>
    public const int ADD_MONEY = NotifyKind_AddMoney;
    public const int SHOW_LEVEL = NotifyKind_SetMainLevel;
    /// <summary>
    /// REFRESH_BALANCE, Event.UpdateMoney and NotifyType.MoneyRefresh all equal 1001.
    /// </summary>
    public const int REFRESH_BALANCE = NotifyKind_SetMoney;
    public class ACTION
    {
        public const int SYNC_BONUS = NotifyKind_AddMoney;
    }
    public enum Event
    {
        UpdateLvInfo = NotifyKind_SetMainLevel,
        UpdateMoney = NotifyKind_SetMoney,
    }
    public class NotifyType
    {
        public const int LevelRefresh = NotifyKind_SetMainLevel;
        public const int MoneyRefresh = NotifyKind_SetMoney;
    }
    /// <summary>
    /// These take InGameTableSubject's join and leave codes, 1000 and 1001, which equal
    /// SetMainLevel and SetMoney here, so the number alone does not say which subject a code
    /// belongs to.
    /// </summary>
    public enum EventTypes
    {
        onSitdown = InGameTableSubject.NotifyKind_JoinTable,
        onStandup = InGameTableSubject.NotifyKind_LeaveTable,
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc メインレベル設定を通知
	public const int NotifyKind_SetMainLevel		= 1000;

	// @desc MONEY設定を通知
	public const int NotifyKind_SetMoney		    = 1001;

	// @desc MONEY加算を通知
	public const int NotifyKind_AddMoney		    = 1002;

	// @desc JACKPOT設定を通知
	public const int NotifyKind_SetJackpot		    = 1003;

	// @desc CLUBJACKPOT設定を通知
	public const int NotifyKind_SetLotJackpot       = 1004;

	// @desc BingoEXP設定を通知
	public const int NotifyKind_SetBingoExp         = 1005;

	// @desc ItemCard發動特效
	public const int NotifyKind_SetItemCardEffect	= 1006;

	// @desc Fish設定を通知
	public const int NotifyKind_SetFishJackpot      = 1007;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayInfoSubject() : base( "PlayInfoSubject"){ }

	public static PlayInfoSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.PLAYER_INFO;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly PlayInfoSubject instance = new PlayInfoSubject();
	}
	
	#endregion
}
