using UnityEngine;

/// <summary>
/// Activity channel. Kinds run from 1000 to 1031 with 1002 to 1009 unused, and the turntable open
/// kind is spelled NotifiKind.
/// </summary>
public class ActivitySubject : Subject 
{
    public const int ASSETS_DOWNLOADER_SET_NAME_LIST = 4341;
    public const int ASSETS_DOWNLOADER_STOP = 4342;
    public class ACTION
    {
        public const int OPEN_DAILY_PANEL = 4343;
    }

	// @desc 開啟一般活動 1014的不用
	public const int NotifyKind_Open			      = 1000;
		
	// @desc Timeout
	public const int NotifyKind_TimeOut			      = 1001;
	
	// @desc 讀條完成
	public const int NotifyKind_Go			          = 1010;
	
	// @desc 領取完成
	public const int NotifyKind_Collect			      = 1011;		
	/// <summary>
	/// These sit between Collect and leave, so both follow a collect attempt.
	/// </summary>
	public const int NotifyKind_CollectComplete       = 1012;
	public const int NotifyKind_CollectFail           = 1013;
	
	// @desc 一般活動-離開
	public const int NotifyKind_leave                 = 1014;
	
	// @desc 開啟 限時優惠
	public const int NotifyKind_Open_TimedOffer       = 1015;
	
	// @desc 離開 限時優惠
	public const int NotifyKind_leave_TimedOffer      = 1016;


	// @desc 開啟 Daily Bonus 轉盤
	public const int NotifiKind_Open_Turntable       = 1017;
	
	// @desc 離開 Daily Bonus 轉盤
	public const int NotifyKind_leave_Turntable		  = 1018;
	
	// 開啟 讀條完成
	public const int NotifyKind_Go_Turntable = 1019;
	
	// 領取
	public const int NotifyKind_Collect_Turntable = 1020;
	
	// 領取完成
	public const int NotifyKind_CollectComplete_Turntable = 1021;
	
	// 領取失敗
	public const int NotifyKind_CollectFail_Turntable     = 1022;
	
	// Timeout
	public const int NotifyKind_TimeOut_Turntable         = 1023;

	// 啟用 CoinBank 限定
	public const int NotifyKind_Open_CoinBank_Limit         = 1024;
	// CoinCoinBank 限定 領取完成
	public const int NotifyKind_CollectComplete_CoinBank_Limit = 1025;	
	// 離開 CoinBank 限定
	public const int NotifyKind_leave_CoinBank_Limit         = 1026;



	// @desc 想要 DailyRank 更新資料
	public const int NotifyKind_UpdateData                  = 1027;

	// @desc 開啟 DailyRank
	public const int NotifyKind_OpenDailyRank               = 1028;

	// @desc 更新 DailyRank 獎勵列表
	public const int NotifyKind_UpdateDailyRankRewardList   = 1029;


	// @desc 月卡更新
	public const int NotifyKind_UpdateMonthlyCardUiInfo     = 1030;

	// @desc 嘗試購買月卡
	public const int NotifyKind_BuyMonthlyCard              = 1031;
    
    //======================================================
    //以下実装
    //======================================================
    
    //======================================================
    #region 実装

    //コンストラクタ
    public ActivitySubject() : base( "ActivitySubject"){ }

	/// <summary>
	/// A single shared instance, created lazily.
	/// </summary>
	public static ActivitySubject Instance
	{
		get{ return Soloist.instance; }
	}
	

	/// <summary>
	/// ACTIVITY routes these kinds.
	/// </summary>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.ACTIVITY;
	}
	
	private class Soloist
	{
		internal static readonly ActivitySubject instance = new ActivitySubject();
	}

	#endregion
}
