class DefBasicInfo
{
  // Login kinds of the login screen (the login web types of DefLoginType).
  public const int LOGIN_KIND_NONE = DefLoginType.LOGIN_WEB_TYPE_DEFAULT;
  public const int LOGIN_KIND_FACEBOOK = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
  public const int LOGIN_KIND_EXTERNAL_ACC = DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC;
  public const int LOGIN_KIND_PHONE = DefLoginType.LOGIN_WEB_TYPE_PHONE_NUMBER;
  public const int LOGIN_KIND_WECHAT = DefLoginType.LOGIN_WEB_TYPE_WECHAT;
  public const int LOGIN_KIND_QQ = DefLoginType.LOGIN_WEB_TYPE_QQ;
  public const int LOGIN_KIND_APPLE = DefLoginType.LOGIN_WEB_TYPE_SIGN_IN_WITH_APPLE;
  public const int SOCIAL_NETWORK_FACEBOOK = LoginType.Facebook;

  public const string KEY_LOGIN_INFO_LOCK = DefPlayerPrefs.LOGIN_INFO_LOCK;
  public const string KEY_CAN_SMS_LOGIN = DefPlayerPrefs.CAN_SMS_LOGIN;
  public const string KEY_PLAYER_SET_LANGUAGE = DefPlayerPrefs.SET_LANGUAGE;
  // Stored under KEY_PLAYER_SET_LANGUAGE once the player has picked a language (unset reads -1).
  public const int VALUE_LANGUAGE_SET = 1;


  /*
   
   * Web旗標位置:
   
    下面: main lobby socialMain socialChangeSenceMain socialSuperEight socialLotteryRoulette socialSlot5p64 
  換成GameConfig.cs - (GetByPlatformLogoName)
   
   */
  public static string LOGO_NAME = "logo_en";

  /// <summary>
  /// Empty by default.
  /// </summary>
  public static string CUSTOMIZE_LOGO_OBJECT_NAME = string.Empty;

  public const int LOGIN_DEVICE_TYPE = 2000;
  public static bool AUTO_FB_LIKE = false;
  public static bool START_CUSTOMIZE = false;
  public static bool NEW_CHER_TO_GAME_SENCE = false;

  public static int FIRST_TIME_GAME_ID = 3;   // 新手game id
  public static int FIRST_TIME_BET_ID  = 89;  // 新手bet id

  public const int    BOOST_RANKING_NUM  = 0;
  public const int    OLD_VERSION_DES_NUM     = 2050;
  public const string RATE_URL           = "https://rate.example";  // XML測試網址 Start

  /// <summary>
  /// Picks the logo from the NGUI language. "Chinese" and "Simplified" both use logo_tw, and every
  /// other language uses logo_en.
  /// </summary>
  public static void LanguageChanges()
  {
    switch (Localization.language)
    {
      case "Chinese":
        LOGO_NAME = "logo_tw";
        break;

      case "Simplified":
        LOGO_NAME = "logo_tw";
        break;

      default:
        LOGO_NAME = "logo_en";
        break;
    }
  }
}
