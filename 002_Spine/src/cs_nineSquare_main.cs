/*
 * Runs the in-game scene of the nine-cell slot machines. Awake reads the player's table to pick a
 * slot id, then builds the menus, one manager per seat and the asset-bundle art. V_Start chooses
 * the opening bet and replays any saved reconnect state, and the server callbacks (setSpinInfo,
 * StopColumn, initDisplayInfo) hand results to the per-seat managers. Most branches switch on
 * _gameSlotsID, which chooses the manager and menu subclasses, mask and kind prefabs, and layout
 * positions. When cs_main is absent at Awake, _ifConnect stays false: only a local single-plate
 * setup runs, spins go straight to manager 0, and Update, FixedUpdate, V_Start and V_Destroy
 * return at once. Bet changes move _current_bet_index through _machineConfig.bet_buffer, and each
 * move is gated by isBetUsable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Derives from cs_proc_base and overrides its V_Start, V_Destroy and server callbacks. Subclasses
/// can replace the virtual build steps (mask, kind object, menus, other-seat layout, patch loading,
/// audio unload and boss display) without touching the shared flow in Awake.
/// </summary>
public class cs_nineSquare_main : cs_proc_base
{
    // Symbols and overall kinds of the crazy farm machine (banners for FULL_PIG up to ALL).
    public enum SYMBOL_TYPE
    {
        GOLDENCOW = 1,
        PINKCOW = 2,
        NORMALCOW = 3,
        BONUS = 4,
        MJP = 5,
        JP = 6,
    }
    public enum OVERALL_TYPE
    {
        FULL_PIG = 1,
        ALL = 4,
    }

	/// <summary>
	/// Assigned at the start of Awake, so components built during setup can already reach this
	/// object through getInstance. It is assigned again at the end of Awake and set back to null in
	/// V_Destroy.
	/// </summary>
	protected static cs_nineSquare_main _instance = null; //singleton
	/// <summary>
	/// True only when cs_main exists at Awake. Every online-only path checks this flag, and the
	/// per-frame methods return at once when it is false.
	/// </summary>
	private bool _ifConnect = false;

	/// <summary>
	/// The starting 8 is replaced in V_Start by max_bet_line, and for the own seat by the server's
	/// play_line in setSpinInfo.
	/// </summary>
	private int _current_line_num = 8;
	/// <summary>
	/// Sent unchanged as the coin count in every online spin request; nothing in this class changes
	/// it.
	/// </summary>
	private int _current_coin_num = 1;

	private cs_slots_machine_config _machineConfig;

	/// <summary>
	/// 0 builds and drives cs_ngui_gamble, and 1 builds and drives the five-poker gamble. Update
	/// and FixedUpdate read the panel that matches this value, so the value in effect at Awake
	/// decides which panel exists.
	/// </summary>
	public int _gambleType = 0;

	protected cs_player_self_data _playerSelfData;

	/// <summary>
	/// Keyed by bet value and filled in Awake from the game id and slot id. getBetsData looks bets
	/// up here, and a bet missing from it is never usable.
	/// </summary>
	private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;

	/// <summary>
	/// When set while _full is false, Update starts testOther. testOther clears the flag before its
	/// first wait and sets it again at the end, so the demo repeats with only one run active at a
	/// time.
	/// </summary>
	private bool testOtherFlag = false;

	private bool _full = false;

	protected bool _isBossFight = false; //BossFight

	protected bool _isTournament = false;

	protected bool _isUnionsBattle = false;

	/// <summary>
	/// Containers for the slots. Index 0 always holds the own seat, and indexes from 1 hold other
	/// players in seat order. When connected, Awake stops early unless the array length equals
	/// GAME_SEAT_COUNT.
	/// </summary>
	public GameObject[] _nineSquare_game; //物件

	/// <summary>
	/// Indexed by seat id, not by container index. The array's element type depends on the slot id.
	/// </summary>
	protected cs_nineSquare_manager[] _cs_nineSquare_manager;

	/// <summary>
	/// The initial value is only a default; Awake replaces it with the slot id derived from the
	/// table's bet id before any machine switch runs.
	/// </summary>
	public int _gameSlotsID = (int)MachineTypeID.SLOT_FREESPIN_NORMAL;
	/// <summary>
	/// Position in _machineConfig.bet_buffer. Every bet display multiplies the entry at this index
	/// by the current line count.
	/// </summary>
	private int _current_bet_index;
	
	protected cs_ngui_nineSquare_menu _cs_ngui_nineSquare_menu;
	protected cs_ngui_nineSquare_other_menu _cs_ngui_nineSquare_other_menu;
	protected cs_ngui_nineSquare_feverGet _cs_ngui_nineSquare_feverGet;
	private PanelTopBarControl _cs_ngui_top_bar;
	private cs_ngui_side_bar _cs_ngui_side_bar;
	private cs_ngui_rename _cs_ngui_rename;
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	protected cs_ngui_bossFight_inGame _cs_ngui_bossFight_inGame; //BossFight
	protected cs_bossfight_data _cs_bossfight_data; //BossFight
	private cs_ngui_gamble _cs_ngui_gamble;
	private cs_ngui_5Poker_gamble _cs_ngui_vpkGamble;
	protected cs_ngui_paytable _cs_ngui_paytable;
	private PanelNewsControl _cs_ngui_news;
	private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;
	private cs_ngui_club _cs_ngui_club;
	private cs_ngui_unionsbattle_inGame _cs_ngui_unionsbattle_inGame;	//Unionsbattle
	private cs_ngui_login_type _cs_ngui_login_type;
	private cs_ngui_phone_login _cs_ngui_phone_login;
	private GameObject _bonusGame;
	protected GameObject _main;
	private GameObject _other_game;
	/// <summary>
	/// Four plate copies made in loadPatchData. The end of Awake moves them under prize3 to prize6
	/// of the generic prize object.
	/// </summary>
	private GameObject[] _plat_for_prize;
	
	private GameObject _feverObject;
	private GameObject _backGround;
	private GameObject _sourcePaytable;
	/// <summary>
	/// 0 means no skip timer is running. Any other value is the AutoSpinSkipID that the running
	/// callbackAutoSpinSkipMsg will act on.
	/// </summary>
	private int _autoSpinSkipID = 0;	//用來判斷哪個喚醒技能的計數器正在跑

	/// <summary>
	/// A far-off position. Hiding moves panels here instead of deactivating them, and
	/// ShowOtherGamePlayer returns them to the local origin.
	/// </summary>
	private Vector3 _hidePos = new Vector3(100000, 100000, 100000);

	/// <summary>
	/// Cleared for tournaments. Other seats then get zero-scaled slots, no other-player menu is
	/// built, and setSpinInfo runs results only for the own seat.
	/// </summary>
	private bool _isShowOtherPlayer = true;
	/*
	 *
	 * Property
	 * 
	 */
	public bool IsBossFight { get { return _isBossFight; } }

	public bool IsTournament { get { return _isTournament; } }

	public int Current_bet_index
	{
		get { return this._current_bet_index; }
	}
	/*
	 * Ngui materail property
	 */
	public cs_ngui_nineSquare_menu getNguiNineSquareMenu
	{
		get { return this._cs_ngui_nineSquare_menu; }
	}

	public cs_ngui_nineSquare_other_menu getNguiNineSquareOtherMenu
	{
		get { return this._cs_ngui_nineSquare_other_menu; }
	}

	public cs_ngui_nineSquare_feverGet getNguiNineSquareFeverGet
	{
		get { return this._cs_ngui_nineSquare_feverGet; }
	}

	public PanelTopBarControl getNguiTopBar
	{
		get { return this._cs_ngui_top_bar; }
	}

	public cs_ngui_side_bar getNguiSideBar
	{
		get { return this._cs_ngui_side_bar; }
	}

	public cs_ngui_rename getNguiRename
	{
		get { return this._cs_ngui_rename; }
	}

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{
		get { return this._cs_ngui_InAppPurchase; }
	}
	
	public cs_ngui_bossFight_inGame getNguiBossFightInGame//BossFight
	{
		get { return this._cs_ngui_bossFight_inGame; }
	}

	public cs_ngui_gamble getNguiGambel
	{
		get { return this._cs_ngui_gamble; }
	}

	public cs_ngui_5Poker_gamble getNguiVpkGambel
	{
		get { return this._cs_ngui_vpkGamble; }
	}

	public cs_ngui_paytable getNguiPayTable
	{
		get { return this._cs_ngui_paytable; }
	}

	public PanelNewsControl getNguiNews
	{
		get { return this._cs_ngui_news; }
	}

	public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame
	{
		get { return this._cs_ngui_tournament_inGame; }
	}

	public cs_ngui_club getNguiClub
	{
		get { return this._cs_ngui_club; }
	}

	public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame//Unions
	{
		get { return this._cs_ngui_unionsbattle_inGame; }
	}
	
	public GameObject feverObject//bigGame
	{
		get { return this._feverObject; }
	}

	public GameObject getBackGround
	{
		get { return this._backGround; }
	}

	/*
	 * main instance
	 */
	public static cs_nineSquare_main getInstance
	{
		get
		{
			// In debug builds, logs an error when read before Awake or after V_Destroy; the caller
			// then gets null.
			if (_instance == null && GameConfig.DEBUG)//錯誤訊息
				Debug.LogError ("nineSquare_main instance == null");
			return _instance;
		}
	}

	/*
	 * Unity'sMethord
	 */

	protected virtual void Awake ()
	{
		// The presence of cs_main decides online or offline mode. The flag must be set before any
		// branch below that tests it.
		if (cs_main.getInstance != null) _ifConnect = true;
        
		
		// Set this early so objects created later in Awake can already reach this instance.
		_instance = gameObject.GetComponent<cs_nineSquare_main> ();
		if (_ifConnect) _machineConfig = cs_main.getInstance.getCsNSc.getMachineConfig;
		_playerSelfData = cs_player_self_data.getInstance;

		// The table's bet id picks the slot id. Every per-machine switch below depends on it, so
		// it must be resolved first.
		int betID = (int)_playerSelfData.table_Info.getBetID();
		_gameSlotsID = cs_xml_data.getInstance.getSlotID(betID);

		int gameID = _playerSelfData.table_Info.game_id;
		// Bet settings depend on both the game id and the slot id just resolved.
		_betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(gameID, _gameSlotsID);

		// Tournament mode needs both the machine's isTournament flag equal to 1 and the XML
		// tournament switch on.
		if (_ifConnect && _machineConfig.isTournament == 1 && cs_xml_data.getInstance.isTournamentOpen())
		{
			_isTournament = true;
		}

		if (_isTournament)
		{
			_isShowOtherPlayer = false;
		}

		if (_ifConnect) _cs_bossfight_data = cs_main.getInstance.getBossFightData;//BossFight

        //先判斷是否有其他活動開啟
        if (_ifConnect && cs_main.getInstance.getActivityMng.CheckActivityState((int)ActivityItemType.BOSSING))
        {
            _isBossFight = true;
        }
        if(_ifConnect && cs_main.getInstance.getActivityMng.CheckActivityState((int)ActivityItemType.UNIONS_BATTLE))
        {
        	_isUnionsBattle = true;
        }
        // The scene must contain objects named nineSquare_main_game and nineSquare_other_game;
        // later transform lookups assume both were found.
        _main = GameObject.Find ("nineSquare_main_game");
        MainGameScaleToOldSetting(_main, _gameSlotsID, true);

		_other_game = GameObject.Find ("nineSquare_other_game");

		if (_ifConnect)
		{
			// The main menu must exist before the seat loop and loadPatchData, which both call
			// into it. The other-player menu is skipped in tournaments, matching
			// _isShowOtherPlayer.
			ceratNuneSquareMenu();
			if(!_isTournament) createOtherMenu();
			createOverallEffect();

			Vector3 newspos;
			// News panel position per machine. PANDA and CASINOTYPCOON share one position, and
			// unlisted ids fall to the default.
			switch ( _gameSlotsID )
			{
				case (int)MachineTypeID.MOONRABBIT:
					newspos = new Vector3(-95,279,0);
					break;
				case (int)MachineTypeID.NINESQUARE_KYLIN:
					newspos = new Vector3(-156,-195,0);
					break;
				case (int)MachineTypeID.NINESQUARE_PANDA:
				case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
					newspos = new Vector3(-156,-173,0);
					break;
				case (int)MachineTypeID.NINESQUARE_KING:
					newspos = new Vector3(-157,-195,0);
					break;
				case (int)MachineTypeID.NINESQUARE_MOONDINER:
					newspos = new Vector3(-15,279,0);
					break;
				default:
					newspos = new Vector3(-156,279,0);
					break;
			}
			_cs_ngui_news = new PanelNewsControl(newspos, Vector3.one);
			_cs_ngui_news.Create();

			//創建 比賽用的befor came ui
			if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
			{
				int type = _machineConfig.tournamentType;

				_cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(type, gameID);
				_cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
				// Only King, Kylin and Moondiner shift the tournament panel; other ids keep the
				// position from the prefab.
				switch (_gameSlotsID)
				{
				case (int)MachineTypeID.NINESQUARE_KING:
				case (int)MachineTypeID.NINESQUARE_KYLIN:
					_cs_ngui_tournament_inGame.panelGameObj.transform.localPosition = new Vector3(8f, 0f, 0f);
					break;
				case (int)MachineTypeID.NINESQUARE_MOONDINER:
					_cs_ngui_tournament_inGame.panelGameObj.transform.localPosition = new Vector3(168f, 0f, 0f);
					break;
				}

			}

			GameObject main_object = _main.transform.Find ("main_object").gameObject;

			createMask(main_object);		//創造面具物件

			// The other-player mask is skipped only in a tournament with the tournament lobby on.
			// otherPos then places and scales containers 1 and up.
			if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			{
				string otherMaskPath = this.otherMaskPath();
				GameObject other_mask = ResourcesBundleLoader.Load (otherMaskPath) as GameObject;
				_other_game.ExAddChild(other_mask, true);
				otherPos ();
			}

			// Both calls keep the current transform values for every id except MOONDINER.
			SetMainObject();
			SetSelfSlotGamePos();
			//創建GUI物件
			if (_nineSquare_game.Length != GameStatusBase.GAME_SEAT_COUNT)
			{
				// A container count other than GAME_SEAT_COUNT ends Awake here, before any seat
				// manager, bar or gamble panel is built.
				Debug.LogError ("座位與物件數量不符合");
				return;
			}

			// The template is cloned once per seat in the loop below.
			GameObject kind = createKindObj ();		//建圖示
			// Next free container for another player. It starts at 1 because container 0 is
			// reserved for the own seat.
			int show_other_id = 1;
			//放到場景之中
			if (_gameSlotsID == (int)MachineTypeID.NINESQUARE_PANDA)
			{
				// The runtime element type follows the slot id. Array covariance means the
				// component taken from each clone must be that type or a subclass, or the store
				// below throws ArrayTypeMismatchException.
				_cs_nineSquare_manager = new NineSquareManagerPanda[GameStatusBase.GAME_SEAT_COUNT];
			}else if (_gameSlotsID == (int)MachineTypeID.MOONRABBIT)
			{
				_cs_nineSquare_manager = new cs_goldenPig_manager[GameStatusBase.GAME_SEAT_COUNT];
			}else if( _gameSlotsID == (int)MachineTypeID.NINESQUARE_GOLDENRABBIT)
			{
				_cs_nineSquare_manager = new cs_moonRabbit_manager[GameStatusBase.GAME_SEAT_COUNT];
			}else if ( _gameSlotsID == (int)MachineTypeID.NINESQUARE_LINDWURM )
			{
				_cs_nineSquare_manager = new cs_crazyFarm_manager[GameStatusBase.GAME_SEAT_COUNT];
			}else if ( _gameSlotsID == (int)MachineTypeID.NINESQUARE_CASINOTYPCOON )
			{
				_cs_nineSquare_manager = new cs_casinoTypcoon_manager[GameStatusBase.GAME_SEAT_COUNT];
			}else if ( _gameSlotsID == (int)MachineTypeID.NINESQUARE_MOONDINER )
			{
				_cs_nineSquare_manager = new ThirteenbirdsSlotManager[GameStatusBase.GAME_SEAT_COUNT];
			}else
			{
				_cs_nineSquare_manager = new cs_nineSquare_manager[GameStatusBase.GAME_SEAT_COUNT];
			}

			// Seats are walked in id order. Example: with own SeatID 2 and others shown, seat 2
			// goes to container 0, and seats 0, 1, 3 and so on take containers 1, 2, 3 and so on.
			for (int i = 0; i < GameStatusBase.GAME_SEAT_COUNT; ++i)
			{
				var obj = Instantiate(kind) as GameObject;
				if (i == _playerSelfData.SeatID)
				{
					obj.transform.parent = _nineSquare_game [0].transform;
					if (GameConfig.DEBUG)
						Debug.Log ("Seat id/Mang id : " + i + "/" + 0);
					obj.transform.localScale = kind.transform.localScale;
					obj.transform.localPosition = kind.transform.localPosition;
				}else
				{
					if (_isShowOtherPlayer)
					{
						obj.transform.parent = _nineSquare_game [show_other_id].transform;
						if (GameConfig.DEBUG)
							Debug.Log ("Seat id/Mang id : " + i + "/" + show_other_id);
						// Other-menu slots are zero-based, so container n uses menu slot n-1.
						_cs_ngui_nineSquare_other_menu.SetPos(show_other_id - 1);
						switch( _gameSlotsID )
						{
						case (int)MachineTypeID.NINESQUARE_LINDWURM:
						case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
						case (int)MachineTypeID.MOONRABBIT:
						case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
							//其他玩家 為三區的玩法
							_cs_ngui_nineSquare_other_menu.bindFromSeatIDCustomMachineJp(i, show_other_id-1, true, true, false);
							break;
						// MOONDINER differs from the other custom-jackpot ids only in the last
						// argument.
						case (int)MachineTypeID.NINESQUARE_MOONDINER:
							_cs_ngui_nineSquare_other_menu.bindFromSeatIDCustomMachineJp(i, show_other_id-1, true, true, true);
							break;
						default:
							//其他玩家 為一區的玩法
							_cs_ngui_nineSquare_other_menu.bindFromSeatID(i, show_other_id-1);
							break;	
						}
						show_other_id ++;
						obj.transform.localScale = kind.transform.localScale;
						obj.transform.localPosition = kind.transform.localPosition;
					}
					else
					{
						// With other players hidden, the clone is not placed in any container and
						// a zero scale keeps it invisible, but it still gets a manager.
						obj.transform.localScale = Vector3.zero;
						obj.transform.localPosition = kind.transform.localPosition;
					}
				}

				// Every seat gets a manager whether shown or not, so callbacks can index by any
				// in-range seat id.
				_cs_nineSquare_manager[i] = obj.GetComponent<cs_nineSquare_manager>();

				_cs_nineSquare_manager[i].seatID = i;
				_cs_nineSquare_manager[i].MachineConfig = _machineConfig;
			}
			
			_cs_ngui_top_bar = new PanelTopBarControl();
			_cs_ngui_top_bar.Create().Show(null);
			_cs_ngui_side_bar = new cs_ngui_side_bar(true);
			_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
			// The side-bar manager receives the new bar as its content.
			cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
			_cs_ngui_login_type = new cs_ngui_login_type(true);
			_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
			_cs_ngui_phone_login = new cs_ngui_phone_login(true);
			_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
			// Phone-login results go to cs_main's HandleBind.
			_cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

			_cs_ngui_rename = new cs_ngui_rename();
			_cs_ngui_rename.create(DefNguiNameID.RENAME, false);
			
			if(_isBossFight)
			{
				switch( _gameSlotsID )
				{
				// Only MOONDINER builds the boss panel with the true flag.
				case (int)MachineTypeID.NINESQUARE_MOONDINER:
					_cs_ngui_bossFight_inGame = new cs_ngui_bossFight_inGame(true);
					break;
				default:
					_cs_ngui_bossFight_inGame = new cs_ngui_bossFight_inGame(false);
					break;	
				}

				_cs_ngui_bossFight_inGame.create(DefNguiNameID.BOSSFIGHT_INGAME, true);
				// The callbacks are wired before SetBossState may be called below. The panel uses
				// them to show the boss and, when its gate closes, to bring other players back.
				_cs_ngui_bossFight_inGame.CbSetBossState = SetBossState;
				_cs_ngui_bossFight_inGame.CbGateClose = BossGateClosed;
				_cs_bossfight_data = cs_main.getInstance.getBossFightData;

				InGameBossData InGameBossData = _cs_bossfight_data.InGameBossData;
				// A fight is treated as running when the session is non-zero and the state is
				// positive and not END; otherwise the boss UI starts hidden.
				if(InGameBossData.SessionId != 0 && InGameBossData.State > 0 && InGameBossData.State != (int)ActivityBossState.END)
				{
					SetBossState(InGameBossData.SessionId, InGameBossData.State);
				}
				else
				{
					HideBoss();
				}
			}

			if(_isUnionsBattle)
			{
				// The unions-battle panel is built only when the asset-bundle manager exists;
				// otherwise _isUnionsBattle stays true with no panel.
				cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
				
				if (csAM != null)
				{
					switch( _gameSlotsID )
					{
					case (int)MachineTypeID.NINESQUARE_MOONDINER:
						_cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(_gameSlotsID, gameID, true);
						break;
					default:
						_cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(_gameSlotsID, gameID, false);
						break;	
					}

					_cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME, true);
				}
			}

			_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
			_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
			
			// Values other than 0 and 1 build no gamble panel.
			if (_gambleType == 0)
			{
				_cs_ngui_gamble = new cs_ngui_gamble();
				_cs_ngui_gamble.create(DefNguiNameID.GAMBLE, true);
			}
			else if (_gambleType == 1)
			{
				_cs_ngui_vpkGamble = new cs_ngui_5Poker_gamble();
				_cs_ngui_vpkGamble.create(DefNguiNameID.FIVEPOKERGAMBLE, true);
			}

			_cs_ngui_club = new cs_ngui_club();
			_cs_ngui_club.create(DefNguiNameID.CLUB,true);

			// Four entries, matching prize3 to prize6 handled at the end of Awake. loadPatchData
			// fills them.
			_plat_for_prize = new GameObject[4];

			// Must run after the menus, managers and _plat_for_prize exist, because it writes into
			// all of them.
			loadPatchData ();

			// Done last, once every panel and manager is in place.
			cs_main.getInstance.getPM.objProcNow = this;
		}
		else
		{
			//創建GUI物件
			string kindPath = "_prefab/sm2/inGame/panel_nineSquare_kind";
			// Offline path: one kind panel goes under container 0, and every seat entry points to
			// its single manager, so a call for any seat reaches the same slot.
			GameObject kind = (GameObject)ResourcesBundleLoader.Load (kindPath);
			var obj = Instantiate(kind) as GameObject;
			obj.transform.parent = _nineSquare_game[0].transform;
			obj.transform.localScale = kind.transform.localScale;
			obj.transform.localPosition = kind.transform.localPosition;
			_cs_nineSquare_manager = new cs_nineSquare_manager[GameStatusBase.GAME_SEAT_COUNT];
			for (int i = 0; i < GameStatusBase.GAME_SEAT_COUNT; ++i)
			{
				_cs_nineSquare_manager[i] = obj.GetComponent<cs_nineSquare_manager>();
			}

			loadPrefabData ();

		}

		// Every id except King gets the generic prize object, in both modes. Offline,
		// _plat_for_prize is null, so the loop skips every index.
		if (_gameSlotsID != (int)MachineTypeID.NINESQUARE_KING)
		{
			//prize_generic load
			string genericPath = "_prefab/prize_generic";
			GameObject generic = ResourcesBundleLoader.Load (genericPath) as GameObject;
			GameObject generic2 = Instantiate (generic) as GameObject;
	
			generic2.transform.localScale = new Vector3 (1f, 1f, 1f);
			generic2.transform.localPosition = new Vector3 (0f, 0f, 0f);
			generic2.transform.name = "prize_generic_object";

			// i runs from 3 to 6, so plate i-3 (0 to 3) goes under prize{i}/ani. For example, i =
			// 5 moves plate 2 under prize5/ani with zero position and rotation and unit scale.
			for (int i = 3; i < 7; ++i)
			{
				if (_plat_for_prize == null || _plat_for_prize [i - 3] == null) continue;
				var obj = generic2.transform.Find ("prize" + i).gameObject;
				var ani = obj.transform.Find ("ani").gameObject;
				_plat_for_prize [i - 3].transform.parent = ani.transform;
				_plat_for_prize [i - 3].transform.localPosition = Vector3.zero;
				_plat_for_prize [i - 3].transform.localEulerAngles = Vector3.zero;
				_plat_for_prize [i - 3].transform.localScale = Vector3.one;
			}
		}
		
		// Re-assigned so the instance refers to this object once setup is complete.
		_instance = gameObject.GetComponent<cs_nineSquare_main> ();
	}

	/// <summary>
	/// Reads main_object's current transform and writes it back unchanged, except for MOONDINER,
	/// which is reset to the origin with unit scale.
	/// </summary>
	protected void SetMainObject()
	{
		var mainObj = _main.transform.Find ("main_object").gameObject;
		Vector3 mainPos = mainObj.transform.localPosition;
		Vector3 mainScale = mainObj.transform.localScale;
		
		switch (_gameSlotsID)
		{
		case (int)MachineTypeID.NINESQUARE_MOONDINER:
			mainPos = Vector3.zero;
			mainScale = Vector3.one;
			break;
		}

		mainObj.transform.localPosition = mainPos;
		mainObj.transform.localScale = mainScale;
	}

	/// <summary>
	/// The own-seat container keeps its position except on MOONDINER, which gets a fixed position.
	/// </summary>
	protected void SetSelfSlotGamePos()
	{
		Vector3 _nineSquarePos = _nineSquare_game [0].transform.localPosition;
		
		switch (_gameSlotsID)
		{
		case (int)MachineTypeID.NINESQUARE_MOONDINER:
			_nineSquarePos = new Vector3 (70f, 12f, 150f);
			break;
		}
		
		_nineSquare_game [0].transform.localPosition = _nineSquarePos;
	}

	/// <summary>
	/// Each other-player container gets an x position and a uniform scale chosen by slot id; the
	/// defaults are x 555 and scale 0.165. For LINDWURM and GOLDENRABBIT, y also drops by i+2, so
	/// container 3 moves down by 5. Other y values and z stay as they were.
	/// </summary>
	protected virtual void otherPos()
	{
		for (int i = 1; i < _nineSquare_game.Length; ++i)
		{
			Vector3 target_pos = _nineSquare_game [i].transform.localPosition;

			target_pos.x = 555f;
			float scale_rate = (float)0.165;

			switch (_gameSlotsID)
			{
				case (int)MachineTypeID.NINESQUARE_PANDA:
					target_pos.x = 545f;
					break;
				case (int)MachineTypeID.MOONRABBIT:
					target_pos.x = 546f;
					scale_rate = (float)0.22;
					break;
				case (int)MachineTypeID.NINESQUARE_LINDWURM:
				case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
					target_pos.x = 535f;
					target_pos.y += i * -1 - 2;
					scale_rate = (float)0.2;
					break;
				case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
					target_pos.x = 545f;
					target_pos.y -= 5f;
					scale_rate = (float)0.18;
					break;
				case (int)MachineTypeID.NINESQUARE_MOONDINER:
					target_pos.x = 700f;
					scale_rate = (float)0.19;
					break;
			}

			_nineSquare_game [i].transform.localPosition = target_pos;
			_nineSquare_game [i].transform.localScale = new Vector3 (scale_rate, scale_rate, scale_rate);
		}
	}

	/// <summary>
	/// Prefab path for the other-player mask. GOLDENRABBIT, LINDWURM and MOONDINER share obj_empty,
	/// MOONRABBIT uses the golden-pig mask, and all other ids use the default.
	/// </summary>
	protected virtual string otherMaskPath()
	{
		switch( _gameSlotsID )
		{
		case (int)MachineTypeID.MOONRABBIT:
			return "_prefab/sp/inGame/mask/other_goldenPig_mask";
		case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
		case (int)MachineTypeID.NINESQUARE_LINDWURM:
		case (int)MachineTypeID.NINESQUARE_MOONDINER:
			return "_prefab/sm2/inGame/obj_empty";
		default:
			return "_prefab/sm2/inGame/other_nineSquare_mask";
		}
	}

	/// <summary>
	/// Starts from the default main mask path and swaps it per slot id, then adds the loaded prefab
	/// under main_object.
	/// </summary>
	protected virtual void createMask(GameObject main_object)
	{
		string mainMaskPath = "_prefab/sm2/inGame/main_nineSquare_mask";
		
		switch( _gameSlotsID )
		{
		case (int)MachineTypeID.NINESQUARE_LINDWURM:
		case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
		case (int)MachineTypeID.NINESQUARE_MOONDINER:
			mainMaskPath = "_prefab/sm2/inGame/obj_empty";
			break;
		case (int)MachineTypeID.MOONRABBIT:
			mainMaskPath = "_prefab/sm2/inGame/main_goldenPig_mask";
			break;
		case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
			mainMaskPath = "_prefab/sm2/inGame/main_casinoTycoon_mask";
			break;
		}

		GameObject main_mask = ResourcesBundleLoader.Load (mainMaskPath) as GameObject;
		main_object.ExAddChild(main_mask, true);
	}

	/// <summary>
	/// Returns the template cloned per seat. Mahjong and unlisted ids load it from resources.
	/// Kylin, Panda and CasinoTycoon take the bundle's bonusGame entry, and MOONRABBIT,
	/// GOLDENRABBIT and LINDWURM take panel_kind; these six get a fixed name. MOONDINER takes
	/// panel_kind without renaming.
	/// </summary>
	protected virtual GameObject createKindObj()
	{
		string kind_option = "_prefab/sm2/inGame/panel_nineSquare_kind";
        // The three mahjong ids switch to the mahjong kind path, which the final else branch
        // loads.
        if(_gameSlotsID == (int)MachineTypeID.SLOT_FREESPIN_MAHJONG
           ||_gameSlotsID == (int)MachineTypeID.HAPPY_MAHJONG
           || _gameSlotsID == (int)MachineTypeID.SUPER_MAHJOGN)
        	kind_option = "_prefab/sm2/inGame/panel_ns_mahjong_kind";

		GameObject kind;
		if(_gameSlotsID == (int)MachineTypeID.NINESQUARE_KYLIN)
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			if (csAM != null)
			{
                kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.bonusGame.ToString() );
                kind.name = "panel_sherlock_kind";
				return kind;
			}
		}
		else if(_gameSlotsID == (int)MachineTypeID.NINESQUARE_PANDA)
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			if (csAM != null)
			{
				kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.bonusGame.ToString() );
                kind.name = "panel_nineSquare_kind_panda";
				return kind;
			}
		}
		else if( _gameSlotsID == (int)MachineTypeID.MOONRABBIT)
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.panel_kind.ToString() );
            kind.name = "panel_nineSquare_kind_goldenPig";
			return kind;
		}
		else if ( _gameSlotsID == (int)MachineTypeID.NINESQUARE_GOLDENRABBIT)
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.panel_kind.ToString() );
            kind.name = "panel_nineSquare_kind_moonRabbit";
			return kind;
		}
		else if( _gameSlotsID == (int)MachineTypeID.NINESQUARE_LINDWURM )
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.panel_kind.ToString() );
            kind.name = "panel_nineSquare_kind_crazyFarm";
			return kind;
		}
		else if( _gameSlotsID == (int)MachineTypeID.NINESQUARE_CASINOTYPCOON )
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			if (csAM != null)
			{
				kind = csAM.GameBundle.GetGameObject( SlotRequest.Key.bonusGame.ToString() );
                kind.name = "panel_nineSquare_kind_casinoTycoon";
				return kind;
			}
		}	
		else if ( _gameSlotsID == (int)MachineTypeID.NINESQUARE_MOONDINER )
		{
			return cs_main.getInstance.getCsAM.GameBundle.GetGameObject( SlotRequest.Key.panel_kind.ToString() );
		}
		else
		{
			kind = (GameObject)ResourcesBundleLoader.Load (kind_option);
			return kind;
		}
		return null;
	}

	/// <summary>
	/// Chooses the menu subclass by slot id. create must run before V_Start sets bet, line and
	/// total on it.
	/// </summary>
	protected virtual void ceratNuneSquareMenu()
	{
		switch( _gameSlotsID )
		{
		case (int)MachineTypeID.MOONRABBIT:
			_cs_ngui_nineSquare_menu = new cs_ngui_goldenPig_menu();
			break;
		case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
			_cs_ngui_nineSquare_menu = new cs_ngui_moonRabbit_menu();
			break;
		case (int)MachineTypeID.NINESQUARE_LINDWURM:
			_cs_ngui_nineSquare_menu = new cs_ngui_crazyFarm_menu();
			break;
		case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
			_cs_ngui_nineSquare_menu = new cs_ngui_casinoTycoon_menu();
			break;
		case (int)MachineTypeID.NINESQUARE_MOONDINER:
			_cs_ngui_nineSquare_menu = new ThirteenbirdsMenu();
			break;
		default:
			_cs_ngui_nineSquare_menu = new cs_ngui_nineSquare_menu();
			break;
		}
		
		_cs_ngui_nineSquare_menu.create(DefNguiNameID.NINESQUARE_MENU, true);

	}

	protected virtual void createOtherMenu()
	{
		_cs_ngui_nineSquare_other_menu = new cs_ngui_nineSquare_other_menu();
		_cs_ngui_nineSquare_other_menu.create(DefNguiNameID.NINESQUARE_OTHER_MENU, true);
	}

	protected virtual void createOverallEffect()
	{
		_cs_ngui_nineSquare_feverGet = new cs_ngui_nineSquare_feverGet();
		_cs_ngui_nineSquare_feverGet.create(DefNguiNameID.NINESQUARE_FEVERGET, true);
	}

	/// <summary>
	/// Runs only online and depends on everything Awake built. It fixes the bet, lines and autospin
	/// state, notifies the seat subjects, and then may restore a reconnect.
	/// </summary>
	protected override void V_Start()
	{
		if (!_ifConnect) return;
		_playerSelfData.canGetDayReward = false;
        cs_main main_inst = cs_main.getInstance;

		// The suggested bet is the default. A held item card with a non-zero bet_max overrides it.
		_current_bet_index = getSuggestBet();
        // The card's xmlID comes from the last matching entry in the item-card list. When the
        // card's bet_max equals an entry in bet_buffer, the last such index is chosen; bet_max 0,
        // or no match, keeps the suggestion.
        if (cs_player_self_data.getInstance.itemCardID != 0)
        {
            List<cs_item_card_data> item_card_data = cs_main.getInstance.itemCardListData;
            int xmlID = 0;
            int tmp_bet_max = 0;
            for (int i = 0; i < item_card_data.Count; ++i)
            {
                if (item_card_data[i].ID == cs_player_self_data.getInstance.itemCardID)
                {
                    xmlID = item_card_data[i].xmlID;
                }
            }
            tmp_bet_max = cs_xml_data.getInstance.getItemCardData(xmlID).bet_max;
            if (tmp_bet_max != 0)
            {
                for (int i = 0; i < _machineConfig.bet_buffer.Length; ++i)
                {
                    if (_machineConfig.bet_buffer[i] == tmp_bet_max)
                    {
                        _current_bet_index = i;
                    }
                }
            }

        }
		_cs_ngui_nineSquare_menu.setBetNum ((int)(_machineConfig.bet_buffer[_current_bet_index]));

		// Lines are always set to the maximum, so the total is bet times max lines; for example, a
		// bet of 50 with 9 lines shows 450.
		_current_line_num = _machineConfig.max_bet_line;
		_cs_ngui_nineSquare_menu.setLineNum (_current_line_num);
		_cs_ngui_nineSquare_menu.setTotalNum ((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);

        // Autospin starts off on every entry, and FastSpinOn then turns fast spin on at the end of
        // the frame.
        main_inst.getCsNSc.isAutoSpin = false;
        main_inst.getCsNSc.AutoSpinSwitch = false;
        _cs_ngui_nineSquare_menu.initAutoSpinCount(false);
		//遊戲開始時轉一次不判斷直接開啟快速模式
		StartCoroutine(FastSpinOn());

		cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
        // Each seat's occupant comes from the control's seat-to-net-id table. The own player
        // notifies PlayInfoSubject with level and money. Other non-zero net ids notify
        // InGameTableSubject with their seat, unless the reverse lookup returns -1.
        for (int i = 0; i < GameStatusBase.GAME_SEAT_COUNT; ++i)
		{
            uint net_id = main_inst.getCsNSc.getNetIdFromSeatId[i];

			if (net_id == _playerSelfData.net_id)
			{
				ArrayList data = new ArrayList();
				data.Add(_playerSelfData.net_id);
				data.Add(_playerSelfData.full_show_info.main_level);
				data.Add(0);
				PlayInfoSubject.Instance.SubjectNotify(1000, data);

				data = new ArrayList();
				data.Add(_playerSelfData.net_id);
				data.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify(1001, data);
			}
            else if (net_id != 0)
			{
                int seat_id = main_inst.getCsNSc.getSeatIdFromNetId(net_id);
                if (seat_id != -1)
				{
	                ArrayList data = new ArrayList();
	                data.Add(net_id);
	                data.Add(seat_id);
	              	InGameTableSubject.Instance.SubjectNotify(1000,data);
				}
			}
		}
        // A saved session is restored only when its game id is NINESQUARE or NINESQUARE_KYLIN and
        // its bet id equals the current table's bet id. onSvrConnectClose saves those same ids.
        // Any other saved session has reconnect disabled.
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        if (reconnect_data != null)
        {
            if (reconnect_data.isEnableReConnect)
            {
                if (reconnect_data.lastGameID == (int)GameType.MachineID.NINESQUARE && reconnect_data.lastBetID == _playerSelfData.table_Info.getBetID())
                {
                    StartCoroutine(tryBackToReConnectData(reconnect_data));
                }
                else if (reconnect_data.lastGameID == (int)GameType.MachineID.NINESQUARE_KYLIN && reconnect_data.lastBetID == _playerSelfData.table_Info.getBetID())
                {
                    StartCoroutine(tryBackToReConnectData(reconnect_data));
                }
                else
                {
                    reconnect_data.DisableReConnect();
                }
            }
        }
	}

	/// <summary>
	/// Tears down what Awake built. The player stands up, each panel is destroyed, win sounds stop,
	/// all tweens are killed and the singleton is cleared.
	/// </summary>
	protected override void V_Destroy()
	{
		if (!_ifConnect) return;
		cs_main.getInstance.getCsNSc.selfStandUp();
		_cs_ngui_nineSquare_feverGet.destroy ();
		_cs_ngui_nineSquare_menu.destroy ();
		// The other-player menu exists only when _isShowOtherPlayer is true, so the destroy call
		// follows the same flag.
		if(_isShowOtherPlayer)_cs_ngui_nineSquare_other_menu.destroy ();
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy ();
		_cs_ngui_rename.destroy ();
		_cs_ngui_InAppPurchase.destroy ();
		if (_cs_ngui_gamble != null) _cs_ngui_gamble.destroy ();
		if (_cs_ngui_vpkGamble != null) _cs_ngui_vpkGamble.destroy();
		if (_cs_ngui_paytable != null) _cs_ngui_paytable.destroy ();
		
		// Matches the condition under which Awake built the tournament panel.
		if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
		_cs_ngui_tournament_inGame.destroy();
		
		_cs_ngui_news.Destroy();
		_cs_ngui_club.destroy();

		_cs_ngui_login_type.destroy();
		_cs_ngui_phone_login.destroy();

		#region UnionsBattle
		if(_isUnionsBattle) _cs_ngui_unionsbattle_inGame.destroy();
		#endregion
		#region BossFight
		// The in-game boss data is cleared together with its panel.
		if (_isBossFight && _cs_ngui_bossFight_inGame != null)
		{
			_cs_bossfight_data.ClearInGameData();
			_cs_ngui_bossFight_inGame.destroy();
		}
		#endregion

		cs_main.getInstance.getCsMM.checkClearMessage ();
		destroyAudio ();
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

		// HOTween.Pause and HOTween.Kill with no arguments act on every tween managed by HOTween,
		// not only those of this scene.
		HOTween.Pause();
		HOTween.Kill();

		cs_main.getInstance.getActivityMng.DestoryActivityUI ();
		_instance = null;
		if (GameConfig.DEBUG)
			Debug.Log ("in game was destroyed");
	}

	public virtual void destroyAudio()
	{
		cs_main.getInstance.getCsAudioM.unloadPatchData ();
	}

	void Update ()
	{
		if (!_ifConnect) return;
		
		// Starts the demo coroutine by name while the flag is set; testOther clears the flag on
		// its first step, so only one run starts.
		if (testOtherFlag && !_full)
		{
			StartCoroutine ("testOther");
		}

		// Polls the gamble panel each frame. When an animation reaches an end state, the state is
		// set back to animation_intro, so each end state is handled once.
		if (_gambleType == 0)
		{
			switch (_cs_ngui_gamble.state)
			{
				case cs_ngui_gamble.animation_intro:
					break;
				case cs_ngui_gamble.animation_get_bank_retry:
					_cs_ngui_gamble.setButtonState (true);
					_cs_ngui_gamble.state = cs_ngui_gamble.animation_intro;
					break;
				case cs_ngui_gamble.animation_get_bank_end:
					_cs_ngui_gamble.setButtonState (true);
					_cs_ngui_gamble.setSelectButton (false);
					_cs_ngui_gamble.state = cs_ngui_gamble.animation_intro;
					break;
				case cs_ngui_gamble.animation_success_end:
				case cs_ngui_gamble.animation_double_bankrupt_endgame1:
					if (GameConfig.DEBUG)
						Debug.Log ("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor ());
					// At a tween factor of exactly 0, the panel is reset and hidden, background
					// music resumes, and the menu shows the gamble bank as the win. At exactly 1,
					// the Out transition starts. Any value in between waits for a later frame.
					if (_cs_ngui_gamble.GetTweenFactor () == 0f)
					{
						_cs_ngui_gamble.Reset ();
						_cs_ngui_gamble.state = cs_ngui_gamble.animation_intro;
						_cs_ngui_gamble.visible = false;
						cs_main.getInstance.getCsAudioM.playBGMusic (3);
						cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
						_cs_ngui_nineSquare_menu.setWinNum (_cs_ngui_gamble.Bank);
						// Tells GameStateSubject listeners that loading is complete once the
						// gamble panel is closed.
						GameStateSubject.Instance.SubjectNotify(MotionItem.GAME_LOAD_COMPLETE,null);
					}
					else if (_cs_ngui_gamble.GetTweenFactor () == 1.0)
					{
						_cs_ngui_gamble.Transitions ("Out");
						if (GameConfig.DEBUG)
							Debug.Log ("過場動畫離開 : 啟動");
					}
					
					break;
			}
		}
		else if (_gambleType == 1)
		{
			// The five-poker panel replays its gamble animation for each end state and returns to
			// animation_intro; only get_bank_end also turns off the select button.
			switch (_cs_ngui_vpkGamble.state)
			{
				case cs_ngui_5Poker_gamble.animation_intro:
					break;
				case cs_ngui_5Poker_gamble.animation_get_bank_retry:
				case cs_ngui_5Poker_gamble.animation_double_retry:
					_cs_ngui_vpkGamble.playGambleAnim();
					_cs_ngui_vpkGamble.state = cs_ngui_5Poker_gamble.animation_intro;
					break;
				case cs_ngui_5Poker_gamble.animation_get_bank_end:
					_cs_ngui_vpkGamble.setSelectButton (false);
					_cs_ngui_vpkGamble.playGambleAnim();
					_cs_ngui_vpkGamble.state = cs_ngui_5Poker_gamble.animation_intro;
					break;
				case cs_ngui_5Poker_gamble.animation_has_win_end:
				case cs_ngui_5Poker_gamble.animation_double_bankrupt_endgame1:
					_cs_ngui_vpkGamble.playGambleAnim();
					_cs_ngui_vpkGamble.state = cs_ngui_5Poker_gamble.animation_intro;
					break;
			}
		}

		// Matches the condition under which Awake built the tournament panel.
		if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
		_cs_ngui_tournament_inGame.timeUpdate ();
		
		// Club and boss panels are ticked only when they were built.
		if(_cs_ngui_club != null)
		{
			_cs_ngui_club.Update ();
		}
		if (_cs_ngui_bossFight_inGame != null)
		{
			_cs_ngui_bossFight_inGame.Update ();
		}
	}

	protected virtual void FixedUpdate ()
	{
		if (!_ifConnect) return;
		cs_nineSquare_control main_inst = cs_main.getInstance.getCsNSc;
		cs_main.getInstance.getActivityMng.FixedUpdate();

		// Autospin counts fixed steps. AutoSpinTimer rises once per FixedUpdate, and when it
		// reaches AutoSpinDelayFrame, isAutoSpin is cleared before onSpin(true), so each arming
		// yields exactly one spin. The timer is not reset here.
		if(main_inst.isAutoSpin)
		{
			main_inst.AutoSpinTimer++;
			if(main_inst.AutoSpinTimer >= main_inst.AutoSpinDelayFrame)
			{
				main_inst.isAutoSpin = false;
				onSpin(true);
			}
			
		}

		// Each gamble animation state counts frames up to its own limit (frame_show_false,
		// frame_show_retry or frame_show_retry_skip), calls its action once and resets frame to 0.
		// For example, if frame_show_false were 30, the 30th step in animation_state_success would
		// call actionProcessTwo.
		if (_gambleType == 0)
		{
			switch (_cs_ngui_gamble.anim_state)
			{
				case cs_ngui_gamble.animation_state_success:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_false)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_false)
						{
							_cs_ngui_gamble.actionProcessTwo ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				case cs_ngui_gamble.animation_state_failure:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_false)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_false)
						{
							_cs_ngui_gamble.actionProcessThree ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				case cs_ngui_gamble.animation_state_open_blue:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_retry)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_retry)
						{
							_cs_ngui_gamble.actionProcessFour ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				case cs_ngui_gamble.animation_state_open_red:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_retry)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_retry)
						{
							_cs_ngui_gamble.actionProcessFive();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				//double結束
				case cs_ngui_gamble.animation_state_finish_success:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_retry)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_retry)
						{
							_cs_ngui_gamble.actionProcessSuccess ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				case cs_ngui_gamble.animation_state_finish_failure:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_retry)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_retry)
						{
							_cs_ngui_gamble.actionProcessFailuer ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				// second_enter and intro both end in setState, but they wait for different limits.
				case cs_ngui_gamble.animation_state_second_enter:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_retry_skip)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_retry_skip)
						{
							_cs_ngui_gamble.setState ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
				case cs_ngui_gamble.animation_state_intro:
					if (_cs_ngui_gamble.frame < cs_ngui_gamble.frame_show_false)
					{
						_cs_ngui_gamble.frame ++;
						if (_cs_ngui_gamble.frame >= cs_ngui_gamble.frame_show_false)
						{
							_cs_ngui_gamble.setState ();
							_cs_ngui_gamble.frame = 0;
						}
					}
					break;
			}
		}
	}

	/*
	 * main method
	 */

	public virtual void onSpin (bool isAuto)
	{
		// Online, the spin is only requested from the server with the line count, the bet value
		// and the coin count; the reels move when setSpinInfo brings the result back. Offline,
		// manager 0 spins locally.
		if (_ifConnect)
		{
			cs_net_sender_slots.getInstance.sendSpin (_current_line_num, (int)_machineConfig.bet_buffer[_current_bet_index], _current_coin_num, isAuto);
		}
		else
		{
            _cs_nineSquare_manager[0].spin();
		}
	}

	/// <summary>
	/// The stop request goes out only when online and when the own seat's manager reports that it
	/// can stop.
	/// </summary>
	public void sendAction_stopSpin ()
	{
		bool ifCanStop = _cs_nineSquare_manager[_playerSelfData.SeatID].checkCanStop();

        if (_ifConnect && ifCanStop)
            cs_net_sender_slots.getInstance.sendAction(11, 0, 0);
	}

    /// <summary>
    /// Out-of-range seat ids are ignored.
    /// </summary>
    public void stopSpin(int seatID)
    {
        if (seatID < 0 || seatID >= (int)(GameStatusBase.GAME_SEAT_COUNT))
            return;

        _cs_nineSquare_manager[seatID].stopSpinAll();
    }

	public void changeFastSpinEnable(bool enable)
	{
		_cs_nineSquare_manager [ _playerSelfData.SeatID].setFastSpinState(enable);
	}

	/// <summary>
	/// The request goes out only when online and when checkCanStop allows it; the column value is
	/// passed through unchanged.
	/// </summary>
	public void setdAction_stopColumn (int column)
	{
		bool ifCanStop = _cs_nineSquare_manager[_playerSelfData.SeatID].checkCanStop();

		if (_ifConnect && ifCanStop)
		cs_net_sender_slots.getInstance.sendStopColumn (column);
	}

	/// <summary>
	/// Each column stops a triple of cell indexes: first 0, 1, 2; second 3, 4, 5; third 6, 7, 8.
	/// Any other value, or a seat outside 0 to GAME_SEAT_COUNT-1, does nothing.
	/// </summary>
	public void StopColumn (int seatID, int column )
	{
		if (seatID < 0 || seatID >= (int)(GameStatusBase.GAME_SEAT_COUNT))
			return;

		switch (column)
		{
		case (int)SlotStopID.COLUMN_FIRST:
			_cs_nineSquare_manager [seatID].stopSpinRow (0, 1, 2);
			break;
		case (int)SlotStopID.COLUMN_SECOND:
			_cs_nineSquare_manager [seatID].stopSpinRow (3, 4, 5);
			break;
		case (int)SlotStopID.COLUMN_THIRD:
			_cs_nineSquare_manager [seatID].stopSpinRow (6, 7, 8);
			break;
		}
	}

    /// <summary>
    /// Steps up one bet and wraps to index 0 when it passes the end or the next bet fails
    /// isBetUsable, which may show a message. Example: with buffer [10, 20, 50], index 1 and 50
    /// locked, the index returns to 0 and shows 10. Index 0 itself is not checked.
    /// </summary>
    public void upBetNumber()
    {
        int seat_id = _playerSelfData.SeatID;
        if (seat_id < 0 || seat_id >= (int)(GameStatusBase.GAME_SEAT_COUNT))
            return;
        ++_current_bet_index;
        if (GameConfig.DEBUG)
            Debug.Log(_current_bet_index);
        if (_current_bet_index >= _machineConfig.bet_buffer.Length
            || !isBetUsable(_machineConfig.bet_buffer[_current_bet_index]
                , (int)(_playerSelfData.full_show_info.main_level), _playerSelfData.vip_level, true))
        {
            _current_bet_index = 0;
        }
        _cs_ngui_nineSquare_menu.setBetNum((int)(_machineConfig.bet_buffer[_current_bet_index]));
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);
    }
    /// <summary>
    /// Steps down one bet. Below 0 it jumps to the top entry and walks down past unusable bets
    /// without messages, stopping at 0. Example: with [10, 20, 50] at index 0 and 50 locked, the
    /// result is index 1 (20). A normal step down is not checked.
    /// </summary>
    public void downBetNumber()
    {
        int seat_id = _playerSelfData.SeatID;
        if (seat_id < 0 || seat_id >= (int)(GameStatusBase.GAME_SEAT_COUNT))
            return;
        --_current_bet_index;
        if (GameConfig.DEBUG)
            Debug.Log(_current_bet_index);
        if (_current_bet_index < 0)
        {
            _current_bet_index = _machineConfig.bet_buffer.Length - 1;
            while (!isBetUsable(_machineConfig.bet_buffer[_current_bet_index]
                , (int)(_playerSelfData.full_show_info.main_level), _playerSelfData.vip_level, false))
            {
                --_current_bet_index;
                if (_current_bet_index < 0)
                {
                    _current_bet_index = 0;
                    break;
                }
            }
        }
        _cs_ngui_nineSquare_menu.setBetNum((int)(_machineConfig.bet_buffer[_current_bet_index]));
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);
    }
    /// <summary>
    /// Resets the own slot first. A lower target is taken directly and unchecked. For a higher
    /// target, the index steps up one at a time, clamps at the last entry, and steps back past
    /// unusable bets, stopping at the first limit hit. Example: with [10, 20, 50, 100], from 0
    /// toward 3 with 50 locked, index 1 passes, index 2 fails and falls back to 1, and the loop
    /// ends at 1.
    /// </summary>
    public void goBetNumber(int targetBet)
    {
        int seat_id = _playerSelfData.SeatID;
        if (seat_id < 0 || seat_id >= (int)(GameStatusBase.GAME_SEAT_COUNT))
            return;
        _cs_nineSquare_manager[seat_id].initSlotState();
        if (targetBet < _current_bet_index)
        {
            _current_bet_index = targetBet;
        }
        else
        {
            bool arrive_end = false;
            while (_current_bet_index < targetBet)
            {
                ++_current_bet_index;
                if (_current_bet_index >= _machineConfig.bet_buffer.Length)
                {
                    _current_bet_index = _machineConfig.bet_buffer.Length - 1;
                    arrive_end = true;
                }
                while (!isBetUsable(_machineConfig.bet_buffer[_current_bet_index]
                    , (int)(_playerSelfData.full_show_info.main_level), _playerSelfData.vip_level, true))
                {
                    --_current_bet_index;
                    arrive_end = true;
                }
                if (arrive_end)
                {
                    break;
                }
            }
        }
        _cs_ngui_nineSquare_menu.setBetNum((int)(_machineConfig.bet_buffer[_current_bet_index]));
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);
    }

    /// <summary>
    /// A bet missing from the settings fails, and a bet at or below getBuyPlayBet passes outright.
    /// Otherwise the condition picks OR or AND of level and VIP; for example, needing level 10 or
    /// VIP 2, a level-12 VIP-0 player passes OR and fails AND. Passing bets at or above
    /// MIN_rechargeBet also need checkSafeBettingStandard unless isSafeBettingCheck is false. An
    /// unknown condition logs and fails.
    /// </summary>
    private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isShowMsg, bool isSafeBettingCheck = true)
    {
        cs_bet_setting_data_xml betData = getBetsData(bet_value);
        if (betData == null)
            return false;
        if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
            return true;
        switch (betData.condition)
        {
            case (int)OpenCondition.OR_BY_LEVEL_OR_VIP:
                if (main_level >= betData.lv || vip_lv >= betData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= (int)tournamentNumber.MIN_rechargeBet)
                    {
                        return checkSafeBettingStandard(bet_value, isShowMsg);
                    }
                    return true;
                }
                break;
            case (int)OpenCondition.AND_BY_LEVEL_AND_VIP:
                if (main_level >= betData.lv && vip_lv >= betData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= (int)tournamentNumber.MIN_rechargeBet)
                    {
                        return checkSafeBettingStandard(bet_value, isShowMsg);
                    }
                    return true;
                }
                break;
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return false;
        }
        return false;
    }
    /// <summary>
    /// A missing bet logs an error and returns null, which isBetUsable treats as unusable.
    /// </summary>
    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        else
        {
            Debug.LogError("_betSettingDatas do not have this bet");
            return null;
        }
    }

    /// <summary>
    /// The multiplier counts how many full max-line spins the money covers at this bet, truncated
    /// to an integer. Example: money 9000, 9 lines and bet 50 give targetValue 450 and multiplier
    /// 20. A result below MIN_moneyMultiplier fails and, if isShowMsg is set, queues a message
    /// carrying that minimum and the bet.
    /// </summary>
    private bool checkSafeBettingStandard(uint bet_value, bool isShowMsg)
    {
        int targetValue = _machineConfig.max_bet_line * (int)bet_value;
        int multiplier = (int)(_playerSelfData.full_show_info.money / targetValue);

        if (multiplier < (int)tournamentNumber.MIN_moneyMultiplier)
        {
            //訊息說明重新充值多少才能玩...
            if (isShowMsg)
            {
                ArrayList tmp = new ArrayList();
                tmp.Add(0);
                tmp.Add((int)MsgUniqueID.MSG_BETTING_IS_NOT_SAFE);
                tmp.Add(true);

                object[] mulValue = new object[2];
                mulValue[0] = (int)tournamentNumber.MIN_moneyMultiplier;
                mulValue[1] = bet_value;

                tmp.Add(mulValue);
                cs_main.getInstance.getCsMM.addMessage(1, tmp, MsgUniqueType.TOURNAMENT, null);
            }
            return false;
        }
        return true;
    }

	/*
	 * test
	 */

	private IEnumerator testOther ()
	{
		testOtherFlag = false;
		yield return new WaitForSeconds (1.0f);
		testOtherRun (_cs_nineSquare_manager [1]);
		yield return new WaitForSeconds (0.8f);
		testOtherRun (_cs_nineSquare_manager [2]);
		yield return new WaitForSeconds (1.0f);
		testOtherRun (_cs_nineSquare_manager [3]);
		yield return new WaitForSeconds (1.2f);
		testOtherRun (_cs_nineSquare_manager [4]);
		yield return new WaitForSeconds (6.0f);
		testOtherFlag = true;
	}

	private void testOtherRun (cs_nineSquare_manager script)
	{
		// Integer Random.Range excludes its upper bound, so this picks case 0, 1 or 2 with equal
		// odds.
		switch (UnityEngine.Random.Range (0, 3))
		{
			case 0:
				script.runSlot (new int[] { 9, 1, 2, 3, 10, 5, 6, 7, 11 },
								new int[] { 5 }, new int[] { 0, 1, 2});
				break;
			case 1:
				script.runSlot(new int[] { 1, 2, 11, 3, 11, 4, 11, 0, 5 }
							, new int[] { 4 }, new int[] { 2, 4, 6 });
				break;
			case 2:
				script.runSlot (new int[] { 1, 11, 2, 11, 11, 11, 11, 11, 11 },
								new int[] { 0, 6, 7 }, new int[] { 1, 3, 4, 5, 6, 7, 8});
				break;
		}
	}

	/*
	 * create object
	 */

	private void loadPrefabData ()
	{
        // Offline art from resources: a background under main_object, a plate on manager 0 with
        // all nine start values 1, and a prize object placed at y -1000.
        GameObject main_object = _main.transform.Find("main_object").gameObject;
		//背景
		string backGroundPath = "_source/_canDelPrefab/_plate33/background";
		GameObject background = (GameObject)ResourcesBundleLoader.Load (backGroundPath);
		GameObject background2 = Instantiate (background) as GameObject;
		background2.transform.parent = main_object.transform;
        background2.transform.localScale = new Vector3(521, 285, 1);
		background2.transform.localPosition = new Vector3 (0, 0, 0);
		background2.transform.name = "slot_background";
		//slot--------------------------------------------------
		string platePath = "_source/_canDelPrefab/_plate33/plate";
		GameObject plate = (GameObject)ResourcesBundleLoader.Load (platePath);
		int[] start_plate = new int[] { 1 , 1, 1 , 1 , 1 , 1 , 1, 1 , 1 };
        _cs_nineSquare_manager[0].initPlate(plate, start_plate);
		//---------------------------------------------------------
		//prize 中獎
		string private_prizePath = "_source/_canDelPrefab/_plate33/prize";
		GameObject private_prize = (GameObject)ResourcesBundleLoader.Load (private_prizePath);
		GameObject private_prize2 = Instantiate (private_prize) as GameObject;
		private_prize2.transform.localScale = new Vector3 (1f, 1f, 1f);
		private_prize2.transform.localPosition = new Vector3 (0f, -1000f, 0f);
		private_prize2.transform.name = "prize_object";
	}

	/// <summary>
	/// Online art, all taken from the game asset bundle and skipped when there is no bundle
	/// manager. Plates go to every manager before the four _plat_for_prize copies are made, the
	/// paytable content reuses the prize and plate fetched earlier, and clearBuffer runs only after
	/// every bundle read.
	/// </summary>
	protected virtual void loadPatchData ()
	{
		cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;

		if (csAM != null)
		{
			GameObject main_object = _main.transform.Find ("main_object").gameObject;

			_backGround = main_object.ExAddChild(csAM.GameBundle.GetGameObject( SlotRequest.Key.background.ToString() ), true);
			// Only Kylin also gives each other-player container its own scaled and offset
			// background.
			if(cs_main.getInstance.getCsNSc.MachineID == (int)MachineTypeID.NINESQUARE_KYLIN)
			{
				for (int i = 1; i < _nineSquare_game.Length; ++i)
				{
					var backGround = _nineSquare_game[i].ExAddChild(csAM.GameBundle.GetGameObject( SlotRequest.Key.background.ToString() ), true);
					backGround.transform.localScale = new Vector3(1.12f, 1.12f, 1f);
					backGround.transform.localPosition = new Vector3(-285, 0, -165);
				}
			}

			// The prize clone is placed at y -1000 under the scene root.
			GameObject prize = Instantiate (csAM.GameBundle.GetGameObject( SlotRequest.Key.prize.ToString() ) ) as GameObject;
			if (prize != null)
			{
				prize.transform.localScale = new Vector3 (1f, 1f, 1f);
				prize.transform.localPosition = new Vector3 (0f, -1000f, 0f);
				prize.transform.name = "prize_object";
			}

			//bigGame 初始化
			if ( _gameSlotsID == (int)MachineTypeID.MOONRABBIT
				||_gameSlotsID == (int)MachineTypeID.NINESQUARE_GOLDENRABBIT
				||_gameSlotsID == (int)MachineTypeID.NINESQUARE_LINDWURM)
			{
				// Only these three ids get a bonus game, and it starts inactive; setBonusGameInfo
				// and ShowMainGame toggle it later.
				GameObject bonusGame = csAM.GameBundle.GetGameObject( SlotRequest.Key.bonusGame.ToString() );
				if ( bonusGame != null)
				{
					_bonusGame = Instantiate(bonusGame) as GameObject;
					_bonusGame.transform.parent = _main.transform.parent.transform;
					_bonusGame.transform.localPosition = bonusGame.transform.localPosition;
					_bonusGame.transform.localScale = bonusGame.transform.localScale;

					_bonusGame.SetActive(false);
				}
			}

			//freeSpinGame 初始化
			GameObject freeSpinGame = csAM.GameBundle.GetGameObject( SlotRequest.Key.freeSpinGame.ToString() );
			// The free-spin object sits beside the menu panel and starts inactive. Its multiplier
			// display is handed to the menu, and its text, sprites and label are enabled.
			if(freeSpinGame != null)
			{
				GameObject _FreeSpinGame = Instantiate(freeSpinGame) as GameObject;
				_FreeSpinGame.transform.parent = _cs_ngui_nineSquare_menu.panelGameObj.transform.parent.transform;
				_FreeSpinGame.SetActive(false);
				
				Transform winScoreMultiplier = _FreeSpinGame.transform.Find("winScoreMultiplier");
				if(winScoreMultiplier != null)
				{
					_cs_ngui_nineSquare_menu.addTotalScoreMulti(winScoreMultiplier.gameObject);
					GameObject textObj = winScoreMultiplier.Find("text").gameObject;
					textObj.SetActive(true);
					winScoreMultiplier.Find("win_score").GetComponent<UISprite>().enabled = true;
					winScoreMultiplier.Find("score").GetComponent<UILabel>().enabled = true;

					Transform win_score_bg = winScoreMultiplier.Find("win_score_bg");
					if(win_score_bg != null)
					{
						win_score_bg.GetComponent<UISprite>().enabled = true;
					}
				}
			}

			GameObject plate = csAM.GameBundle.GetGameObject( SlotRequest.Key.plate.ToString() );
			cs_nineSquare_control control = cs_main.getInstance.getCsNSc;
			NineSquareLayout[] startLayout = control.getStartLayout;
			// Start layouts are indexed by seat, like the managers. The own seat's plate feeds the
			// menu's fever icon. Other seats feed the other-player menu when it is shown and the
			// id is not MOONRABBIT.
			for (int i = 0; i < _nineSquare_game.Length; ++i)
			{
				_cs_nineSquare_manager[i].initPlate(plate, startLayout[i].start_frame);
				if (i == _playerSelfData.SeatID)
				{
					_cs_ngui_nineSquare_menu.setFeverIcon(plate);
				}
				else
				{
					if(_isShowOtherPlayer && _gameSlotsID != (int)MachineTypeID.MOONRABBIT)
					_cs_ngui_nineSquare_other_menu.setFeverIconObj(i, plate, startLayout[i].bellCount, startLayout[i].starCount);
				}
			}

			for (int i = 0; i < _plat_for_prize.Length; ++i)
			{
				_plat_for_prize [i] = Instantiate (plate) as GameObject;
			}

			GameObject patchMusic = csAM.GameBundle.GetGameObject( SlotRequest.Key.patch_music.ToString() );
			// Four ids load music through the golden-pig variant, and all others use the default
			// loader.
			switch( _gameSlotsID )
			{
				case (int)MachineTypeID.NINESQUARE_LINDWURM:
				case (int)MachineTypeID.NINESQUARE_CASINOTYPCOON:
				case (int)MachineTypeID.MOONRABBIT:
				case (int)MachineTypeID.NINESQUARE_GOLDENRABBIT:
					cs_main.getInstance.getCsAudioM.loadPatchDataNineSquareGoldenPig (patchMusic);
					break;
				default:
					cs_main.getInstance.getCsAudioM.loadPatchDataNineSquare (patchMusic);
					break;
			}

			// Simple-paytable machines keep only the bundle prefab here, and showPaytable builds
			// the panel on first use. The listed ids build their named paytable now and fill it
			// with the prize and plate.
			if(GMethod.IsSimplePaytable(_gameSlotsID))
			{
				_sourcePaytable = csAM.GameBundle.GetGameObject (SlotRequest.Key.panel_paytable.ToString());
			}
			else 
			{
				if (_gameSlotsID == (int)MachineTypeID.SLOT_FREESPIN_NORMAL)		//複寫 paytable
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_nineSquare", true);
				}
				else if(_gameSlotsID == (int)MachineTypeID.SLOT_FREESPIN_MAHJONG)
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_mahjong", true);
				}
				else if (_gameSlotsID == (int)MachineTypeID.HAPPY_MAHJONG)
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_siyouji", true);
				}
				else if (_gameSlotsID == (int)MachineTypeID.SUPER_MAHJOGN)
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_pili", true);
				}
				else if (_gameSlotsID == (int)MachineTypeID.NINESQUARE_LUCKYLOVE)
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_luckydiner", true);
				}
				else if (_gameSlotsID == (int)MachineTypeID.NINESQUARE_KYLIN)
				{
					_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_sherlock", true);
				}
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);

				_cs_ngui_paytable.createNineSquareContent (_gameSlotsID, prize, plate);
			}

			// Only stored here; feverObject exposes it to other code.
			_feverObject = csAM.GameBundle.GetGameObject (SlotRequest.Key.fever.ToString());

			// Bundle skins are registered with the message manager before the bundle buffer is
			// cleared.
			cs_g_message_manager.AddSkin (csAM.GameBundle);
			csAM.clearBuffer ();
		}
	}

	protected virtual void setFeverIconObj(int seat_id, GameObject obj, int bellCount, int starCount)
	{
		_cs_ngui_nineSquare_other_menu.setFeverIconObj(seat_id, obj, bellCount, starCount);
	}

	/// <summary>
	/// Recomputes the slot id from the table's bet id. Simple paytables build the panel once
	/// (MOONDINER from the bundle prefab saved in loadPatchData, others by name) and then notify
	/// PaytableCreateSubject. Other ids show the panel built in loadPatchData.
	/// </summary>
	public void showPaytable()
	{
		int betID = (int)(_playerSelfData.table_Info.getBetID());
		int slotID = cs_xml_data.getInstance.getSlotID(betID);

		if(GMethod.IsSimplePaytable(slotID))
		{
			if (_cs_ngui_paytable == null)
			{
				if( _gameSlotsID == (int)MachineTypeID.NINESQUARE_MOONDINER ) _cs_ngui_paytable = new cs_ngui_paytable(_sourcePaytable);
				else _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);	
				_cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
			}
			ArrayList data = new ArrayList();
			data.Add(slotID);
			data.Add(EnumDef.ShowPaytableID.NineSqure);
			PaytableCreateSubject.Instance.SubjectNotify(1002, data);
		}
		else 
		{
			_cs_ngui_paytable.visible = true;
			_cs_ngui_paytable.showSlotDownloadInfoImage(slotID);
		}
	}

	/// <summary>
	/// require_play_time is money divided by max lines, divided by 300, with a floor of 1. The last
	/// index whose bet is no higher and passes isBetUsable (with messages on) wins. Example: money
	/// 90000 and 10 lines give 30, and buffer [10, 20, 50] gives index 1. With no player info, the
	/// result is index 0.
	/// </summary>
	private int getSuggestBet()
	{
        double require_play_time = 1.0;
        int suggest_bet_index = 0;
        cs_player_full_show_info info = _playerSelfData.full_show_info;
        if (info != null)
        {
            //至少可以讓玩家玩N秒
            require_play_time = (info.money / _machineConfig.max_bet_line) / 300;
            if (require_play_time <= 1)
            {
                require_play_time = 1;
            }
            for (int i = 0; i < _machineConfig.bet_buffer.Length; ++i)
            {
                if (_machineConfig.bet_buffer[i] <= require_play_time
                    && isBetUsable(_machineConfig.bet_buffer[i]
                    , (int)(info.main_level), _playerSelfData.vip_level, true))
                {
                    suggest_bet_index = i;
                }
            }
        }
		if (GameConfig.DEBUG)
            Debug.Log("至少可以讓玩家玩: " + require_play_time + " / " + suggest_bet_index);

        return suggest_bet_index;
	}

	void OnApplicationQuit ()
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning ("ingame byebye");
	}

	/// <summary>
	/// After a server switch, login is sent first, and the load scene runs only when the pending
	/// scene is the lobby.
	/// </summary>
	public override void onSvrConnectSuccess ()
	{
		if (GameConfig.DEBUG)
			Debug.Log ("從遊戲聽切換server : LOGIN OK");
		cs_net_sender.getInstance.sendLogin ();
		if (cs_main.getInstance.getPM.next_scene.Equals ("_Lobby"))
		{
			cs_main.getInstance.getPM.runScene ("loadScene");
		}
	}

	/// <summary>
	/// Saves the machine family (NINESQUARE, or NINESQUARE_KYLIN for Kylin), the bet id and the
	/// seat when reconnect is enabled. It also stores the autospin state, bet index and fast-spin
	/// flag that tryBackToReConnectData reads back.
	/// </summary>
	public override void onSvrConnectClose (bool is_client_drive)
	{
		int machineID = (int)(GameType.MachineID.NINESQUARE);
		
		if(cs_main.getInstance.getCsNSc.MachineID == (int)MachineTypeID.NINESQUARE_KYLIN)
		{
			machineID = (int)(GameType.MachineID.NINESQUARE_KYLIN);
		}

		cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;

		if (reconnect_data != null)
		{
			if (reconnect_data.isEnableReConnect)
			{
				reconnect_data.EnableReConnect(machineID, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
			}
		}
		reconnect_data.saveReConnectAutoSpin(cs_main.getInstance.getCsNSc.AutoSpinSwitch,cs_main.getInstance.getCsNSc.autoSpinCount);
		reconnect_data.saveNineSquareData(_current_bet_index, _cs_nineSquare_manager[_playerSelfData.SeatID].isFastSpin);
	}

	/// <summary>
	/// When other players are shown, only the own seat is reset here. In tournaments any seat id is
	/// handled. The manager's seatID becomes -1, and setSpinInfo assigns it again for shown seats.
	/// </summary>
	public override void initDisplayInfo (int seat_id)
	{
		if(_isShowOtherPlayer && seat_id != _playerSelfData.SeatID) return;

		_cs_nineSquare_manager [seat_id].leaveAndStopSpin ();
		_cs_nineSquare_manager [seat_id].initSlotState ();
		_cs_nineSquare_manager [seat_id].seatID = -1;
	}

	/// <summary>
	/// Other seats run only when shown, and the own seat always runs. For the own seat, the index
	/// follows the last bet_buffer entry equal to play_bet. The total is bet times line times
	/// multiplier, so 50 × 9 × 2 shows 900, and the shown win is cleared.
	/// </summary>
	public override void setSpinInfo (int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
	{
        if (_isShowOtherPlayer)
        {
            _cs_nineSquare_manager[seat_id].seatID = seat_id;
            _cs_nineSquare_manager[seat_id].runSlot(slots_result_data, free_spin, bonus_spin);
        }
        else if (seat_id == _playerSelfData.SeatID)
        {
            _cs_nineSquare_manager[seat_id].runSlot(slots_result_data, free_spin, bonus_spin);
        }

        if (seat_id == _playerSelfData.SeatID)
        {
            for (int i = 0; i < _machineConfig.bet_buffer.Length; ++i)
            {
                if (_machineConfig.bet_buffer[i] == slots_result_data.play_bet)
                { _current_bet_index = i; }
            }

            //更新按鈕
            _cs_ngui_nineSquare_menu.setBetNum((int)slots_result_data.play_bet);
            _current_line_num = (int)slots_result_data.play_line;
            _cs_ngui_nineSquare_menu.setTotalNum((int)(slots_result_data.play_bet * slots_result_data.play_line * slots_result_data.play_mul));
            _cs_ngui_nineSquare_menu.setWinNum(0);
        }
		
	}

    public override void isGoOutsideScene(bool display)
    {

    }

    /// <summary>
    /// Relies on _bonusGame, which loadPatchData creates only for MOONRABBIT, GOLDENRABBIT and
    /// LINDWURM. The game is activated, initialised with the result, and its start is skipped.
    /// </summary>
    public override void setBonusGameInfo(int result, int play_bet, double prize, int[] rewardParams)
    {
        _bonusGame.gameObject.SetActive(true);
        _bonusGame.GetComponent<cs_BonusGameBase>().Init(result, play_bet, prize, rewardParams);
		_bonusGame.GetComponent<cs_BonusGameBase>().skipBonusStart();
    }

    /// <summary>
    /// Deactivates the bonus game and restores the menu's machine jackpot display.
    /// </summary>
    public void ShowMainGame()
    {
        _bonusGame.gameObject.SetActive(false);
        _cs_ngui_nineSquare_menu.showMachineJpUi();
    }

    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        // Waits one frame so V_Start has finished setting the default bet before the saved one is
        // applied.
        yield return 1;
        if (reconnect_data != null)
        {
            if (reconnect_data.isEnableReConnect)
            {
                goBetNumber(reconnect_data.current_bet_index);
                if (reconnect_data.isFastSpin)
                {
                    _cs_ngui_nineSquare_menu.SetFastSpin(true);
                }
                
                // isAutoSpin is armed only when no spin is running, so FixedUpdate fires the first
                // auto spin once AutoSpinDelayFrame steps have passed from the reset timer.
                if (reconnect_data.autospin_switch)
                {
                    cs_nineSquare_control main_inst = cs_main.getInstance.getCsNSc;
                    if (main_inst != null)
                    {
                        main_inst.autoSpinCount = reconnect_data.auto_spin_count;
                        _cs_ngui_nineSquare_menu.setAutoSpinCount(true, main_inst.autoSpinCount);
                        main_inst.AutoSpinSwitch = true;
                        main_inst.AutoSpinTimer = 0;
                        if (!main_inst.isSpin)
                        {
                            main_inst.isAutoSpin = true;
                        }
                    }
                }

                // Disabled after one use so a later entry does not restore the same data again.
                reconnect_data.DisableReConnect();
            }
        }
    }

	/// <summary>
	/// Only one skip timer runs at a time, keyed by _autoSpinSkipID. Disabling stops it only when
	/// the id matches. Enabling stops any running timer, then starts a new one when autospin is on,
	/// skip messages are on and autoSpinSkipTime is positive. StopCoroutine with a name only stops
	/// coroutines started by name, so both calls must keep using the string.
	/// </summary>
	public void checkAutoSpinSkipMsg(int _ID,bool enable)
	{
		if(!enable)//false關閉
		{
			if(_autoSpinSkipID == _ID)//如果當下計數中的ID是指定的ID，關閉,否則什麼也不做
			{
				StopCoroutine("callbackAutoSpinSkipMsg");
				_autoSpinSkipID = 0;
			}
		}
		else 
		{
			if(_autoSpinSkipID != 0)//如果已經有計數在跑，先停掉已經在跑的，在決定是否開啟新的
			{
				StopCoroutine("callbackAutoSpinSkipMsg");
			}
			
			//自動旋轉正式開啟且說明彈窗中的忽略開關正在開啟時，開啟計數器
			if(cs_main.getInstance.getCsNSc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
			{
				_autoSpinSkipID = _ID;
				StartCoroutine("callbackAutoSpinSkipMsg");
			}
		}
	}

	/// <summary>
	/// Presses the open dialog's confirm only when the id is still the running one, that skip
	/// type's toggle is on, and the shown message type matches. The message object must implement
	/// cs_ngui_message_autospinskip_interface, or nothing is pressed.
	/// </summary>
	private bool checkAutoSpinSkipMessage(int SkipType,int MsgTypeID)
	{
		if(_autoSpinSkipID == SkipType
		   && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType]
		   && cs_main.getInstance.getCsMM != null
		   && cs_main.getInstance.getCsMM.GetMsgType () == MsgTypeID
		   && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null
		   )
		{
			cs_ngui_message_autospinskip_interface message_script = null;
			message_script = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
			if(message_script != null)
			{
				message_script.checkAutoSpinSkip();//各個說明彈窗的確認按鈕，另外寫
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Waits autoSpinSkipTime seconds, then rechecks both switches, because either can be turned
	/// off during the wait. The id is mapped to its message type, and every exit path sets the id
	/// back to 0.
	/// </summary>
	private IEnumerator callbackAutoSpinSkipMsg()
	{
		if( cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
		{
			_autoSpinSkipID = 0;
			yield break;
		}
		
		yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
		
		//自動遊戲不為開啟或當下自動省略訊息不為開啟時不跑後面流程
		if(!cs_main.getInstance.getCsNSc.AutoSpinSwitch || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
		{
			_autoSpinSkipID = 0;
			yield break;
		}

		switch(_autoSpinSkipID)
		{
			case (int)AutoSpinSkipID.FREESPIN_START:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_FREESPIN);
				break;
			case (int)AutoSpinSkipID.FREESPINNING_REWARD:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_BONUS_WIN);
				break;
			case (int)AutoSpinSkipID.FREESPIN_END:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_FREESPIN_END);
				break;
			case (int)AutoSpinSkipID.BONUSGAME_START:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_ENTER_BONUSGAME);
				break;
			case (int)AutoSpinSkipID.BONUSGAME_END:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_BONUSGAME_SCORE);
				break;
			case (int)AutoSpinSkipID.POINTMAX:
				checkAutoSpinSkipMessage(_autoSpinSkipID, (int)MsgID.WND_TYPE_MSG_TOURNAMENTCONTROL3);
				break;
		}

		_autoSpinSkipID = 0;
		yield break;
	}

    /// <summary>
    /// Waiting to the end of the frame lets the menu finish its own setup before fast spin is
    /// turned on and the autospin count is reset.
    /// </summary>
    private IEnumerator FastSpinOn()
    {
        yield return new WaitForEndOfFrame();
        _cs_ngui_nineSquare_menu.SetFastSpin(true);
        _cs_ngui_nineSquare_menu.initAutoSpinCount(false);
    }
	
	public void showTotalScoreMulti(bool show, double fScore, double tScore, int mul)
	{
		_cs_ngui_nineSquare_menu.showTotalScoreMulti(show, fScore, tScore, mul);
	}
	/// <summary>
	/// Applies to the own seat's manager; setSpecailPsinState does the same for any seat.
	/// </summary>
	public void setFrameState (bool type)
	{
		_cs_nineSquare_manager [_playerSelfData.SeatID].setMainPlateType (type);
	}

	public void setSpecailPsinState(int seat_id, bool state)
	{
		_cs_nineSquare_manager [seat_id].setMainPlateType (state);
	}

	/// <summary>
	/// Needs a boss entry in the XML and the boss panel. It hides other players, shows the boss,
	/// and takes prize values from the XML unless the boss data holds a current entry for this
	/// session.
	/// </summary>
	private void SetBossState(int sessionId, int state)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("inGame SetBossState sessionID = " + sessionId + ",  state = " + state);
		cs_boss_setting_data_xml BossXmlData = cs_xml_data.getInstance.getBossSetting(sessionId);
		if (BossXmlData != null)
		{
			if (_cs_ngui_bossFight_inGame != null)
			{
				HideOtherGamePlayer();

				ShowBoss();
				double prize = BossXmlData.getPrize;
				int totalPrize = BossXmlData.getTotalPrize;
                BossSettingData bsd = _cs_bossfight_data.GetCurBossData(sessionId);
                if (bsd != null)
                {
                    prize = bsd.Prize;
                    totalPrize = bsd.TotalPrize;
                }
				_cs_ngui_bossFight_inGame.SetBoss(BossXmlData.getBossId, BossXmlData.getTotalHeart,
					prize, totalPrize, state);
			}else
			{
				Debug.LogError ("_cs_ngui_bossFight_inGame = null");
				return;
			}
		}else
		{
			Debug.LogError ("BOSS_FiGHT SetInGmaeBossData 找不到xml場次ID = " + sessionId);
		}
	}

	/// <summary>
	/// Undoes what SetBossState did: hides the boss and brings other players back.
	/// </summary>
	private void BossGateClosed()
	{//boss大門關閉動畫結束回調 要顯示其他玩家tween物件
		HideBoss();
		ShowOtherGamePlayer();
	}

	/// <summary>
	/// The boss UI is shown only while _main is active in the hierarchy; otherwise this call does
	/// nothing.
	/// </summary>
	protected virtual void ShowBoss()
	{
		if (_cs_ngui_bossFight_inGame != null)
		{
			if (_main.activeInHierarchy)
			{
				_cs_ngui_bossFight_inGame.ShowUI(_cs_bossfight_data.InGameBossData.State);
			}
		}else
		{
			Debug.LogError ("_cs_ngui_bossFight_inGame = null");
			return;
		}
	}

	protected void HideBoss()
	{
		if (_cs_ngui_bossFight_inGame != null)
		{
			_cs_ngui_bossFight_inGame.HideUI ();
		}else
		{
			Debug.LogError ("_cs_ngui_bossFight_inGame = null");
			return;
		}
	}

	/// <summary>
	/// Moves the menu panel and the other-game root back to the local origin, but only while _main
	/// is active.
	/// </summary>
	protected void ShowOtherGamePlayer()
	{
		if (_cs_ngui_nineSquare_other_menu != null)
		{
			if( _main.activeInHierarchy )
			{
				_cs_ngui_nineSquare_other_menu.panelGameObj.transform.localPosition = Vector3.zero;
				_other_game.transform.localPosition = Vector3.zero;
			}
		}else
		{
			Debug.LogError ("_cs_ngui_nineSquare_other_menu = null");
			return;
		}
	}
	
	/// <summary>
	/// Moves the menu panel and the other-game root to _hidePos without deactivating them.
	/// </summary>
	protected void HideOtherGamePlayer()
	{
		if (_cs_ngui_nineSquare_other_menu != null)
		{
			_cs_ngui_nineSquare_other_menu.panelGameObj.transform.localPosition = _hidePos;
			_other_game.transform.localPosition = _hidePos;
		}else
		{
			Debug.LogError ("_cs_ngui_nineSquare_other_menu = null");
			return;
		}
	}
}
