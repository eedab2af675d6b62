/// <summary>
/// Channel for general UI notices. Kind values only need to be unique within this class, since
/// other subjects reuse the same 1000-based numbers.
/// </summary>
public class CommonSubject : Subject
{
    // Codes of the lobby screens (new codes from 4300).
    public const int ACTIVITY_LUCKYBOX_OPEN = NotifyKind_ShowLuckyBox;
    public const int WHEEL_CARNIVAL_OPEN = NotifyKind_ShowWheelCarnival;
    public const int DAILY_WHEEL = NotifyKind_ShowDailyLogin;
    public class EventType
    {
        public const int COMMON_UI_1040 = 1040;
        public const int COMMON_UI_1056 = 1056;
    }
    public enum FieldKind
    {
        ClosePanelPlayerInfo = NotifyKind_ClosePlayerInfo,
    }
    public class Msg
    {
        public const int showPlayerInfo = NotifyKind_ShowBaseInfo;
        public const int showVIP = NotifyKind_ShowVipInfo;
        public const int popMsgProgress = NotifyKind_HideCoinBankIcon;
        public const int removeWndUIPage = NotifyKind_ShowCoinBankIcon;
    }
    public enum NotifyKinds
    {
        DailyPurchaseAllContent = NotifyKind_DailyPurchaseRemainTimeUpdate,
        DailyPurchaseState = NotifyKind_DailyPurchaseOnTopBarUpdate,
    }

	//通知種類（グループ内で重複しないように定義する事）
	
	// @desc ベース画面に情報を表示する事を通知
	public const int NotifyKind_ShowBaseInfo			= 1000;

	// @desc ランキング情報を表示する事を通知
	public const int NotifyKind_ShowRankInfo			= 1001;

	// @desc IAP画面を表示する事を通知
	public const int NotifyKind_ShowInAppPurchase		= 1002;

	// @desc IAP画面を非表示にする事を通知
	public const int NotifyKind_hideInAppPurchase		= 1003;

	// @desc IAP画面を作成する事を通知
	public const int NotifyKind_CreatePurchaseList		= 1004;

	// @desc VIP情報ダイアログを表示する事を通知
	public const int NotifyKind_ShowVipInfo				= 1005;

	// @desc VIP情報を表示する事を通知
	public const int NotifyKind_UpdateVipInfo			= 1006;

	// @desc AppLovinを閉じる事を通知
	public const int NotifyKind_AppLovinClose			= 1007;

	// @desc DayReward情報を表示する事を通知
	public const int NotifyKind_ShowDayReward			= 1013;

	// @desc DayReward情報を非表示にする事を通知
	public const int NotifyKind_hideDayReward			= 1014;

	// @desc UserBaseInfoを設定した事を通知
	public const int NotifyKind_OnReturnBaseInfo		= 1025;
	
	// @desc UserRankInfoを設定した事を通知
	public const int NotifyKind_OnReturnRankInfo		= 1026;
	
	// @desc LuckyPayTime設定を通知
	public const int NotifyKind_SetLuckyPayTime			= 1030;

	// @desc FirstPayTime設定を通知
	public const int NotifyKind_SetFirstPayTime			= 1031;

	// @desc ShareCoin設定を通知
	public const int NotifyKind_ShareCoin				= 1032;

	// @desc CoinBank画面表示を通知
	public const int NotifyKind_ShowCoinBank			= 1033;

	// @desc CoinBankアイコン表示を通知
	public const int NotifyKind_ShowCoinBankIcon		= 1034;

	// @desc CoinBankアイコン非表示を通知
	public const int NotifyKind_HideCoinBankIcon		= 1035;

	// @desc サーバ状態受信通知
	public const int NotifyKind_OnRecieveState			= 1036;

	// @desc ゲームロビーに戻ります
	public const int NotifyKind_BackToLobby				= 1037;

	// @desc ShowDaily通知
	public const int NotifyKind_ShowDailyQuest				= 1040;

	// @desc ShowDailyLogin通知
	public const int NotifyKind_ShowDailyLogin				= 1041;

