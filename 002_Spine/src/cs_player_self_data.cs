/*
 * Player state models. cs_player_data holds per-player fields, including monthly card info.
 * cs_player_full_show_info is the profile block that cs_net_object_data_loader fills from packets.
 * cs_player_self_data extends cs_player_data with the local player's login, seat, table, binding
 * and tracking state; it is a singleton in which each constructed instance replaces the static one
 * returned by getInstance. Its new-status counter is kept per account in PlayerPrefs by
 * RunClickCountForStatusIsNew and SaveClickCountForStatusIsNew.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Play.AutoBet;
using Game.Play.Gamble;
public class cs_player_data
{

    public cs_player_full_show_info full_show_info = new cs_player_full_show_info();
    private uint _net_id;
    private int _game_id;
    private int _play_area_id;
    private double _total_got_money;
    private int _wnd_id;
    public cs_achievement_info achievement_info;

    /// <summary>
    /// Starts at 1, the same floor that the loader applies to received VIP levels.
    /// </summary>
    private int _vip_level = 1;
    private int _vip_level_old = 1;
    private double _total_pay = 0;
    private int _vipRank;
    private int _itemCardID = 0;
    private int _bonusMoney;//大块台驯兽师
    private bool _eventActive;//大块台驯兽师
    private int _count = 0;//比大小台灯亮数量
    private int[] _leftTime;//比大小台灯亮剩余时间
    private DateTime _updateTime = DateTime.UtcNow;
    /// <summary>
    /// Keyed by card type; GetMonthCardUnlockLv reads keys 1 and 0.
    /// </summary>
    private Dictionary<int, cs_monthly_card_info> _mCardInfoDic = new Dictionary<int, cs_monthly_card_info>();

    public cs_player_data()
    {

    }

    public uint net_id
    {
        get { return _net_id; }
        set { _net_id = value; }
    }

    public int game_id
    {
        get { return _game_id; }
        set { _game_id = value; }
    }

    public int play_area_id
    {
        get { return _play_area_id; }
        set { _play_area_id = value; }
    }

    public double total_got_money
    {
        get { return _total_got_money; }
        set { _total_got_money = value; }
    }

    public int wnd_id
    {
        get { return _wnd_id; }
        set { _wnd_id = value; }
    }

    public int vip_level
    {
        get { return _vip_level; }
        set { _vip_level = value; }
    }

    public int vip_level_old
    {
        get { return _vip_level_old; }
        set { _vip_level_old = value; }
    }

    public double total_pay
    {
        get { return _total_pay; }
        set { _total_pay = value; }
    }

    public int vipRank
    {
        get { return _vipRank; }
        // A value of 0 is stored as 1; every other value, negatives included, is stored unchanged.
        set { if (value != 0) _vipRank = value; else _vipRank = 1; }
    }

    public int itemCardID
    {
        get { return _itemCardID; }
        set { _itemCardID = value; }
    }

    public int bonusMoney
    {
        get { return _bonusMoney; }
        set { _bonusMoney = value; }
    }

    public bool eventActive
    {
        get { return _eventActive; }
        set { _eventActive = value; }
    }

    public int count
    {
        get { return _count; }
        set { _count = value; }
    }

    public int[] leftTime
    {
        get { return _leftTime; }
        set { _leftTime = value; }
    }

    public DateTime updateTime
    {
        get { return _updateTime; }
        set { _updateTime = value; }
    }

    public Dictionary<int, cs_monthly_card_info> MCardInfoDic
    {
        get { return _mCardInfoDic; }
        set { _mCardInfoDic = value; }
    }
    /// <summary>
    /// 取得解除拉霸機等級皆可操作的等級
    /// </summary>
    /// <returns></returns>
    public int GetMonthCardUnlockLv()
    {
        // The result is -1 when no card supplies a positive SlotLvLimitOff. Card 1 wins, and card
        // 0 is used only when card 1 is missing or its limit is 0 or below. For example, card 1 at
        // 0 with card 0 at 30 gives 30, card 1 at 50 with card 0 at 30 gives 50, and no cards
        // gives -1.
        int lv = -1;
        cs_monthly_card_info cardInfo = null;
        // 設計希望改為在任一張月卡效期日期時即可在拉霸機皆操作低於設定等級的機台
        // 因此自訂義型月卡為優先牴銷用的月卡,因此不需要考慮自訂義型月卡需有剩餘次數。
        if (_mCardInfoDic.ContainsKey(1))
        {
            cardInfo = _mCardInfoDic[1];
            // 如果玩家有領取自訂義型月卡則抓取設定的等級
            if (cardInfo.SlotLvLimitOff > 0)
            {
                lv = cardInfo.SlotLvLimitOff;
            }
        }

        if (MCardInfoDic.ContainsKey(0))
        {
            // 如果玩家有領取標準型月卡則抓取設定的等級
            cardInfo = _mCardInfoDic[0];
            if (lv <= 0 && cardInfo.SlotLvLimitOff > 0)
            {
                lv = cardInfo.SlotLvLimitOff;
            }
        }

        return lv;
    }
}

public class cs_player_full_show_info
{
    public int state;
    public uint accID;
    public int login_web_type;
    public uint len_login_web_UID;
    public string login_web_UID;
    public uint len_nickname;


    private string _nickname;
    public string nickname
    {
        get { return _nickname; }
        // Every assigned nickname passes through GMethod.HorseFy, including those the loader reads
        // from packets, so the getter can return a string different from the one set.
        set { _nickname = GMethod.HorseFy(value); }
    }

    public int points;
    public int points_bonus;
    public double main_exp;
    public uint main_level;
    public uint main_title;
    public uint flag;
    public double money;
    public double chips;
    public uint ach_points;
    /// <summary>
    /// These lengths fix how many values readPlayerFullShowInfo reads for each array, so changing a
    /// size changes how the profile packet is parsed.
    /// </summary>
    public uint[] ach_tournament_best = new uint[2];
    public uint[] ach_special = new uint[5];
    public uint[] ach_recent = new uint[3];
    public double max_have_money;
    public double once_win_money;
    public double[] week_win_game = new double[14];
    public int openTableForRolBj;
    /// <summary>
    /// Cleared by ClearLogData each time the loader reads show info into this object.
    /// </summary>
    public List<PlayerProfileLogData> LogDatas = new List<PlayerProfileLogData>();//點開玩家的歷史log
    public bool fan_page_fans;
    public int profileImage;
    public int AvaterFrameId { get; set; }

    public void ClearLogData()
    {
        LogDatas.Clear();
    }
}

public class cs_player_self_data : cs_player_data
{
    //-----------自己會員資料-----------
    private int _pay_remain_sec;
    private bool _can_rename = false;
    private string _patch_url;
    private bool _canPublishActions = false;
    private long _bindToken = 0;
    /// <summary>
    /// Its game_id decides which game controller the loader searches when an update names another
    /// player.
    /// </summary>
    public cs_game_table_info table_Info = new cs_game_table_info();


    //接收登入封包 - 自己玩家資料

    private int _ready_seat_id = -1;//換位預備台位位置	byte	none	有非nil使用
    private int _seat_id = -1;//玩家座位位置	UInt16	none
    private int _clock_type = -1;//本機台钟型态 0=典藏 1=74     
    public int playerState; //玩家角色
    public WHRState whrState;
    public AutoBetState autoBetState;
    private int _slot_light_num = -1;
    private string _app_url = string.Empty;//0表示FB
    private int _web_type = -1;//玩家登入識別類型,-1為無效, 0為PHP Web 1為Google 2為FB 3為LINE 4為SMS。
    private string _lastAuthCode = string.Empty;//auth
    private string _uid = string.Empty;//玩家UID
    private int _account = -1;//玩家帳號
    private string _GID = string.Empty;//接收登入封包 - 自己玩家Guide資料
    private string _user_name = "Guest";//玩家角色昵稱
    private string _language_locale = "zh_TW";//玩家語系
    private string _iso_3166_code = "NA";//國籍代碼
    private string _ip_address = "0.0.0.0";//IP
    private int _tablePage = DefBet2ID.PLAYAREA_INIT_PAGE; //0樓層與1樓層，0樓層玩家坐下時進入1樓層，1樓層玩家坐下時進入0樓層
    private int _tableVipPage; //0樓層與1樓層，0樓層玩家坐下時進入1樓層，1樓層玩家坐下時進入0樓層
    private float _tableAngle = -9999;
    private int _tableSlotID = -9999;
    private bool _is_finish_enter_lobby = false;
    private bool _can_get_day_reward = true; //能否領取每日獎勵
    private bool _is_ready_open_firstpay = false;//準備打開首儲
    public int hrGameType = 1;
    /// <summary>
    /// Kind of the game last entered from the lobby (cs_ngui_top_bar sets it on entering, the
    /// select-table screens read it on return); 0 none.
    /// </summary>
    public int lastGameTypeID = 0;
    /// <summary>
    /// Slot id of the slot last entered; -1 none.
    /// </summary>
    public int lastGameSlotID = -1;
    /// <summary>
    /// Game ids written to table_Info.game_id when a lobby game is joined without a table move.
    /// </summary>
    public enum GM_STATUS
    {
        GAME_BINGO_JOINED = DefGameID.BINGO,
        GAME_SCRATCH_JOINED = DefGameID.SCRATCH,
        GAME_HORSERACING_JOINED = DefGameID.HORSERACING,
        GAME_MJBINGO_JOINED = DefGameID.MJBINGO,
    }
    /// <summary>
    /// The account's user name ("Guest" for a guest), as the account service gave it.
    /// </summary>
    public string UserName
    {
        get { return PhpUserName; }
    }
    private bool _isTournamentStarGo;
    private int _lastGameIndex;

    /// <summary>
    /// Returns 3 for the locales zh_TW, zh_HK and zh_CN and 2 for any other. The match is exact and
    /// case-sensitive, and a null locale set through LanguageLocale throws.
    /// </summary>
    public int GetLocaleTempo()
    {
        int cStep = 2;
        string lLocale = _language_locale;
        if (lLocale.Equals("zh_TW") || lLocale.Equals("zh_HK") || lLocale.Equals("zh_CN"))
        {
            cStep = 3;
        }
        return cStep;
    }

    public int ReadySeatID
    {
        get { return _ready_seat_id; }
        set { _ready_seat_id = value; }
    }

    public int SeatID
    {
        get { return _seat_id; }
        set { _seat_id = value; }
    }

    public int ClockType
    {
        get { return _clock_type; }
        set { _clock_type = value; }
    }

    public int PRemainSec
    {
        get { return _pay_remain_sec; }
        set { _pay_remain_sec = value; }
    }

    public int slot_light_num
    {
        get { return _slot_light_num; }
        set { _slot_light_num = value; }
    }

    public string AppUrl
    {
        get { return _app_url; }
        set { _app_url = value; }
    }

    public int WebType
    {
        get { return _web_type; }
        set { _web_type = value; }
    }

    public string LastPELMEVOToken
    {
        get { return _lastAuthCode; }
        set { _lastAuthCode = value; }
    }

    [Obsolete("PELMEVOToken 登入會拿不到這個值，請勿使用")]
    public string UID
    {
        get { return _uid; }
        set { _uid = value; }
    }

    public int Account
    {
        get { return _account; }
        set { _account = value; }
    }

    public string GID
    {
        get { return _GID; }
        set { _GID = value; }
    }

    public string PhpUserName
    {
        get { return _user_name; }
        set { _user_name = value; }
    }
    public bool CanRename
    {
        get { return _can_rename; }
        set { _can_rename = value; }
    }

    public string LanguageLocale
    {
        get { return _language_locale; }
        set { _language_locale = value; }
    }

    public string PatchURL
    {
        get { return _patch_url; }
        set { _patch_url = value; }
    }

    public string Iso3166Code
    {
        get { return _iso_3166_code; }
        set { _iso_3166_code = value; }
    }

    public string IPAddress
    {
        get { return _ip_address; }
        set { _ip_address = value; }
    }

    public bool canPublishActions
    {
        get { return _canPublishActions; }
        set { _canPublishActions = value; }
    }

    public long BindToken
    {
        get { return _bindToken; }
        set { _bindToken = value; }
    }

    public int TablePage
    {
        get { return _tablePage; }
        set { _tablePage = value; }
    }

    public int TableVipPage
    {
        get { return _tableVipPage; }
        set { _tableVipPage = value; }
    }

    public float TableAngle
    {
        get { return _tableAngle; }
        set { _tableAngle = value; }
    }

    public int TableSlotID
    {
        get { return _tableSlotID; }
        set { _tableSlotID = value; }
    }

    public bool isFinishEnterLobby
    {
        get { return _is_finish_enter_lobby; }
        set { _is_finish_enter_lobby = value; }
    }


    public bool canGetDayReward
    {
        get { return _can_get_day_reward; }
        set { _can_get_day_reward = value; }
    }

    static cs_player_self_data _instance = null;

    /// <summary>
    /// Each constructed instance replaces the static one, so getInstance returns the most recently
    /// built self data. The counter starts at its maximum, which keeps status logging off until
    /// RunClickCountForStatusIsNew lowers it.
    /// </summary>
    public cs_player_self_data() { _clickCountForStatusIsNew = _clickCountMaxForStatusIsNew; _instance = this; }
    /// <summary>
    /// Logs an error when no instance exists but still returns null.
    /// </summary>
    public static cs_player_self_data getInstance { get { if (_instance == null) { Debug.LogError("cs_player_self_data instance == null"); } return _instance; } }

    // 準備打開首儲
    // true: 準備開啟/false: 不準備
    public bool isReadyOpenFirstpay
    {
        set { _is_ready_open_firstpay = value; }
    }

    /// <summary>
    /// One-shot check. Any call while the flag is set clears it, and true is returned only if
    /// main_level is at least 15 at that moment. For example, a call with the flag set at level 10
    /// returns false and clears the flag, so a later call at level 15 also returns false until the
    /// flag is set again.
    /// </summary>
    public bool isOpenFirstpay()
    {
        // 準備開啟且條件符合
        if (_is_ready_open_firstpay)
        {
            _is_ready_open_firstpay = false;
            if (full_show_info.main_level >= 15)
            {
                return true;
            }
        }
        return false;
    }

	public bool isTournamentStarGo
	{
		get { return _isTournamentStarGo; }
		set { _isTournamentStarGo = value; }
	}

	#region BindData

	private Dictionary<int, string> _bindData = new Dictionary<int, string>(); // key:登入型態 value:使用者ID
	/// <summary>
	/// One flag per login type 0 to 6. A flag is set only by UpdateBindData and is never cleared in
	/// this class.
	/// </summary>
	private bool[] isBound = new bool[7];

	/// <summary>
	/// Marks the type as bound only for types 0 to 6 with non-empty data, but the raw value is
	/// stored for any type. A changed value for a type already stored is logged as an error and
	/// still overwrites it. An empty value leaves an earlier bound flag set.
	/// </summary>
	public void UpdateBindData(int loginType, string data)
	{
		if (loginType >= 0 && loginType < 7 && !string.IsNullOrEmpty(data))
			isBound[loginType] = true;

		if (_bindData.ContainsKey(loginType) && _bindData[loginType] != data)
		{
			Debug.LogError("Bind data changed during game session.");
		}

		_bindData[loginType] = data;

		if (GameConfig.DEBUG)
			Debug.Log("[BindData] type: " + loginType + " data: " + data);
	}

	/// <summary>
	/// True only after UpdateBindData has received non-empty data for the Facebook login type.
	/// </summary>
	public bool IsFacebookBound()
	{
		return isBound[(int)LoginType.Facebook];
	}

	public bool IsSMSBound()
	{
		return isBound[(int)LoginType.SMS];
	}

	/// <summary>
	/// 微信綁定
	/// </summary>
	/// <returns></returns>
	public bool IsWeChatBound()
	{
		return isBound[(int)LoginType.WeChat];
	}
	/// <summary>
	/// QQ綁定
	/// </summary>
	/// <returns></returns>
	public bool IsQQBound()
	{
		return isBound[(int)LoginType.QQ];
	}

	/// <summary>
	/// SIWA綁定
	/// </summary>
	/// <returns></returns>
	public bool IsSIWABound()
	{
		return isBound[(int)LoginType.SIWA];
	}
	#endregion

	public void ToDefaultValue()
	{
		// Returns the session flags to their starting values and puts the counter back at its
		// maximum, which switches status logging off.
		isFinishEnterLobby = false;
		CanRename = false;
		_clickCountForStatusIsNew = _clickCountMaxForStatusIsNew;
	}
    
	/// <summary>
	/// 最後一次玩的老虎機Index
	/// </summary>
	public int LastGameIndex
	{
		get { return _lastGameIndex; }
		set { _lastGameIndex = value; }
	}

	#region Today Tops

	public PlayerRank PlayerRank { get; private set; } = new PlayerRank();

	public PlayerAutoBet PlayerAutoBet { get; private set; }

	#endregion

	#region New State Tracking

	private int _clickCountForStatusIsNew;                  // 目前login和login_start_flag 的計數
	private int _clickCountMaxForStatusIsNew = 100;         // 當login_start_flag有送出去就馬上把計數設定到總上限，login和初始的login_start_flag會遞減 1 筆
	/// <summary>
	/// 86401 is one more than the 86400 seconds in a day; RunClickCountForStatusIsNew keeps
	/// tracking only while elapsed time is below it.
	/// </summary>
	private int _clickCountMaxTimeForStatusIsNew = 86401;   // 有看到login_start_flag判定是主要加幣數據時的有效時間(一天前)

	public int GetClickCountForStatusIsNew() { return _clickCountForStatusIsNew; }
	public void ClickCountAddForStatusIsNew() { _clickCountForStatusIsNew += 1; }
	/// <summary>
	/// True while the counter is below 100. It becomes false once ClickCountAddForStatusIsNew has
	/// raised it to 100, for example after 100 calls following a new character's start at 0.
	/// </summary>
	public bool IsSendNewStatusLog() { return ((_clickCountForStatusIsNew < _clickCountMaxForStatusIsNew) ? true : false); }

	/// <summary>
	/// 儲存目前login和login_start_flag 的計數(離開遊戲).
	/// </summary>
	public void SaveClickCountForStatusIsNew()
	{
		// Writes the counter under the account id plus "OfLogs", but only when the account key
		// exists, which means RunClickCountForStatusIsNew started tracking for this account and it
		// has not expired.
		string tAccID = full_show_info.accID.ToString();
		if (PlayerPrefs.HasKey(tAccID))
		{
			PlayerPrefs.SetInt(tAccID + "OfLogs", _clickCountForStatusIsNew);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 更新 login和login_start_flag的計數, 開啟遊戲和回到大廳時才會執行
	/// </summary>
	/// <param name="isNewChar">角色是否剛新增</param>
	public void RunClickCountForStatusIsNew(bool isNewChar)
	{
		// The account id string is the PlayerPrefs key for the start time, and the same id plus
		// "OfLogs" is the key for the saved counter.
		string tAccID = full_show_info.accID.ToString();
		double tCurTime = GMethod.getNowUTCTime();

		// A new character with no stored start time records the current time and starts the
		// counter at 0, which turns status logging on. An existing account without a stored key is
		// left as it is.
		if ((isNewChar) && (!PlayerPrefs.HasKey(tAccID))) // 剛新增角色，且此時為登入大廳
		{ 
			// 紀錄現在時間
			PlayerPrefs.SetString(tAccID, tCurTime.ToString());

			// 歸零計數(解開狀態檢測)
			_clickCountForStatusIsNew = 0;
			PlayerPrefs.Save();
		}
		else if (PlayerPrefs.HasKey(tAccID)) // 若非新增角色則判定是否已經有login_start_flag過，且 login和login_start_flag的計數小於上限
		{
			double tInitTime = 0;
			double tSurTime = 0;
			
			// If the stored time does not parse, nothing changes and the counter keeps its current
			// value.
			if (Double.TryParse(PlayerPrefs.GetString(tAccID, string.Empty), out tInitTime))
			{
				// Elapsed time since the stored start. For example, with a start of 1000 and now
				// 4600, elapsed 3600 is below 86401, so a saved count of 12 resumes at 12. With
				// now at 91000, elapsed 90000 ends tracking.
				tSurTime = tCurTime - tInitTime;
				// PlayerPrefs.GetInt returns 0 when the key was never saved, so an unsaved counter
				// resumes at 0.
				int tReadyCount = PlayerPrefs.GetInt(tAccID + "OfLogs");
			
				// 判定時間，次數是否在有效範圍內
				if ((tSurTime < _clickCountMaxTimeForStatusIsNew) && (tReadyCount < _clickCountMaxForStatusIsNew)) 
				{
					// 取出次數
					_clickCountForStatusIsNew = tReadyCount;
				}
				else // 若都沒有大於才判定為需要進行login狀態追蹤
				{
					// Expired or exhausted tracking is switched off and both keys are deleted, so
					// later runs for this account change nothing unless isNewChar is true.
					_clickCountForStatusIsNew = _clickCountMaxForStatusIsNew; // 關閉進行login狀態追蹤
					
					// 移除資料
					PlayerPrefs.DeleteKey(tAccID);
					PlayerPrefs.DeleteKey(tAccID + "OfLogs");
					PlayerPrefs.Save();
				}
			}
		}
	}

	#endregion
}
