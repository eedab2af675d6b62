using System;
using UnityEngine;

public class GameConfig
{
	/// <summary>
	/// VERSION_TO_INT reads this as major.minor.patch, so keep exactly three numeric parts.
	/// </summary>
	public static readonly string VERSION = "1.2.20";

	public static readonly bool MULTI_LANG_LOAD_BONUSGAME = true;

	public static readonly bool TOURNAMENT_LOBBY = true;

	public static readonly bool VIPSLOTS_OPEN = true;

	public static readonly bool INDEPENDENT_FRIENDS = true;

	/// <summary>
	/// Picks the server set in OUTSIDE_PATH and WEB_SERVICE_PATH_ROOT and decides IsFC(). Values
	/// with no case of their own use the default addresses.
	/// </summary>
	public static readonly int ENVIRONMENT = 2;

	public static readonly bool BINGO_LOBBY = true;

	public const float NGUI_EVENT_TIME = 0.2f;

	public const float NGUI_ON_DRAG_EVENT_TIME = 0.5f;

	public const string SpecialChar = "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{}~";

	public static readonly int OPEN_TARGET = 0;

	/// <summary>
	/// 14400 seconds is 4 hours.
	/// </summary>
	public const int TIME_REWARD_INTERVAL_SEC = 14400;

	public static readonly bool GM = false;

	public static readonly bool DISPLAY_DOWNLOAD_SIZE = false;

	public static readonly bool BETA_TESTACH_OPEN = true;

	public static bool SHOWFLAG = true;

	public static bool FACEBOOK_PUBLISH = true;

	public static bool DEBUG = false;

	public static bool ROLL_MODE = false;

	public static bool SPEED_DRAG_MODE = false;

	public static bool AUTO_STYLE_ALL_CHANGE = false;

	public static string SUB_PATH = "mlv";

	public static readonly string BUNDLE_UNITY_VERSION = "5.6.x";

	public static readonly string BUNDLE_PLATFORM_POSTFIX = "56";

	public static bool VIRTUAL_IAP_LIST = false;

	public static int WYSIWYG_SLOT_ID = 0;

	/// <summary>
	/// Filled with a PATCH_DATA_INDEX value, e.g. 10000 gives "plate10000.asset", so each index
	/// must stay distinct.
	/// </summary>
	public const string PATCH_DATA_NAME = "plate{0}.asset";

	public const int PATCH_DATA_INDEX_ROULETTE = 10000;

	public const int PATCH_DATA_INDEX_BLACKJACK = 20000;

	public const int PATCH_DATA_INDEX_5PK = 30000;

	public const int PATCH_DATA_INDEX_LOTTERY = 40000;

	public const int PATCH_DATA_INDEX_BINGO = 60000;

	public const int PATCH_DATA_INDEX_SCRATCH = 70000;

	public const int PATCH_DATA_INDEX_HORSERACING = 80000;

	public const int PATCH_DATA_INDEX_MONOPOLY = 80001;

	public const int PATCH_DATA_INDEX_MJBINGO = 90001;

	public const int PATCH_DATA_INDEX_FISHHUNTER = 100001;

	public const int PATCH_DATA_INDEX_XIANGQIMJ = 110001;

	public const int PATCH_DATA_INDEX_FISHHUNTER2 = 120001;

	public const string PATCH_BONUSGAME_DATA_NAME = "_plate{0}";

	public const string PATCH_BOSS_DATA_NAME = "_boss{0}";

	public const int AREA_IN_COMMON = 1;

	public const int TEMPO_IN_WEST = 2;

	public const int TEMPO_IN_EAST = 3;

	public static int VERSION_TO_INT
	{
		get
		{
			// "1.2.20" gives 1*10000 + 2*100 + 20 = 10220. Minor and patch must stay within 0-99
			// or they spill into the next field and break ordering.
			string[] array = VERSION.Split(new char[1] { '.' });
			if (array.Length != 3)
			{
				// Any other part count yields 10000. A non-numeric part makes Convert.ToInt32
				// throw.
				return 10000;
			}
			return Convert.ToInt32(array[0]) * 10000 + Convert.ToInt32(array[1]) * 100 + Convert.ToInt32(array[2]);
		}
	}

	public static string OUTSIDE_PATH
	{
		get
		{
			switch (ENVIRONMENT)
			{
			case 0:
				return "https://lvfc.gamestudio.example/accbinder/account_binder_app/entry/service.php?k={0}&p={1}";
			case 3:
				return "https://lvfc2.gamestudio.example:442/accbinder/account_binder_app/entry/service.php?k={0}&p={1}";
			case 4:
				return "http://10.1.175.35/accbinder/account_binder_app/entry/service.php?k={0}&p={1}";
			case 1:
				return "https://lvtest2.gamestudio.example/account_binder_app/entry/service.php?k={0}&p={1}";
			// Only this address has four placeholders ({2}, {3}), so callers formatting it must
			// supply four arguments.
			case 2:
				return "https://mlv.gamestudio.example/account_binder_app/entry/version_switch.php?k={0}&p={1}&v={2}&d={3}";
			case 6:
				return "https://lvfc2.gamestudio.example:442/accbinder77/account_binder_app/entry/service.php?k={0}&p={1}";
			default:
				return "https://lvfc.gamestudio.example/accbinder/account_binder_app/entry/service.php?k={0}&p={1}";
			}
		}
	}

	public static string WEB_SERVICE_PATH_ROOT
	{
		get
		{
			switch (ENVIRONMENT)
			{
			case 0:
				return "https://lvfc.gamestudio.example/";
			case 1:
				return "https://lvtest2.gamestudio.example/";
			case 2:
				return "https://lv.gamestudio.example/";
			case 3:
				return "https://lvfc2.gamestudio.example:442/";
			case 4:
				return "http://10.1.175.35/";
			case 6:
				return "http://192.168.199.77/";
			default:
				return "https://lvfc.gamestudio.example/";
			}
		}
	}

	public static bool IsFC()
	{
		switch (ENVIRONMENT)
		{
		case 0:
		case 3:
		case 4:
		// 5 has no address of its own and falls through to the default addresses.
		case 5:
		case 6:
			return true;
		default:
			return false;
		}
	}

	public static bool IsBetaOrRelease()
	{
		return !IsFC();
	}

	public static bool IS_WEBGL_AUTO_LOGIN()
	{
		// A missing key counts as enabled. Only the exact lowercase "true" enables it.
		return PlayerPrefs.GetString("WebglAutoLogin", "true").Equals("true");
	}
}
