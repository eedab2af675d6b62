/*
 * Holds the client's build switches and shared constants: feature flags, patch asset name patterns
 * and index bases, aliases of game ids, scene names and loader coroutine names, and the web
 * endpoints. ENVIRONMENT is the one value that OUTSIDE_PATH, WEB_SERVICE_PATH_ROOT and IsFC all
 * switch on, so changing it moves every endpoint and the IsFC/IsBetaOrRelease split together. With
 * ENVIRONMENT 2, both endpoints are built from LOCAL_WEB_SERVICE_ROOT. That root, like the game
 * server host and port, is read from process environment variables once, when the type is first
 * used. VERSION_TO_INT packs VERSION into one comparable integer.
 */
using System;
using UnityEngine;

public class GameConfig
{
	public static readonly string VERSION = "1.2.20";

	public static readonly bool MULTI_LANG_LOAD_BONUSGAME = true;

	public static readonly bool TOURNAMENT_LOBBY = true;

	public static readonly bool VIPSLOTS_OPEN = true;

	public static readonly bool INDEPENDENT_FRIENDS = true;

	/// <summary>
	/// Chooses the branch in OUTSIDE_PATH, WEB_SERVICE_PATH_ROOT and IsFC. With 2, both paths come
	/// from LOCAL_WEB_SERVICE_ROOT and IsFC returns false.
	/// </summary>
	public static readonly int ENVIRONMENT = 2;

	public static readonly bool BINGO_LOBBY = true;

	public const float NGUI_EVENT_TIME = 0.2f;

	public const float NGUI_ON_DRAG_EVENT_TIME = 0.5f;

	/// <summary>
	/// The escape sequences \" and \\ each stand for a single character, so the string holds only
	/// the characters written between them.
	/// </summary>
	public const string SpecialChar = "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{}~";

	public static readonly int OPEN_TARGET = 0;

	/// <summary>
	/// 14400 seconds is 4 hours (4 × 3600).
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
	/// A composite format pattern; formatting it with PATCH_DATA_INDEX_ROULETTE gives
	/// "plate10000.asset".
	/// </summary>
	public const string PATCH_DATA_NAME = "plate{0}.asset";

	/// <summary>
	/// Index bases mostly step by 10000 per game, but MONOPOLY sits at 80001, directly after
	/// HORSERACING's 80000, and the later games use bases ending in 1.
	/// </summary>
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

	/// <summary>
	/// Unlike PATCH_DATA_NAME, these patterns carry a leading underscore and no file extension.
	/// </summary>
	public const string PATCH_BONUSGAME_DATA_NAME = "_plate{0}";

	public const string PATCH_BOSS_DATA_NAME = "_boss{0}";

	public const int AREA_IN_COMMON = 1;

	public const int TEMPO_IN_WEST = 2;

	public const int TEMPO_IN_EAST = 3;

	// Game ids sent with RTS_FC2C_MOVETABLE (the same numbers as DefGameID).
	public const int GAME_ID_LOBBY = DefGameID.LOBBY;
	public const int GAME_ID_SLOT = DefGameID.SLOT;
	public const int GAME_ID_BLACKJACK = DefGameID.BLACKJACK;
	public const int GAME_ID_ROULETTE = DefGameID.ROULETTE;
	public const int GAME_ID_MARIO = DefGameID.SMALLMARIO;
	public const int GAME_ID_9XBAR = DefGameID.NINESQUARE;
	public const int GAME_ID_5POKER = DefGameID.FIVEPOKER;
	public const int GAME_ID_MATCH3 = DefGameID.MATCH3;
	public const int GAME_ID_BINGO = DefGameID.BINGO;
	public const int GAME_ID_PACHI = DefGameID.PACHISLOT;
	public const int GAME_ID_PAYLINEMAG = DefGameID.PAYLINEMAG;
	public const int GAME_ID_CLASICMACHINE = DefGameID.CLASSIC;
	public const int GAME_ID_HORSE_RACING = DefGameID.HORSERACING;
	public const int GAME_ID_DIAMONDSTARDUST = DefGameID.MATCH4;
	public const int GAME_ID_MONOPOLY_COMMANDER = DefGameID.MONOPOLY;
	public const int GAME_ID_9XBAR2 = DefGameID.SHERLOCK;   // 福爾摩斯
	public const int GAME_ID_FISH_HUNTER = DefGameID.FISHHUNTER;
	public const int GAME_ID_FISH_HUNTER2 = DefGameID.FISHHUNTER2;
	public const int GAME_ID_CLUSTER = DefGameID.CLUSTER;
	public const int GAME_ID_SINGLE_SLOT_MACHINE = DefGameID.GAMEID_PROB_SLOT;