	// @desc SaveDailyBankData 通知
	public const int NotifyKind_SaveDailyBankData				= 1042;

	// @desc SaveLevelBankData 通知
	public const int NotifyKind_SaveLevelBankData				= 1043;

	// @desc DailyBank說明 通知
	public const int NotifyKind_ShowDailyBank				= 1044;

	// @desc LevelBank說明 通知
	public const int NotifyKind_ShowLevelBank				= 1045;

	// @desc 移除主畫面上 活動按鈕 通知
	public const int NotifyKind_RemoveActiveIcon				= 1046;

	// @desc 關閉資訊視窗 通知
	public const int NotifyKind_CloseInformation				= 1047;

	// @desc 關閉活動子畫面 通知
	public const int NotifyKind_CloseActivitySub				= 1048;


	// @desc 儲存回饋金相關資料
	public const int NotifyKind_MoneyReboundData				= 1049;

	// @desc 是否有開啟回饋金
	public const int NotifyKind_IsOpenMoneyRebound				= 1050;

	// @desc 開啟回饋金畫面
	public const int NotifyKind_ShowMoneyRebound				= 1051;

	// @desc 關閉回饋金畫面
	public const int NotifyKind_CloseMoneyRebound		        = 1052;

	// @desc 道具卡背包 畫面
	public const int NotifyKind_ShowItemCardBag					= 1053;

	// @desc 道具卡 使用資訊視窗
	public const int NotifyKind_ShowItemCardInfo				= 1054;

	// @desc 關閉個人視窗
	public const int NotifyKind_ClosePlayerInfo				= 1055;

	// @desc 快速開啟道具
	public const int NotifyKind_OpenItemBag				= 1056;

	// @desc 是否有開啟幸運寶箱
	public const int NotifyKind_IsOpenLuckyBox				= 1057;

	// @desc 開啟幸運寶箱
	public const int NotifyKind_ShowLuckyBox			= 1058;

    // @desc 更新幸運寶箱
    public const int NotifyKind_UpdateLuckyBoxInfo = 1059;

    // @desc 幸運寶箱結算
    public const int NotifyKind_GetLuckyBoxReward = 1060;

    //@desc 關閉幸運寶箱處理中
    public const int NotifyKind_LuckyBoxBigWinOverCheck = 1062;

    /// @desc 開啟月卡
    public const int NotifyKind_ShowMonthlyCard				= 1065;

    // @desc 更新月卡資料
    public const int NotifyKind_UpdateMonthlyCard            = 1066;

    // @desc 顯示轉盤嘉年華
    public const int NotifyKind_ShowWheelCarnival            = 1067;

    // @desc 更新每日購買主畫面購買項目資訊
    public const int NotifyKind_DailyPurchaseOnTopBarUpdate = 1068;

    // @desc 更新商店內的每日購買項目時間
    public const int NotifyKind_DailyPurchaseRemainTimeUpdate = 1069;

	/// <summary>
	/// Kind numbers are not contiguous (1008 to 1012, 1015 to 1024 and others are unused here), so
	/// a new kind should be checked against every constant in this class, not just the last one.
	/// </summary>
	public const int NotifyKind_IAP_PurchaseFailed = 1070;

	//@desc WebView關聯

	// Webview視窗關閉
	public const int NotifyKind_Webview_Closed = 1071;


	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CommonSubject() : base( "CommonSubject"){ }

	/// <summary>
	/// One shared instance. The nested holder class delays construction until Instance is first
	/// read.
	/// </summary>
	public static CommonSubject Instance
	{
		get{ return Soloist.instance; }
	}

	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// Each subject returns its own SubjectKind, and that is how its notices are kept apart
		// from other channels that share the same kind numbers.
		return SubjectKind.COMMON;
	}

	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		/// <summary>
		/// A static readonly field in a nested class is created once by the runtime on first
		/// access, so no explicit lock is needed.
		/// </summary>
		internal static readonly CommonSubject instance = new CommonSubject();
	}

	#endregion
}
