/// <summary>
/// Defines app-wide constants: login device type codes, Android app settings, open-target values
/// and two parallel tables that describe activity bundles.
/// </summary>
internal class DefDeviceType {
	public const int LOGIN_DEVICE_TYPE_ALL = 0;
	public const int LOGIN_DEVICE_TYPE_PC_WEB = 1000;
	public const int LOGIN_DEVICE_TYPE_WEBGL = 1100;
	public const int LOGIN_DEVICE_TYPE_ANDROID = 2000;
	public const int LOGIN_DEVICE_TYPE_IOS = 3000;
	public const int LOGIN_DEVICE_TYPE_KINDLE = 4000;
}

internal class DefAndroidApp {
	public const int ANDROID_BOOST_RANKING_NUM = 0;
	public const int PRITY_TRACK_APP_ID = 0;
	public const string PRITY_TRACK_APP_KEY = "YOUR_TRACK_APP_KEY";
	public static readonly bool IS_CHANGE_LOGIN_BG_IMAGE = false;
	public const int FIRST_TIME_GAME_SLOT = 7;
	public static readonly bool IS_FIRST_TIME_GAME_FROM_LOCAL = false;
	public const int FIRST_TIME_GAME_LOCAL_VERSION = -1;
	public const int FIRST_TIME_GAME_MOVIE_LOCAL_VERSION = -1;
	public const string RATE_URL = "http://rate.example";
	public static readonly bool IS_SHOW_EX_LOGIN_UI = true;
}

internal class DefOpenTarget {
	public const int General = 0;
	public const int Other = 2;
}

internal class DefActivityBundle {
	/// <summary>
	/// Indexed by activity number; an empty entry means that activity has no bundle name. It has 15
	/// entries, like the table below.
	/// </summary>
	public static readonly string[] ACTIVITY_BUNDLE_NAME_ARRAY = new string[] {
		string.Empty, "_scratch_", string.Empty, string.Empty, string.Empty,
		"_dailylogin", string.Empty, string.Empty, string.Empty, "_daily_rank",
		"money_rebound_2dui", "luckybox_2dui", string.Empty, "monthlycard_2dui", "_bossfight"
	};

	/// <summary>
	/// Entry i says whether the bundle at the same index in ACTIVITY_BUNDLE_NAME_ARRAY has
	/// per-language versions. Only index 2 is true.
	/// </summary>
	public static readonly bool[] ACTIVITY_BUNDLE_MULTILANG_ARRAY = new bool[] {
		false, false, true, false, false,
		false, false, false, false, false,
		false, false, false, false, false
	};
}