	// Scene names (DefSceneName) chosen by game id.
	public const string SCENE_LOBBY = DefSceneName.LOBBY;
	public const string SCENE_IN_GAME = DefSceneName.IN_GAME;
	public const string SCENE_IN_GAME_MATCH3 = DefSceneName.IN_GAME_MATCH3;
	public const string SCENE_IN_GAME_PAYLINEMAG = DefSceneName.IN_GAME_PAYLINEMAG;
	public const string SCENE_IN_GAME_DIAMONDSTARDUST = DefSceneName.IN_GAME_MATCH4;
	public const string SCENE_IN_GAME_MARIO = DefSceneName.IN_GAME_MARIO;
	public const string SCENE_IN_GAME_MAIN = DefSceneName.IN_GAME_NINESQUARE;
	public const string SCENE_IN_GAME_SUPEREIGHT = DefSceneName.IN_GAME_SUPEREIGHT;
	public const string SCENE_IN_GAME_BLACKJACK = DefSceneName.BLACKJACK;
	public const string SCENE_IN_GAME_ROULETTE = DefSceneName.IN_GAME_ROULETTE;
	public const string SCENE_IN_GAME_5POKER = DefSceneName.IN_GAME_5POKER;
	public const string SCENE_IN_GAME_PACHISLOT = DefSceneName.IN_GAME_PACHISLOT;
	public const string SCENE_IN_GAME_BINGO = DefSceneName.IN_GAME_BINGO;
	public const string SCENE_IN_GAME_CLASSIC = DefSceneName.IN_GAME_Classic;
	public const string SCENE_IN_GAME_SCRATCH = DefSceneName.IN_GAME_SCRATCH;
	public const string SCENE_IN_GAME_HORSERACING = DefSceneName.IN_GAME_HORSERACING;
	public const string SCENE_IN_GAME_MONOPOLY = DefSceneName.IN_GAME_MONOPOLY;
	public const string SCENE_IN_GAME_FISHHUNTER = DefSceneName.IN_GAME_FISHHUNTER;
	public const string SCENE_IN_GAME_FISHHUNTER2 = DefSceneName.IN_GAME_FISHHUNTER2;
	public const string SCENE_IN_GAME_CLUSTER = DefSceneName.IN_GAME_CLUSTER;

	// Loader coroutines of cs_load_main, run by cs_proc_manager.runScene.
	public const string LOAD_SCENE = "loadScene";
	public const string LOAD_SCENE_ASSETBUNDLE = "loadSceneWithAssetbundle";
	public const string LOAD_PACHISLOT_ASSETBUNDLE = "loadPachislotWithAssetbundle";
	public const string LOAD_BINGO_ASSETBUNDLE = "loadBingoWithAssetbundle";
	public const string LOAD_WHR_ASSETBUNDLE = "loadHorseRacingWithAssetbundle";
	public const string LOAD_SUPEREIGHT_ASSETBUNDLE = "loadSuperEightSceneWithAssetbundle";
	public const string LOAD_MONOPOLY_ASSETBUNDLE = "loadMonopolySceneWithAssetbundle";
	public const string LOAD_FISHHUNTER_ASSETBUNDLE = "loadFishHunterWithAssetbundle";
	public const string LOAD_FISHHUNTER2_ASSETBUNDLE = "loadFishHunter2WithAssetbundle";

	/// <summary>
	/// Tracks the seat limit in DefSlot, so both always hold the same value.
	/// </summary>
	public const int SLOTS_GAME_PLAYER_MAX_SIZE = DefSlot.SLOTS_MAX_SEAT_NUM;

	// String id of "no free seat, change table".
	public const int MSG_NOTIFY_USER_2040 = 2040;

	// Keys of cs_game_control.isAutoSpinSkip.
	public enum AutoSpinBonusFlagKind
	{
		/// <summary>
		/// The explicit values are the lookup keys, so they are not contiguous and must not be
		/// renumbered.
		/// </summary>
		BIGWIN_INDEX = 11,
		WAGER_INDEX = 12,
		OTHER_INDEX = 8,
	}

	// Background music index of the audio manager (0 loading, 1 login, 2 lobby, 3 in game).
	public enum Audio
	{
		OPENING = 3,
	}

