/// <summary>
/// 儲存在PlayerPrefs的Key值
/// </summary>
class DefPlayerPrefs
{
    /// <summary>
    /// Every const below is a key string passed to Unity's PlayerPrefs, so a stored value is found
    /// only by this exact text; changing a value string, not the constant name, leaves data saved
    /// under the old text unreachable on players' devices.
    /// </summary>
    public const string LOGIN_INFO_LOCK = "LoginInfoLock";  // 登入資訊 加/不加密 , 0是不加密，service是0，1以上為platform的版本, framework換版本時需修改framework版本號，並更新所有platform

    public const string EULA_VERSION    = "EULAVersion";    // 儲存eula版本號，目前設計若eula版本號低於程式版本號，就會再次詢問
    public const string EULA_AGREED     = "EULAAgreed";     // 儲存eula是否同意，目前用SMS註冊會用到

    public const string QP_KEY          = "qpKey";          // 上次使用的qpKey

    public const string PHONE_NUMBER    = "PhoneNumber";    // 儲存認證碼時用的電話號碼

    /// <summary>
    /// These three keys hold per-platform maps, as the type pairs in their comments show;
    /// PlayerPrefs stores only ints, floats and strings, so each map has to be serialized into one
    /// entry.
    /// </summary>
    public const string QP_KEYS         = "QuickPlayKeys";  // <int platformID, string qpkey>, 沒有改成存XML而存PlayerPrefs是因為還有client session的類似資料也有存在PlayerPrefs
    public const string LOGIN_TOKENS    = "LoginTokens";    // <int platformID, string loginToken>
    public const string OF_LOGS         = "OfLogs";         // <PlatformType, string Offline login info>

    /// <summary>
    /// Goes with LAST_PELMEVO_TOKEN below, whose key text is LastAuthCode rather than a form of its
    /// constant name, so search by the string when tracing stored data.
    /// </summary>
    public const string LAST_LOGIN_TYPE = "LastLoginType";
    public const string LAST_PELMEVO_TOKEN  = "LastAuthCode";   // 上次使用的認證碼(string)

    
    public const string LAST_ACCID      = "LastACCID";      // 上次玩家所登入的ACCID、GID，用於Client登出時更新舊的
    public const string LAST_GID        = "LastGID";

    public const string LAST_FBSDK_LOGIN_TIME   = "LastFBSDKLoginTime"; //上次facebook sdk login的時間，兩次login的時間若時間太接近會有問題

    public const string SHOW_LOGIN_DEBUG= "ShowLoginDebug"; // 叫出Login Debug視窗, true是要顯示

    public const string CAN_SMS_LOGIN   = "CanSMSLogin";    // 中國強制改簡訊驗證，設定True後在登入頁面只能顯示簡訊驗證的按鈕
    public const string CHINA_MODE      = "CanChinaLogin";  // 中國模式

    public const string WECHAT_INSTALLED= "WeChatInstalled";// 玩家是否安裝微信，用於決定登入按鈕的動態效果

    public const string SMS_ATTEMPT         = "SMSAttemp";      // SMS登入方法 - 簡訊驗證的次數，超過三次表示使用過簡訊後使用其他登入方式（進過登入畫面）
    public const string SMS_ATTEMPT_DATE    = "SMSAttemp";      // 第一次綁定的日期
    
    public const string TIMESTAMP_ID        = "TimeStampID";    // 記錄目前的TimeStamp狀態，不加不會彈出"時間異常"訊息
	
	public const string AGE_BAN_TIME			= "AgeBanTime";// 紀錄年齡驗證幾天
	public const string AGE_BAN_ATTEMPT			= "AgeBanAttempt";	// 紀錄週歲洗白次數
    public const string AGE_CONFIRMED			= "AgeConfirmed";	// 實名認證設定為滿18歲
    
	public const string SET_LANGUAGE        = "PlayerSetLanguage";// 紀錄所設定的語系

    /// <summary>
    /// Kept apart from SET_LANGUAGE above; the two are independent entries, so the value under one
    /// says nothing about the other.
    /// </summary>
    public const string NGUILanguage        = "Language";       // NGUI語系用的Key

    public const string SET_SOUND           = "Sound";          // 紀錄所設定的聲音
    
    public const string FIRST_PLAY          = "FirstPlay";

    public const string FIRST_OPEN_APP_IN   = "FirstOpenApplicationIn";    // 第一次進入遊戲（每個session可能會load很多次）

    public const string FIRST_MARIO         = "FirstMario";

    public const string FIRST_ROULETTE      = "FirstRoulette";

    public const string RATE_US             = "RateUs"; 

	// old key
    public const string FACEBOOK_PLAYER     = "FacebookPlayer";         // Facebook玩家第一次登入(取得倍點)

