/// <summary>
/// Subject for friend and SNS data, with codes 1000–1005 for data loading, online info, the friends
/// menu and its effect, recommendations and SNS info, reported as SubjectKind.SNS_INFO through one
/// shared Instance. Two enums hold extra codes in the 4300s.
/// </summary>
public class SNSInfoSubject : Subject 
{
    /// <summary>
    /// 4379 matches SNSInfoObs.NOTI_UPDATE_FRIEND_COUNT by value, not by reference.
    /// </summary>
    public enum NotifyType
    {
        FRIEND_REQUEST_GIFT_COUNT = 4379,
    }
    public enum EventType
    {
        /// <summary>
        /// 4383 lies outside the 1000–1005 kinds below and appears nowhere else.
        /// </summary>
        OPEN_NOTIFICATION = 4383,
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc データ読み込み完了を通知
	public const int NotifyKind_DataLoadFinish			= 1000;

	// @desc オンライン情報を設定した事を通知
	public const int NotifyKind_SetOnlineInfo			= 1001;
	
	// @desc 友人メニューを表示する事を通知
	public const int NotifyKind_ShowFriendsMenu			= 1002;

	// @desc メニューアイコンの演出アップデートを通知
	public const int NotifyKind_UpdateFriendsMenuEffect = 1003;
	
	// @desc オススメUser情報アップデートを通知
	public const int NotifyKind_UpdateRecommendFriend	= 1004;

	// @desc SNS情報アップデートを通知
	public const int NotifyKind_UpdateSNSInfo			= 1005;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SNSInfoSubject() : base( "SNSInfoSubject"){ }
	
	public static SNSInfoSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.SNS_INFO;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly SNSInfoSubject instance = new SNSInfoSubject();
	}
	
	#endregion
}
