/// <summary>
/// Singleton observer of CommonSubject whose constructor attaches it to CommonSubject.Instance; its
/// constants copy CommonSubject codes so callers can match them through this class.
/// </summary>
public class CommonObs : Observer
{	
    // CommonSubject codes under the names of the purchase and wheel screens.
    public const int OpenIap = CommonSubject.NotifyKind_ShowInAppPurchase;
    public const int CloseIap = CommonSubject.NotifyKind_hideInAppPurchase;
    public const int FillIap = CommonSubject.NotifyKind_CreatePurchaseList;
    public const int UpdateVIP = CommonSubject.NotifyKind_UpdateVipInfo;
    /// <summary>
    /// Unlike the names above, this and the next keep the subject's own names; their values are
    /// 1070 and 1071.
    /// </summary>
    public const int NotifyKind_IAP_PurchaseFailed = CommonSubject.NotifyKind_IAP_PurchaseFailed;
    public const int NotifyKind_Webview_Closed = CommonSubject.NotifyKind_Webview_Closed;
    /// <summary>
    /// Carries 1067, the code CommonSubject also exposes as WHEEL_CARNIVAL_OPEN.
    /// </summary>
    public const int NotifyKind_ROOM_SWITCH = CommonSubject.NotifyKind_ShowWheelCarnival;

	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CommonObs()
	{
		// このObserverでは CommonSubject からの通知を受けとりたいので あらかじめアタッチしておく
		CommonSubject.Instance.attachObserver( this );
	}

	public static CommonObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly CommonObs instance = new CommonObs();
	}
	
	#endregion
}