    /// <summary>
    /// Each login channel has its own first-login flag key, so every channel is tracked separately,
    /// and a player who uses several channels has several flags.
    /// </summary>
    public const string FIRST_FACEBOOK_PLAYER = "FirstFacebookPlayer";  // Facebook玩家第一次登入(取得倍點)

    public const string FIRST_SMS_PLAYER    = "FirstSMSPlayer";         // 簡訊玩家   第一次登入(取得倍點)
    
    public const string FIRST_SIWA_PLAYER   = "FirstSIWAPlayer";        // SIWA玩家   第一次登入(取得倍點)

    public const string FIRST_WECHAT_PLAYER = "FirstWeChatPlayer";      // 微信玩家   第一次登入(取得倍點)

    public const string FIRST_QQ_PLAYER     = "FirstQQPlayer";          // QQ玩家     第一次登入(取得倍點)

    // old key
    public const string PUSH_RECEIVE       = "PushReceive";                // 玩家是否選擇接收PUSH

    // 虛擬貨幣交易紀錄
    public const string IAP_UJTradeID       = "IAP_UJTradeID";
    /// <summary>
    /// Stored with IAP_UJTradeID above as the trade record; both live in PlayerPrefs, so they stay
    /// across app restarts until removed.
    /// </summary>
    public const string IAP_TPOrderNO       = "IAP_TPOrderNO";

    // TPVerify錯誤時儲存資訊
    public const string IAP_TPVerifyJson    = "IAP_TPVerifyJson";
    /// <summary>
    /// The verify JSON, this signature and the product ID below are saved when TPVerify fails, so
    /// all three can be read back later; they are separate keys and each must be written and
    /// cleared on its own.
    /// </summary>
    public const string IAP_TPSignature     = "IAP_TPSignature";
    public const string IAP_ProductID       = "IAP_ProductID";


    public const string RENAME_MSG_SHOWN    = "RenameMsgShown";     // 已經顯示給玩家要求改名的訊息了

    public const string BUNDLE_UNITY_VERSION= "BundleUnityVersion"; // BundleManager用來判斷目前下載下來的Bundle是否如最新的Version一致

// DEV PREFERENCE
    public const string DEV_ACCOUNT                = "DevAccount";          // DEV登入
    public const string DEV_ACCOUNT_NUM            = "DevAccountNum";       // DEV登入認證碼要單獨存,因為加料後就不再認定是數字了
    /// <summary>
    /// Picks between DEV_PUBLIC_SERVER and DEV_PRIVATE_SERVER below; only 0 and 1 are given a
    /// meaning here.
    /// </summary>
    public const string DEV_SERVER_STATUS          = "DevServerStatus";     // Server 連線狀態 0 : public server , 1: private server
    public const string DEV_PUBLIC_SERVER          = "DevPublicServer";     // Public IP Adress (for DEV)                     
    public const string DEV_PRIVATE_SERVER         = "DevPrivateServer";    // Private IP Adress (for DEV)                    
    public const string DEV_PORT                   = "DevPort";             // 連線Port                                       
    public const string DEV_PATH_SERVER            = "DevPathServer";       // 資料庫路徑 (for dev)                        
    public const string DEV_PATH_SERVER_KEYIN      = "DevPathServerKeyin";  // 拖拉路徑                                       
    public const string DEV_PATH_PROJECT           = "DevPathProject";      // 專案路徑 (for dev)                          
    public const string DEV_WYSIWYG_SLOT_ID        = "DevWysiwygSlotID";    // 所見即所得測試用的Slot ID                      
// End of DEV PREFERENCE

    // =====[CBit] ===============
    public const string FIRST_BINGO          = "FirstBingo";
    public const string FIRST_TOURNAMENT_SPIN= "FirstTournamentSpin";
    public const string PRELOAD_IMG_URL      = "PreloadImgUrl";
    public const string WEBGL_AUTO_LOGIN     = "WebglAutoLogin";       // 帳密設定自動登入
    public const string FIRST_BY_FLASH       = "FirstByFlash";
    // 暫時
    public const string MONOPOLY_AUTO_TYPE   = "MonopolyAutoType";
    /// <summary>
    /// The key text ends in 2 unlike the constant name, so values stored under MonopolyAutoRematch
    /// are not read through this constant.
    /// </summary>
    public const string MONOPOLY_AUTO_REMATCH= "MonopolyAutoRematch2";

    public const string WEBGL_LOGIN_LANGUAGE = "WebglLoginLanguage"; // 登入頁面語系選擇

    // 自動登入
    public const string CLUB_ID               = "ClubID";           // 最後上線的ClubID
    // Firebase Remote Config
    public const string FRC_FETCH_DAY = "Firebase_rc_fetch_day";
    /// <summary>
    /// The key text keeps the spelling Avater, and any reader or writer must use this exact text.
    /// </summary>
    public const string GET_NEW_AVATER_FRAME = "GetNewAvaterFrame";
}