	public enum LayerKind
	{
		Layer_NGUI_COMBO = DefUnityLayer.UILayer,
	}

	// InGameTableSubject codes: 1000 sit down (net id, seat id), 1001 stand up (seat id).
	public enum SeatAction
	{
		SIT_DOWN = 1000,
		STAND_UP = 1001,
	}

	// GameStateSubject codes: 1000 idle of a seat, 1001 spin (seat, auto, count).
	public enum TableAction
	{
		SIT_DOWN = GameStateSubject.NotifyKind_Idle,
		SPIN = GameStateSubject.NotifyKind_Spin,
	}

	/// <summary>
	/// Packs major.minor.patch as major*10000 + minor*100 + patch; "1.2.20" gives 10000 + 200 + 20
	/// = 10220. Ordering by this number holds only while minor and patch stay below 100.
	/// </summary>
	public static int VERSION_TO_INT
	{
		get
		{
			string[] array = VERSION.Split(new char[1] { '.' });
			if (array.Length != 3)
			{
				// A VERSION without exactly three dot-separated parts maps to 10000, the same
				// value as "1.0.0".
				return 10000;
			}
			// A part that is not numeric makes Convert.ToInt32 throw a FormatException here.
			return Convert.ToInt32(array[0]) * 10000 + Convert.ToInt32(array[1]) * 100 + Convert.ToInt32(array[2]);
		}
	}

	/// <summary>
	/// Root URL of the account and web service of ENVIRONMENT 2, read from the environment variable
	/// GAME_WEB_SERVICE_ROOT; by default the service on this machine.
	/// </summary>
	public static readonly string LOCAL_WEB_SERVICE_ROOT = ReadSetting("GAME_WEB_SERVICE_ROOT", "http://127.0.0.1:18080/");

	/// <summary>
	/// Game server of the console login when the GM menu named none, read from GAME_SERVER_HOST and
	/// GAME_SERVER_PORT; by default the server on this machine.
	/// </summary>
	public static readonly string LOCAL_GAME_SERVER_HOST = ReadSetting("GAME_SERVER_HOST", "127.0.0.1");
	/// <summary>
	/// If GAME_SERVER_PORT is set to a non-numeric value, int.Parse throws during static
	/// initialization. The first access to any GameConfig member then fails with a
	/// TypeInitializationException.
	/// </summary>
	public static readonly int LOCAL_GAME_SERVER_PORT = int.Parse(ReadSetting("GAME_SERVER_PORT", "17401"));

	/// <summary>
	/// Treats an empty variable the same as an unset one: both fall back to the default.
	/// </summary>
	private static string ReadSetting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	/// <summary>
	/// Every pattern has {0} and {1} placeholders. Only the ENVIRONMENT 2 pattern adds {2} and {3},
	/// so for that environment callers must pass four format arguments.
	/// </summary>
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
			case 2:
				// Relies on LOCAL_WEB_SERVICE_ROOT ending in '/'; the default root does.
				return LOCAL_WEB_SERVICE_ROOT + "account_binder_app/entry/version_switch.php?k={0}&p={1}&v={2}&d={3}";
			case 6:
				return "https://lvfc2.gamestudio.example:442/accbinder77/account_binder_app/entry/service.php?k={0}&p={1}";
			default:
				return "https://lvfc.gamestudio.example/accbinder/account_binder_app/entry/service.php?k={0}&p={1}";
			}
		}
	}

	/// <summary>
	/// Every root ends in '/', so callers can append a relative path directly. ENVIRONMENT 5 has no
	/// case here and takes the default, which matches case 0.
	/// </summary>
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
				return LOCAL_WEB_SERVICE_ROOT;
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

	/// <summary>
	/// True for environments 0, 3, 4, 5 and 6; false for 1, 2 and any other value. So the default
	/// ENVIRONMENT 2 counts as beta or release.
	/// </summary>
	public static bool IsFC()
	{
		switch (ENVIRONMENT)
		{
		case 0:
		case 3:
		case 4:
		case 5:
		case 6:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Always the exact opposite of IsFC, so any value outside the FC list, including unknown ones,
	/// counts as beta or release.
	/// </summary>
	public static bool IsBetaOrRelease()
	{
		return !IsFC();
	}

	public static bool IS_WEBGL_AUTO_LOGIN()
	{
		// A missing key reads as "true". The comparison is exact and case-sensitive, so a stored
		// "True" disables auto login.
		return PlayerPrefs.GetString("WebglAutoLogin", "true").Equals("true");
	}
}
