/*
 * Runs one five-card poker table scene. Awake builds the NGUI panels and five seat views, creates
 * a card manager per seat, and registers this object as the current process and the singleton.
 * V_Start then restores the bet level, the other players' seats and open cards, any saved
 * reconnect settings and a pending bonus game. Play follows m_GameState: callers set it and then
 * call onStateChange, or onOtherStateChange for other seats, while player taps reach
 * cmdPressGameState and cmdPressCardState, which send requests through cs_net_sender_5Poker. The
 * flags _IsPrecess, _IsProcessAni, isTouch and isCardLightAni block input while card animations
 * run, and coroutines with fixed delays set them back to true. _cardData holds the newest cards
 * and _cardSendData the cards shown or about to be sent, and setCardAni, setChangeCardAni and
 * changeCardAnimation compare the two to find which slot changed.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// 5Poker - 遊戲主程式
/// </summary>
public class cs_5Poker_main : cs_proc_base
{
	// static property
	private static cs_5Poker_main _instance = null;
	
	/// <returns>The instance.</returns>
	public static cs_5Poker_main getInstance
	{
		// Logs an error only in debug builds and still returns the field, so a call before Awake
		// or after V_Destroy yields null.
		get{
			if( _instance == null && GameConfig.DEBUG)
	        {
				Debug.LogError("5Poker main instance == null");
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Current phase of the local player's round. onStateChange, onOtherStateChange,
	/// cmdPressGameState and cmdPressCardState all switch on it, but no method in this class
	/// assigns it.
	/// </summary>
	public gameState m_GameState;

	/// <summary>
	/// Phases in the order one round passes through them in the switches below. CHANGEORDEAL has no
	/// action in cmdPressGameState or cmdPressCardState.
	/// </summary>
	public enum gameState
	{
		BETORSTART,
		PEEPORDEAL,
		CHANGEORDEAL,
		HOLDORDEAL,
		GAMBLEORWIN
	}

	/// <summary>
	/// Per slot of the local hand: set to 1 once that card is changed, so cmdPressCardState refuses
	/// a second change. BETORSTART clears it.
	/// </summary>
	private int[] isChange = new int[]{0,0,0,0,0}; //檢查卡片是否已經換過
	/// <summary>
	/// Set to false from sending a peek or change request until IEIsTouch restores it, so repeated
	/// taps on the same card are ignored.
	/// </summary>
	private bool[] isTouch = new bool[]{true, true, true, true, true};
	/// <summary>
	/// Set to false while a card's flip-and-light sequence runs. cmdPressGameState refuses to
	/// advance while any slot is false.
	/// </summary>
	private bool[] isCardLightAni = new bool[]{true, true, true, true, true};
	/// <summary>
	/// Card views indexed by seat or UI index. Index 0 is the local player, and all peek, change
	/// and hold logic reads only [0].
	/// </summary>
	private cs_5Poker_poker_manager[] fivePokerManager = new cs_5Poker_poker_manager[5];
	/// <summary>
	/// Parents for the instantiated seat panels. In Awake index i always gets panel i, so at least
	/// five entries are needed.
	/// </summary>
	public UnityEngine.GameObject[] _5Poker_game;
    /// <summary>
    /// One seat panel per index, used for big-win displays. OnGetMoney always uses [0], the local
    /// player.
    /// </summary>
    private cs_5Poker_manager[] _cs_5Poker_manager;
	private cs_player_self_data _playerSelfData;
	private cs_mario_bet_data config;
	/// <summary>
	/// Seconds left, lowered by 1 each second by timerCoolDown. Update acts only when it equals
	/// exactly 0 and then resets it to 30.
	/// </summary>
	private float coolDown = 30f;
	/// <summary>
	/// Chooses between the full layout and the split layout in ShowGame and isGoOutsideScene.
	/// </summary>
	private bool _full;
	private bool _isTournament;
	private cs_audio_manager _audio;
	private GameObject _musicGO;
	
	#region  getter
	/// <summary>
	/// Bet level read from the shared bet data. config is only set in V_Start, so reading this
	/// earlier fails.
	/// </summary>
	public int Current_bet_level { get { return config.BetLevel; } }
	public PanelNewsControl getNguiNews         { get { return _cs_ngui_news; } }
	public PanelTopBarControl getNguiTopBar         { get { return _cs_ngui_top_bar; } }
	public cs_ngui_InAppPurchase getNguiInAppPurchase   { get { return _cs_ngui_InAppPurchase; } }
	public cs_ngui_5Poker_gamble getNguiGambel          { get { return _cs_ngui_gamble; } }
	public cs_ngui_5Poker_description getNguiPayTable   { get { return _cs_ngui_paytable; } }
	public cs_ngui_5Poker_menu get5PokerMeau   { get { return _5PokerMeau; } }
	public cs_ngui_5Poker_other_menu get5PokerOtherMeau   { get { return _5PokerOtherMeau; } }
	public cs_ngui_club getNguiClub   { get { return _cs_ngui_club; } }
	#endregion
	
	//ngui activity ctrl
	private PanelNewsControl     _cs_ngui_news              = null;
	private PanelTopBarControl     _cs_ngui_top_bar              = null;
	private cs_ngui_side_bar     _cs_ngui_side_bar              = null;
	private cs_ngui_InAppPurchase	_cs_ngui_InAppPurchase		= null;
	private cs_ngui_5Poker_gamble 	_cs_ngui_gamble				= null;
	private cs_ngui_5Poker_description 	_cs_ngui_paytable		= null;
	private cs_ngui_5Poker_menu		_5PokerMeau					= null;
	private cs_ngui_5Poker_other_menu		_5PokerOtherMeau		= null;
	private cs_ngui_club			_cs_ngui_club				= null;
	private cs_ngui_login_type      _cs_ngui_login_type         = null;
	private cs_ngui_phone_login     _cs_ngui_phone_login        = null;
	
	//main group
	private GameObject 						  	_main;
	private GameObject 					_nguiBonusTarget;
	private GameObject					_other_game;
	
	//bonusGame script
	private GameObject						 	_bonusGame		= null;

	/// <summary>
	/// Newest five card values for the local hand. The low six bits identify the card (see
	/// getClearCard), and a value whose bits above six equal 1 is marked for hold.
	/// </summary>
	private int[] 						  	_cardData;
	public int[] cardData
	{
		get { return _cardData; }
		set { _cardData = value; }
	}
	/// <summary>
	/// Cards as shown or about to be sent. A 0 in a slot means not revealed. In HOLDORDEAL the
	/// unheld slots are zeroed before sendReqDeal.
	/// </summary>
	private int[] 							  	_cardSendData;
	public int[] cardSendData
	{
		get { return _cardSendData; }
		set { _cardSendData = value; }
	}

	//send card counter
	public int IsCanTurn;
	/// <summary>
	/// Peek allowance. When it is 0, peeks are refused and the PEEPORDEAL phase advances on its
	/// own.
	/// </summary>
	public int TotalTurn;

	//done sequence
	private bool 	_IsPrecess 		   = true;//目前處理事情的流程
	public bool IsPrecess
	{
		get {return _IsPrecess;}
		set {_IsPrecess = value;}
	}
	
	/// <summary>
	/// Second input gate. Update clears it when the timer expires in HOLDORDEAL, and
	/// delayProcessAni restores it 3 seconds later.
	/// </summary>
	private bool 	_IsProcessAni 		   = true;//目前處理事情的流程
	public bool IsProcessAni
	{
		get {return _IsProcessAni;}
		set {_IsProcessAni = value;}
	}
	
	/// <summary>
	/// Set back to true after hold animations and at BETORSTART; other code can read it through
	/// IsEffectAni.
	/// </summary>
	private bool 	_IsEffectAni		   = true;//目前處理事情的流程
	public bool IsEffectAni
	{
		get {return _IsEffectAni;}
		set {_IsEffectAni = value;}
	}
	
	/// <summary>
	/// Makes the automatic hold pass run only on the first HOLDORDEAL of a round.
	/// </summary>
	private bool _isHoldStep = true;
	/// <summary>
	/// Stays false until delayHoldCard has applied the suggested holds, so manual hold taps wait
	/// for that pass.
	/// </summary>
	private bool _isTouchHoldCard = false;
	/// <summary>
	/// Records a small reward that arrived while auto play was wanted. checkLittleRewardIsNeedStop
	/// sends it later.
	/// </summary>
	private bool _islittleRewardNeedStop = false;
	private int[] _cardTouchNum = new int[5];
	/// <summary>
	/// Sent with sendDisplayEnd when Start is pressed in GAMBLEORWIN.
	/// </summary>
	public int gameEndType = 0;
	/// <summary>
	/// Chooses the GAMBLEORWIN branch: when true, winning cards are lit and the gamble button is
	/// offered; when false, the round ends automatically.
	/// </summary>
	public bool isReward = false;
	/// <summary>
	/// Set by a HOTween callback once the hold-light sequence has had time to finish.
	/// </summary>
	private bool _isCanNextForReward = false;
	/// <summary>
	/// When true, Awake creates cs_main itself and V_Start loads fixed bet bases, so the scene can
	/// run on its own.
	/// </summary>
	private bool IsTest = false;

	public bool IsCanNextForReward
	{
		get {return _isCanNextForReward;}
		set {_isCanNextForReward = value;}
	}
	
	#region MonoBehaviour
	//Awake is called when the script instance is being loaded.
	private void Awake()
	{
		if( IsTest )
		{
			//創建cs_main
			cs_main.Create();//main 啟動
		}

		// HOTween must be set up before any Sequence is built, for example in
		// delayIsCanNextForReward.
		Holoville.HOTween.HOTween.Init(true, true, true);

		_playerSelfData = cs_player_self_data.getInstance;

		_main = GameObject.Find("slot_main_game");
		MainGameScaleForceToOldSetting(_main);
		_other_game = GameObject.Find("slot_other_game");

		//init ngui
		_cs_ngui_news = new PanelNewsControl(new Vector3(-159f, -214f, 0f), Vector3.one );
		_cs_ngui_news.Create();

		_cs_ngui_top_bar = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show();

		_cs_ngui_side_bar = new cs_ngui_side_bar( true );
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true );
		// The side bar is handed to cs_main's side bar manager, which ForcedShow in loadPatchData
		// and ShowGame relies on.
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

		_cs_ngui_login_type = new cs_ngui_login_type( true );
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true );
		
		_cs_ngui_phone_login = new cs_ngui_phone_login( true );
		_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true );
		// Phone login results are forwarded to cs_main.HandleBind.
		_cs_ngui_phone_login.LoginEvent += new cs_ngui_phone_login.LoginEventHandler( cs_main.getInstance.HandleBind );
		

		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create( DefNguiNameID.IN_APP_PURCHASE, true );

		_cs_ngui_gamble = new cs_ngui_5Poker_gamble();
		_cs_ngui_gamble.create( DefNguiNameID.FIVEPOKERGAMBLE, true );
		
		_5PokerMeau = new cs_ngui_5Poker_menu();
		_5PokerMeau.create( DefNguiNameID.FIVEPOKER_MENU, true );

		// Must be found before loadPatchData, which parents the bonus game under this anchor.
		_nguiBonusTarget = GameObject.Find("UILayer_Anchor");

		_5PokerOtherMeau = new cs_ngui_5Poker_other_menu();
		_5PokerOtherMeau.create( DefNguiNameID.FIVEPOKER_OTHER_MENU, true );
		_5PokerOtherMeau.setOrder(-2f);

		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create( DefNguiNameID.CLUB, true );

        _cs_5Poker_manager = new cs_5Poker_manager[5];
		
		// 把腳本契上去
		string s_path = "_prefab/sm2/inGame/panel_5Poker_kind" ;
		GameObject _pokerObj = (GameObject) ResourcesBundleLoader.Load(s_path);
		int total = 1;
		// total always equals i in the else branch: i=1 uses parent 1 and binds seat 1 to menu
		// slot 0, and i=4 uses parent 4 and binds to slot 3.
		for(int i = 0; i < 5; i++)
		{
			GameObject obj = (GameObject) GameObject.Instantiate(_pokerObj);
		
			if(i == 0)
			{
				obj.transform.parent = _5Poker_game[i].transform;
			}else{
				obj.transform.parent = _5Poker_game[total].transform;
				_5PokerOtherMeau.bindFromSeatID( i, total-1 );
				total++;
			}

			// Setting transform.parent keeps world placement, so the prefab's local scale and
			// position are copied back afterwards.
			obj.transform.localScale = _pokerObj.transform.localScale;
			obj.transform.localPosition = _pokerObj.transform.localPosition;
			
            _cs_5Poker_manager[i] = obj.GetComponent<cs_5Poker_manager>();
            _cs_5Poker_manager[i].bind5PokerPrizeManager();

            // Seat and UI index start out equal. OnOtherGetMoney later rewrites uiID.
            _cs_5Poker_manager[i].seatID = i;
            _cs_5Poker_manager[i].uiID = i;					// 紀錄自己的 position 看是要顯示在哪一個位置
		}
        
        // Runs after the panels exist because it creates the paytable and sets _audio, which
        // V_Start uses right away.
        loadPatchData();

		fivePokerManager[0] = new cs_5Poker_poker_manager( 0 );
		fivePokerManager[1] = new cs_5Poker_poker_manager( 1 );
		fivePokerManager[2] = new cs_5Poker_poker_manager( 2 );
		fivePokerManager[3] = new cs_5Poker_poker_manager( 3 );
		fivePokerManager[4] = new cs_5Poker_poker_manager( 4 );

		// Both hands are fixed at five slots. The index loops elsewhere rely on this length.
		_cardData = new int[5];
		_cardSendData = new int[5];
		
		//指定 目前的 main
		cs_main.getInstance.getPM.objProcNow = this;
		
		//set instance
		_instance = base.gameObject.GetComponent<cs_5Poker_main>();
		// Set last, once the singleton field is assigned, so the controller only sees a ready
		// scene.
		cs_main.getInstance.getCs5Poker.isPrepare = true;
	}
	
	//Start is called just before any of the Update methods is called the first time.
	protected override void V_Start()
	{
        // Daily reward claims are turned off while at this table.
        _playerSelfData.canGetDayReward = false;
		cs_main mainData = cs_main.getInstance;
        config = cs_main.getInstance.getCs5Poker.BetData;
		
		// Test bet bases and limit replace server values before ChangeBestBet reads them.
		if( IsTest )
		{
			uint[] iBetBase = new uint[]{5000,10000,15000,20000,25000};
			config.SetBetBase( iBetBase );
			config.SetBetLimit(100000);
		}

        // Runs before the null check below; ChangeBestBet logs and returns on its own when config
        // is null.
        ChangeBestBet();

        if (config != null)
        {
        }
        else
        {
            Debug.LogError("cs_mario_bet_data is null");
        }

        // Auto spin always starts off on entry. A reconnect may turn it back on in
        // tryBackToReConnectData.
        mainData.getCs5Poker.isAutoSpin = false;
        mainData.getCs5Poker.AutoSpinSwitch = false;
        _5PokerMeau.initAutoSpinCount(false);
		_audio.playBGMusic(3);

		// A net ID of 0 means an empty seat, and neither branch runs for it.
		for(int i = 0; i < 5; i++)
		{
			uint iPlayerNetId = mainData.getCs5Poker.getNetIdFromSeatId[i];
			
			//自己
			if( iPlayerNetId == _playerSelfData.net_id ) 
			{
				// The local player's avatar is always placed at UI position 0.
				PlayInfoSubject.Instance.SubjectNotify(PlayInfoEvent.IDAvatar, new ArrayList{ 
					_playerSelfData.net_id, 
					_playerSelfData.full_show_info.main_level, 
					0
				});									//0 號位置是self
				PlayInfoSubject.Instance.SubjectNotify(PlayInfoEvent.Coin, new ArrayList{_playerSelfData.net_id, _playerSelfData.full_show_info.money});
			}
			else if( iPlayerNetId != 0 ) 
			{
				//不是 0 號位置
				int iSeatID = mainData.getCs5Poker.getSeatIdFromNetId(iPlayerNetId);
				// A seat ID of -1 means the net ID has no seat, and no amount is published.
				if(iSeatID != -1)
					InGameTableSubject.Instance.SubjectNotify(InGameTableEvent.Amount, new ArrayList{ iPlayerNetId, iSeatID });
				
				//判斷是否為其他的大獎
				int iUiForSeat = mainData.getCs5Poker.getUIIdFromSeatID(iSeatID);
				if(iUiForSeat != -1)
				{
					//判斷是否為其他的大獎
					int iGetForRewardType = mainData.getCs5Poker.get5pokerRewardType[iUiForSeat];
					// Reward types for other players: 3 sends five_other_rep, 4 sends
					// five_other_rep2, and 5 or 6 send five_other_apn. Other values send nothing.
					if( iGetForRewardType == 3 )
					{
						GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep, new ArrayList{ iUiForSeat } );
					}
					else if( iGetForRewardType == 4 )
					{
						GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep2, new ArrayList{ iUiForSeat } );
					}
					else if( iGetForRewardType == 5 || iGetForRewardType == 6 )
					{
						GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_apn, new ArrayList{ iUiForSeat } );
					}

					//検查進來牌桌時是否列牌已經開了
					int iGetCardVisible = mainData.getCs5Poker.get5pokerCardVisibleType[iUiForSeat];
					// A visible type of 1 means that seat's cards were already open when this
					// player joined.
					if(iGetCardVisible == 1)
					{
						GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_apn_openCard, new ArrayList{ iUiForSeat } );
					}
				}
			}
		}
		
		updateAllUserCardData();
		// First tick after 1 second and then every second, driving coolDown.
		InvokeRepeating("timerCoolDown", 1f, 1f);
		
		cs_reconnect_data reconnect_data = mainData.getReConnectData;
		if (reconnect_data != null && reconnect_data.isEnableReConnect)
		{
			// Restores only if the saved session was game 9 at the same bet ID. Otherwise the
			// saved data is discarded so it is not applied later.
			if (reconnect_data.lastGameID == 9 && reconnect_data.lastBetID == _playerSelfData.table_Info.getBetID())
			{
				StartCoroutine(tryBackToReConnectData(reconnect_data));
			}
			else
			{
				reconnect_data.DisableReConnect();
			}
		}
		
		bool isBonus = mainData.getCs5Poker.isInBonus;
		if(isBonus)
		{
			if( GameConfig.DEBUG) Debug.Log("Bonusgame Res Open");

			// bonusData is read in the order freeTimes, level, rounds, extra, xWild,
			// fixedMultiply, and then repacked as rounds, freeTimes, xWild, fixedMultiply for
			// setBonusGameInfo.
			int freeTimes = mainData.getCs5Poker.bonusData[0];
			int level = mainData.getCs5Poker.bonusData[1];
			int rounds = mainData.getCs5Poker.bonusData[2];
			int extra = mainData.getCs5Poker.bonusData[3];
			int xWild = mainData.getCs5Poker.bonusData[4];
			int fixedMultiply = mainData.getCs5Poker.bonusData[5];

            mainData.getCsAudioM.closeBGMusicVol(false);

			int[] rewardParams = new int[]{rounds,freeTimes,xWild,fixedMultiply};

			mainData.getPM.setBonusGameInfo( level, extra, rewardParams );
		}
	}

	//flow for destroy
	protected override void V_Destroy()
    {
        // The seat is released first, then every panel this scene created is destroyed.
        cs_main.getInstance.getCs5Poker.selfStandUp();

        cs_main.getInstance.getActivityMng.DestoryActivityUI();

        //destory ngui activity
		_5PokerMeau.destroy();
		_5PokerOtherMeau.destroy();
		_cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_InAppPurchase.destroy();
		_cs_ngui_gamble.destroy();
        _cs_ngui_paytable.destroy();
		_cs_ngui_news.Destroy();
		_cs_ngui_club.destroy();
		_cs_ngui_login_type.destroy();
		_cs_ngui_phone_login.destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		_audio.breakMusic();
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

		// Pauses and kills all tweens, stops the timerCoolDown repeat, and clears the singleton so
		// getInstance returns null.
		HOTween.Pause();
		HOTween.Kill();
		CancelInvoke();
		_instance = null;

		if( GameConfig.DEBUG) Debug.Log("in game was destroyed");
	}

	// Update is called once per frame
	private void Update()
	{
		// Each non-waiting gamble state plays its animation once and drops back to WAITING, so one
		// state change gives one animation. RED_SELECTED also disables the select buttons.
		switch( _cs_ngui_gamble.state )
		{
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.WAITING:
			break;
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.RED_COME_IN:
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.BLACK_COME_IN:
			_cs_ngui_gamble.playGambleAnim();
			_cs_ngui_gamble.state = cs_ngui_5Poker_gamble.GAMBLE_STATE.WAITING;		
			break;
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.RED_SELECTED:
			_cs_ngui_gamble.setSelectButton(false);
			_cs_ngui_gamble.playGambleAnim();
			_cs_ngui_gamble.state = cs_ngui_5Poker_gamble.GAMBLE_STATE.WAITING;		
			break;
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.RED_GET_RESULT:
		case cs_ngui_5Poker_gamble.GAMBLE_STATE.BLACK_GET_RESULT:
			_cs_ngui_gamble.playGambleAnim();
			_cs_ngui_gamble.state = cs_ngui_5Poker_gamble.GAMBLE_STATE.WAITING;		
			break;
		}

		// Starting from 30, whole-second decrements reach exactly 0 after 30 ticks.
		if( coolDown == 0f )
		{
            // Outside auto spin the Start button starts to animate. In HOLDORDEAL the deal
            // animation also runs, with _IsProcessAni held false for 3 seconds.
            if (!cs_main.getInstance.getCs5Poker.isAutoSpin)
            {
                _5PokerMeau.setStartBtnAniEnable(true);

				if (m_GameState == gameState.HOLDORDEAL)
				{
					_IsProcessAni = false;
					setProcessCardAni();
				}
            }
            
            // The countdown restarts whether or not auto spin is on.
            resetTimer(30f);
		}

		if( _cs_ngui_club != null )
		{
			_cs_ngui_club.Update();
		}
	}

	private void FixedUpdate()
	{
		// Counts fixed steps only during auto spin outside a bonus. At AutoSpinDelayFrame it
		// clears isAutoSpin, so it fires once, forces the gate open and presses Start. With a
		// delay of 50, it fires on the 50th FixedUpdate.
		if (cs_main.getInstance.getCs5Poker.isAutoSpin && !cs_main.getInstance.getCs5Poker.isInBonus)
		{
			cs_main.getInstance.getCs5Poker.AutoSpinTimer++;
			if (cs_main.getInstance.getCs5Poker.AutoSpinTimer >= cs_main.getInstance.getCs5Poker.AutoSpinDelayFrame)
			{
				cs_main.getInstance.getCs5Poker.isAutoSpin = false;
				_5PokerMeau.setAutoBtnColl(false);
				_IsPrecess = true;
				cmdPressGameState();
			}
		}
		cs_main.getInstance.getActivityMng.FixedUpdate();
	}
	#endregion
	
	#region callback method
	//from: cs_proc_base
	public override void onSvrConnectSuccess()
	{
		if( GameConfig.DEBUG) Debug.Log("從遊戲聽切換server : LOGIN OK");
		// After a server switch the login is sent again. If the next scene is the lobby, the
		// loading scene is run.
		cs_net_sender.getInstance.sendLogin();
		if( cs_main.getInstance.getPM.next_scene.Equals("_Lobby") )
			cs_main.getInstance.getPM.runScene("loadScene");
	}
	//from: cs_proc_base
	public override void onSvrConnectClose( bool is_client_drive )
	{
		cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
		// Records game 9, the bet ID and the seat only when reconnecting is enabled. Auto spin and
		// bet settings are then saved for tryBackToReConnectData.
		if (reconnect_data != null && reconnect_data.isEnableReConnect)
		{
			reconnect_data.EnableReConnect(9, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
		}

        reconnect_data.saveReConnectAutoSpin(cs_main.getInstance.getCs5Poker.AutoSpinSwitch, cs_main.getInstance.getCs5Poker.autoSpinCount);
        reconnect_data.saveFivePokerData(  cs_main.getInstance.getCs5Poker.BetData.BetLevel
                                                ,_5PokerMeau.SelectMode);
	}
	#endregion
	
	#region 金錢關係
    /// <summary>
    /// Negative amounts show nothing. Prefab codes below 7 play a big win on the local seat. Other
    /// codes show an award panel and, except for 13, a reward sound at 0.7 s and the gamble prompt
    /// at 3 s.
    /// </summary>
    public void OnGetMoney(double fGetMoney, int cBigWinType, int cBigWinPrefab)		
	{
		if (fGetMoney < 0)
		{
			//-->沒贏的話 就不用再秀一次畫面了
			return;
		}
		
		cs_5Poker_manager ui_5PokerManager = _cs_5Poker_manager[0];
		if( cBigWinPrefab < 7 )
		{
			_IsPrecess = true;
			ui_5PokerManager.OnGetBigWin( fGetMoney, cBigWinType, cBigWinPrefab );
			
			// Jackpot wins count the coins over 27 seconds and keep auto spin; other big wins stop
			// auto spin and count for 7 seconds. Both start after 3 seconds.
			if( cs_main.getInstance.getCs5Poker.isJp )
			{
				StartCoroutine( IEShowWinCoin( 3f, fGetMoney, 27f ) );
			}
			else
			{
				cs_main.getInstance.getCs5Poker.isAutoSpin = false;
				StartCoroutine( IEShowWinCoin( 3f, fGetMoney, 7f ) );
			}
		}
		else
		{
			//判斷是否為四條以上的獎勵
			_5PokerMeau.showOtherAward( cBigWinPrefab );
			if( cBigWinPrefab != 13 )
			{
				StartCoroutine( IEShowRewardSound( 0.7f ) );
				StartCoroutine( IEShowGameble(3.0f) );
			}
          
			//顯示恭喜中獎的金額
			StartCoroutine( IEShowWinCoin(  2f, fGetMoney, 1f ) );
		}
	}

    /// <summary>
    /// Negative UI indexes are ignored. Win types of 2 or more animate on that seat's panel, and
    /// any positive amount is published as [uiForSeat, amount].
    /// </summary>
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int uiForSeat, int prefabReward)
	{
		if (uiForSeat < 0)
		{
			return;
		}
		
		if( cBigWinType >= 2 )
		{
			_cs_5Poker_manager[uiForSeat].uiID = uiForSeat;
			_cs_5Poker_manager[uiForSeat].OnGetBigWin( fGetMoney, cBigWinType, prefabReward );
		}
		
		if(fGetMoney > 0)
		{
			ArrayList _sDataList = new ArrayList();
			_sDataList.Add( uiForSeat );
			_sDataList.Add( fGetMoney );
			GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_show_coin, _sDataList);
		}
	}

	public void setUIWinCoin(double _fGetMoney)
	{
		_5PokerMeau.setWinCoin( _fGetMoney );
	}
	
	#endregion
	
	#region patch event

	/// <summary>
	/// load game assetbundle patch event
	/// </summary>
	private void loadPatchData()
    {
		// With no bundle manager nothing is created, so _bonusGame, _audio and the paytable stay
		// null.
		cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
		if( csAM != null )
		{
            // The bonus game is built under the NGUI anchor and kept inactive until ShowBonusGame.
            _bonusGame = GameObject.Instantiate( csAM.GameBundle.GetGameObject(FivePokerRequest.Key.bonusGame.ToString()));
			_bonusGame.transform.parent					= _nguiBonusTarget.transform;
			_bonusGame.transform.localPosition			= Vector3.zero;
			_bonusGame.transform.localScale				= Vector3.one;
			_bonusGame.SetActive(false);
			
			//sidabar
			cs_main.getInstance.getSideBarMng.ForcedShow();
			HintManager.Switch(true);

            cs_main.getInstance.getCsAudioM.loadPatchData(csAM.GameBundle.GetGameObject(FivePokerRequest.Key.patch_music.ToString()));
			// The audio manager is stored only after the patch music is loaded into it.
			_audio = cs_main.getInstance.getCsAudioM;
			
			//init assetbundle to ngui
			//ngui paytable
			_cs_ngui_paytable = new cs_ngui_5Poker_description();
			_cs_ngui_paytable.create(DefNguiNameID.FIVEPOKER_DESCRIPTION, true);
			
			//clear buff物件
			csAM.clearBuffer();
		}
    }

	#endregion

	#region  ShowBonusGame
	public void ShowBonusGame()
	{
		if(GameConfig.DEBUG) Debug.Log("ShowBonusGame");

		// A y offset of -1000 moves a panel out of view; the same value is used in
		// isGoOutsideScene.
		_main.SetActive(false);
		_cs_ngui_paytable.visible = false;
		PanelPlayerInfoControl.HideUI();
		PanelRankControl.HideUI();
		_5PokerMeau.visible = false;
		HintManager.Switch(false);
		_cs_ngui_news.PositionOutOfCamera();
		_other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
		
		// The other-table menu switches mode unless both the tournament flag and TOURNAMENT_LOBBY
		// are true.
		if( !_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			_5PokerOtherMeau.changeMode( true );
		
		_5PokerOtherMeau.visible = false;
		_cs_ngui_top_bar.HideBar();
		
		// Enabled last, after the main table UI is hidden.
		_bonusGame.gameObject.SetActive(true);
	}

	// show paytable
	public void showPaytable()
	{
		_cs_ngui_paytable.visible = true;
	}
	
	#endregion

	#region  ShowGame
	
	//show big game
	public void ShowGame()
	{
		// Reverses ShowBonusGame. The news bar and other-table layout come back only when _full is
		// false, and background track 3 restarts.
		_bonusGame.gameObject.SetActive(false);
		_main.SetActive(true);
		//shadebar	
		cs_main.getInstance.getSideBarMng.ForcedShow();
		
		_cs_ngui_paytable.visible = false;
		PanelPlayerInfoControl.HideUI();
		PanelRankControl.HideUI();
		HintManager.Switch(true);

		_5PokerMeau.visible = true;
		//ngui outside
		if( !_full)
		{
			_cs_ngui_news.RestorePositionAndScale();
			if( !_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			{
				_other_game.transform.localPosition = new Vector3(0f, 0f, 0f);
				_5PokerOtherMeau.changeMode( false );
			}
			
			_5PokerOtherMeau.visible = true;
		}
		
		_cs_ngui_top_bar.ShowBar();		
		_audio.closeBGMusicVol(false);
		_audio.playBGMusic(3);
	}
	
	#endregion

	/// <summary>
	/// Only UI indexes above 0 are handled, so the local seat and unseated entries (-1) are
	/// skipped. Seats with visible type 0 keep their cards hidden, and the rest get all five cards
	/// placed at their targets and shown.
	/// </summary>
	public void updateAllUserCardData()
	{
		if( GameConfig.DEBUG )
			Debug.Log("updateAllUserCardData");
		
		for( int i = 0; i < 5; i++ )
		{
			int uiIndex = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID( i );
			if( uiIndex > 0 )
			{
				int cardVisible = cs_main.getInstance.getCs5Poker.get5pokerCardVisibleType[uiIndex];
				if( cardVisible == 0 )
				{
					//檢查是否有效的cardNumber
					continue;
				}
				
				for( int w = 0; w < 5; w++ )
				{
					int cardNumber= cs_main.getInstance.getCs5Poker.get5PokerCardData[uiIndex][w];
					Vector3 _pos = fivePokerManager[uiIndex].getCardTarget( w );
					fivePokerManager[uiIndex].addCardData( w, cardNumber );
					fivePokerManager[uiIndex].addCardPos( w, _pos );
					fivePokerManager[uiIndex].visibleCard( w );
				}
			}
		}
	}
	
	/// <summary>
	/// Works only for another seat (index above 0) whose visible type is 5. It places and shows all
	/// five card slots of that seat.
	/// </summary>
	public void updateUserCardDataForBonus( int _uiID )
	{
		if( GameConfig.DEBUG )
			Debug.Log("updateUserCardDataForBonus");
		
			int uiIndex = _uiID;
			if( uiIndex > 0 )
			{
				int[] cardNumber= new int[5];
				int cardVisible = cs_main.getInstance.getCs5Poker.get5pokerCardVisibleType[uiIndex];
				if( cardVisible == 5 )
				{
					for( int w = 0; w < 5; w++ )
					{
						int _cardNumberNow = cardNumber[w];
						Vector3 _pos = fivePokerManager[uiIndex].getCardTarget( w );
						fivePokerManager[uiIndex].addCardData( w, _cardNumberNow );
						fivePokerManager[uiIndex].addCardPos( w, _pos );
						fivePokerManager[uiIndex].visibleCard( w );
					}
				}
			}
	}

	/// <summary>
	/// Called every second by InvokeRepeating from V_Start. Update resets the value once it reaches
	/// 0.
	/// </summary>
	private void timerCoolDown()
	{
		coolDown--;
	}

	public void resetTimer( float _time)
	{
		coolDown = _time;
	}

	#region  GameState
	/// <summary>
	/// Only seats 0 to 4 may change the bet. The bet data steps the level using money, main level
	/// and VIP level, and the menu shows the resulting BetNow.
	/// </summary>
	public void upBetNumber()
	{
		int seat_id = _playerSelfData.SeatID;
		if( seat_id < 0 || seat_id >= 5 )								//防呆
			return;

		config.BetLevelUp(	_playerSelfData.full_show_info.money, 
							_playerSelfData.full_show_info.main_level, 
							_playerSelfData.vip_level );
		
		if( GameConfig.DEBUG) Debug.Log("BetLevel : "+config.BetLevel+" BetNow : "+config.BetNow);

        _5PokerMeau.setBetNum(config.BetNow);
    }

    /// <summary>
    /// Like upBetNumber, but it jumps to a target level. In test mode an unseated player counts as
    /// seat 0.
    /// </summary>
    public void goBetNumber(int targetBet)
	{
		int seat_id = _playerSelfData.SeatID;
		if(IsTest && seat_id<0)
		{
			seat_id = 0;
		}
		if (seat_id < 0 || seat_id >= 5)								//防呆
            return;

		config.BetLevelTarget(	_playerSelfData.full_show_info.money, 
								_playerSelfData.full_show_info.main_level, 
								_playerSelfData.vip_level,
								targetBet);
        
        _5PokerMeau.setBetNum(config.BetNow);
    }

    /// <summary>
    /// Sets the base to a three-hundredth of the player's money, capped at BetLimit, or to 1 when
    /// there is no player info. For example, 1,200,000 coins give 4000, and with the test limit of
    /// 100000 the value stays 4000.
    /// </summary>
    public void ChangeBestBet()
    {
        double beforeLimit = 1;

        cs_player_full_show_info playerInfo = _playerSelfData.full_show_info;

        if(config == null)
        {
            Debug.LogError("cs_mario_bet_data is null");
            return;
        }

        if (playerInfo != null)
        {
            beforeLimit = playerInfo.money / 300d;

            if (beforeLimit > config.BetLimit)
            {
                beforeLimit = config.BetLimit;
            }
        }

        config.ChangeBetBaseTo(beforeLimit);

        _5PokerMeau.setBetNum(config.BetNow);
    }
	#endregion

	public void cmdPressGameState()
	{
		// Input is ignored while either gate is closed, during jackpot rounds, or while any local
		// card is opening or still lighting.
		if( !_IsPrecess || !_IsProcessAni )
		{
			if( GameConfig.DEBUG) Debug.Log("state: "+m_GameState);
			if( GameConfig.DEBUG) Debug.Log("_IsPrecess: "+_IsPrecess);
			if( GameConfig.DEBUG) Debug.Log("IsProcessAni: "+IsProcessAni);
			return;
		}
		
		//jp not free
		if( cs_main.getInstance.getCs5Poker.isJp )
		{
			if( GameConfig.DEBUG) Debug.Log("isJp: true");
			return;
		}
		
		for(int i = 0; i < 5; i++)
		{
			if( !fivePokerManager[0].checkCanChangeNow( i ) )
			{
				if( GameConfig.DEBUG) Debug.Log("card state is opening!!: "+i);
				return;
			}
			
			if( !isCardLightAni[i] )
			{
				if( GameConfig.DEBUG) Debug.Log("card state is aniing!!: "+i);
				return;
			}
		}
		
		_audio.playEffectSound(string.Format("bonus_{0}", 4), false);
		
		switch( m_GameState )
		{
		// Sends the current bet with a fixed line count of 1 and the AI type chosen in the menu.
		case gameState.BETORSTART:
			//送出下註錢
            int pay = config.BetNow;
            int lineNum = 1;
			int AI_type = _5PokerMeau.SelectAuto;
			cs_net_sender_5Poker.getInstance.sendReqBegin( pay, lineNum, AI_type );
			break;
		// Peep and change markers are removed, then the revealed cards are sent, with 0 in each
		// unrevealed slot.
		case gameState.PEEPORDEAL:
			//送出詢問是否要換卡
			_5PokerMeau.destoryAllPeep();
			_5PokerMeau.destoryAllChange();
			cs_net_sender_5Poker.getInstance.sendReqDeal( _cardSendData );
			break;
		case gameState.CHANGEORDEAL:
			break;
		// Unheld slots are zeroed before sending so the server deals new cards there. Holding
		// slots 0 and 2 sends [c0,0,c2,0,0]. changeCardAnimation later compares against these
		// zeros.
		case gameState.HOLDORDEAL:
			//送出是否繼續**
			
			for( int i = 0; i < _cardSendData.Length; i++ )
			{
				bool _isNeedHold = fivePokerManager[0].getHoldState( i );
				if( !_isNeedHold )
				{
					_cardSendData[i] = 0;
				}
			}
			
			cs_net_sender_5Poker.getInstance.sendReqDeal( _cardSendData );
			break;
		// Restores the background volume and ends the result display with gameEndType.
		case gameState.GAMBLEORWIN:
			//送出目前沒有下注 可以repeat下注
			_audio.openBGMusicVol( true );
			cs_net_sender_5Poker.getInstance.sendDisplayEnd( gameEndType );
			break;
		default:
			Debug.LogError("error game state !!");
			break;
		}
	}
	
	public void cmdPressCardState( int cardNo )
	{
		switch( m_GameState )
		{
		case gameState.BETORSTART:
			// do nothing
			break;
		// Only the local hand reaches this. A tap on an unrevealed slot asks for a peek, and a tap
		// on a revealed slot asks for one change.
		case gameState.PEEPORDEAL:
			if( !isTouch[cardNo] )
			{
				if( GameConfig.DEBUG) Debug.Log("card is not Touch!!: "+cardNo);
				return;
			}
			
			// A slot still lighting rejects taps even after isTouch is restored.
			if( !isCardLightAni[cardNo] )
			{
				if( GameConfig.DEBUG) Debug.Log("card is Aniing!!: "+cardNo);
				return;
			}
			
			//伺服器認定未翻開卡時的送卡行為為換卡; 已經翻開再送是為翻卡
			if( _cardData[cardNo] == 0 )
			{
				// With no peek allowance, a tap on a hidden card does nothing.
				if( TotalTurn == 0 )
				{
					if( GameConfig.DEBUG) Debug.Log("peek is zero!!: "+cardNo);
					return;
				}
				cs_net_sender_5Poker.getInstance.sendReqPeek( cardNo );
				isTouch[cardNo] = false;
				isCardLightAni[cardNo] = false;
			}
			else
			{
				// Each card can be changed once per round. The slot stays locked until IEIsTouch
				// runs.
				if( isChange[cardNo] == 0 )
				{
					cs_net_sender_5Poker.getInstance.sendReqChange( cardNo );
					isTouch[cardNo] = false;
					isCardLightAni[cardNo] = false;
				}
				else
				{
					if( GameConfig.DEBUG) Debug.Log("card was change!!!");
				}
			}
			break;
		case gameState.CHANGEORDEAL:
			break;
		case gameState.HOLDORDEAL:
			// Taps wait for the automatic hold pass. After that they toggle hold on open cards
			// only, and closed cards ignore taps.
			if( !_isTouchHoldCard )
			{
				if( GameConfig.DEBUG) Debug.Log("card is HOLD Aniing!!!");
				return;
			}
			
			bool _isOpen = fivePokerManager[0].checkIsOpen( cardNo );
			bool _isHoldNow = fivePokerManager[0].getHoldState( cardNo );
			
			if( _isOpen && !_isHoldNow )
			{
				fivePokerManager[0].setHoldState( cardNo, true );
				setHoldCardAni( cardNo );
			}
			if( _isOpen && _isHoldNow )
			{
				fivePokerManager[0].setHoldState( cardNo, false );
				setRemoveHoldCardAni( cardNo );
			}
			break;
		case gameState.GAMBLEORWIN:
			break;
		default:
			Debug.LogError("error game state !!");
			break;
		}
	}

	public void onStateChange( int seatID )
	{
		switch( m_GameState )
		{
		// Clears all per-round state for a new bet. _IsPrecess is left false, so Start is ignored
		// until resetProcess or a delay coroutine opens the gate.
		case gameState.BETORSTART:
			resetCardData();
			resetTimer(30f);
			IsCanTurn = 0;
			_isHoldStep = true;
			_isTouchHoldCard = false;
			isReward = false;
			_islittleRewardNeedStop = false;
			_isCanNextForReward = false;
			_5PokerMeau.setStartBtnVis(true);
			_5PokerMeau.setAutoBtnColl( true );
			_5PokerMeau.resetSelfCoin(0);
			for( int i = 0; i < isChange.Length; i++)
			{
				isChange[i] = 0;
				_5PokerMeau.destoryTitleEx(i);
				_cardData[i] = 0;
				_cardSendData[i] = 0;
				_cardTouchNum[i] = 0;
				isTouch[i] = true;
				isCardLightAni[i] = true;
			}
			
			_IsProcessAni = true;
			_IsEffectAni = true;
			cs_main.getInstance.getCs5Poker.resetCard(seatID);
			_5PokerMeau.destoryAllPeep();
			_5PokerMeau.destoryAllChange();
			_IsPrecess = false;
			
			_5PokerMeau.playBetTitle();
			
			
			_5PokerMeau.setStateVisible(m_GameState);

			cs_main.getInstance.getCs5Poker.isJp = false;
			cs_main.getInstance.getCs5Poker.isJpBegin = false;
			break;
		// Deals the cards. In a jackpot the gamble controls show at once. Under auto spin the hold
		// controls show. Otherwise the peep controls show, and if no peeks are allowed the deal is
		// sent straight away.
		case gameState.PEEPORDEAL:
			_5PokerMeau.resetBetTitle();
			_5PokerMeau.setBtnAutoEnable( false );
			_IsPrecess = false;
			//playAnimat
			sendCardAnimation( seatID );
			
			//播放發牌聲音
			_audio.playEffectSound(string.Format("bonus_{0}", 2), false);
			
			//檢查今回合是否為JP
			if( cs_main.getInstance.getCs5Poker.isJp )
			{
				cs_main.getInstance.getCs5Poker.isJpBegin = true;
				_5PokerMeau.destoryAllPeep();
				_5PokerMeau.setStateVisible(gameState.GAMBLEORWIN);
			}
			else if( cs_main.getInstance.getCs5Poker.AutoSpinSwitch )
			{
				_5PokerMeau.setStateVisible(gameState.HOLDORDEAL);
			}
			else
			{
				_5PokerMeau.setStateVisible(m_GameState);
				if( TotalTurn == 0 )
				{
					_5PokerMeau.setAutoBtnColl(false);
					_IsPrecess = true;
					cmdPressGameState();
				}
			}
			break;
		case gameState.CHANGEORDEAL:
			_5PokerMeau.setStateVisible(m_GameState);
			break;
		// Flips the cards that changed, then shows the hold controls unless it is a jackpot.
		case gameState.HOLDORDEAL:
			changeCardAnimation( seatID );
			if( cs_main.getInstance.getCs5Poker.isJp )
			{
			}
			else
			{
				_5PokerMeau.setStateVisible(m_GameState);
			}
			
			// Runs only on the first HOLDORDEAL of a round. The suggested holds are applied 0.5 s
			// later, except in a jackpot.
			if( _isHoldStep )
			{
				_isHoldStep = false;
				if( !cs_main.getInstance.getCs5Poker.isJp )
				{
					
					StartCoroutine(delayHoldCard(0.5f));
				}
			}
			
			break;
		case gameState.GAMBLEORWIN:
			if( GameConfig.DEBUG) Debug.Log("gameble or win!!!");
			if( cs_main.getInstance.getCs5Poker.isJp )
			{
				// A jackpot lights the winning cards after 2.5 s. If isReward is also set, a
				// second lighting pass starts after 1 s.
				StartCoroutine( delayHoldLight( 2.5f ) );
			}
			else
			{
				_5PokerMeau.setStateVisible(m_GameState);
			}
			
			_5PokerMeau.closeControlBtn();
			
			if( !isReward )
			{
				_5PokerMeau.setStartBtnVis( false );
			}
			else if( isReward )
			{
				StartCoroutine( delayHoldLight( 1.0f ) );
			}
			
			// Without auto spin, a win offers gamble after 3 s and a loss ends the round after 1.5
			// s. With auto spin neither coroutine starts.
			if( !cs_main.getInstance.getCs5Poker.AutoSpinSwitch && isReward )
			{
				StartCoroutine( delayToDoThing( 3.0f ) );
			}
			else if( !cs_main.getInstance.getCs5Poker.AutoSpinSwitch && !isReward )
			{
				StartCoroutine( delayToDoThing( 1.5f ) );
			}
			break;
		default:
			Debug.LogError("error game state !!");
			break;
		}
	}
	
	public void setBtnAutoEnable(bool _bShow)
	{
		_5PokerMeau.setBtnAutoEnable( _bShow );
	}
	
	/// <summary>
	/// Shows the gamble button after the given number of seconds.
	/// </summary>
	private IEnumerator IEGambleDelay( float time )
	{
		yield return new WaitForSeconds(time);
		_5PokerMeau.showGambleBtn();
	}
	
	
	public void onOtherStateChange( int seatID )
	{
		//主要因為門口不會送進場訊息所以別人進場後會發生再cmd前就看到別人別人牌的狀況
		switch( m_GameState )
		{
		// Acts on other seats according to the local phase: cards are cleared at BETORSTART and
		// dealt at PEEPORDEAL.
		case gameState.BETORSTART:
			cs_main.getInstance.getCs5Poker.resetCard(seatID);
			break;
		case gameState.PEEPORDEAL:
			sendCardAnimation( seatID );
			break;
		case gameState.CHANGEORDEAL:
			break;
		case gameState.HOLDORDEAL:
			break;
		case gameState.GAMBLEORWIN:
			break;
		default:
			Debug.LogError("error game state !!");
			break;
		}
	}
	
	public void sendCardAnimation( int _seatID )
	{
		// All five cards start at this off-screen point and slide to their targets after 0.2 s.
		// For the local seat during PEEPORDEAL, peep markers are added and input reopens after 0.7
		// s.
		Vector3 _startPos = new Vector3(-800f, -52f, 0f);
		
		if( _seatID == 0 )
		{
			for( int i = 0; i < 5; i++ )
			{
				fivePokerManager[_seatID].addCardPos( i, _startPos );
				fivePokerManager[_seatID].visibleCard( i );
				
				if( m_GameState == gameState.PEEPORDEAL )
				{
					_5PokerMeau.createPeepObj( i, fivePokerManager[_seatID].cardObjTarget(i) );
				}
				
				Vector3 _targetPos = fivePokerManager[_seatID].getCardTarget( i );
				StartCoroutine(delayMoveCard( (0.2f), _seatID, i, _targetPos ));
			}
			
			if( _seatID == 0 && m_GameState == gameState.PEEPORDEAL )
			{
				StartCoroutine( delayIsPrecess( 0.7f ) );
			}
		}
		else
		{
			for( int i = 0; i < 5; i++ )
			{
				fivePokerManager[_seatID].addCardPos( i, _startPos );
				fivePokerManager[_seatID].visibleCard( i );
				
				Vector3 _targetPos = fivePokerManager[_seatID].getCardTarget( i );
				StartCoroutine(delayMoveCard( (0.2f), _seatID, i, _targetPos ));
			}
		}
	}
	
	public void setCardAni()
	{
		//update different card
		int _cardIndex = -1;		
		// If several slots differ in their low six bits, the last one found is used. For example,
		// cardData [0x05,0x4A,…] against sent [0x05,0,…] picks slot 1.
		for(int i = 0; i < cardData.Length; i++)
		{
			if( getClearCard( cardData[i] ) != getClearCard( _cardSendData[i] ) )
			{
				_cardIndex = i;
			}
		}
		
		if( _cardIndex < 0 )
		{
			if( GameConfig.DEBUG) Debug.Log("PeepCard cardIdex is error!!");
			return;
		}
		
		// A reveal needs a peek left and a closed card. Either failure leaves both hands
		// unchanged.
		if( IsCanTurn <= 0 )
		{
			if( GameConfig.DEBUG) Debug.Log("card peep num is over!!");
			return;
		}
		
		if( !fivePokerManager[0].checkCanTurnNow( _cardIndex ) )
		{
			if( GameConfig.DEBUG) Debug.Log("card state is not close!!");
			return;
		}
		// Copied before IEturnCard fires, because that coroutine reads _cardSendData when its
		// delay ends.
		_cardSendData[_cardIndex] = cardData[_cardIndex];
		IsCanTurn--;
		
		_5PokerMeau.destoryPeep( _cardIndex );
		_5PokerMeau.createMagnifierAni( _cardIndex );
		fivePokerManager[0].setCardOpeningState( _cardIndex );
		// Timeline from the tap: the card flips at 0.1 s, the change marker appears at 0.5 s and
		// the light at 0.7 s, and input reopens at 0.9 s through IEIsTouch.
		StartCoroutine(IEturnCard(0.1f,0, _cardIndex ));
		StartCoroutine(IEChangeTitle(0.5f, _cardIndex ));
		StartCoroutine(IECardLight(0.7f, _cardIndex ));
		_5PokerMeau.changePeepCoin( IsCanTurn );

		//播放peep聲音
		_audio.playEffectSound(string.Format("bonus_{0}", 6), false);
	}
	
	public void setChangeCardAni()
	{
		
		int _cardIndex = -1;		
		// Uses the same last-differing-slot search as setCardAni.
		for(int i = 0; i < cardData.Length; i++)
		{
			if( getClearCard( cardData[i] ) != getClearCard( _cardSendData[i] ) )
			{
				_cardIndex = i;
			}
		}
		
		if( _cardIndex < 0 )
		{
			if( GameConfig.DEBUG) Debug.Log("ChangeCard cardIdex is error!!");
			return;
		}
		
		if( !fivePokerManager[0].checkCanChangeNow( _cardIndex ) )
		{
			if( GameConfig.DEBUG) Debug.Log("card state is opening !!!");
			return;
		}
		
		// Marks the slot so cmdPressCardState refuses a second change, then flips it to the new
		// card at once.
		isChange[_cardIndex] = 1;
		_cardSendData[_cardIndex] = cardData[_cardIndex];
		_5PokerMeau.destoryChange( _cardIndex );
		
		fivePokerManager[0].turnCard( _cardIndex, _cardSendData[_cardIndex] );
		StartCoroutine(IEchangeCard(0.5f, _cardIndex) );

		//播放change聲音
		_audio.playEffectSound(string.Format("bonus_{0}", 3), false);
	}

	private IEnumerator IEchangeCard(float time, int index)
	{
		yield return new WaitForSeconds(time);
		_5PokerMeau.creatCardChange( index );
		StartCoroutine(IEIsTouch(1.0f, index));
	}

    //取得量子鍵
	public void updatePeenCoin( int _peek )
	{
		// When no peeks are left, every peep marker is removed.
		_5PokerMeau.changePeepCoin ( _peek );
		if( _peek == 0 )
		{
			_5PokerMeau.destoryAllPeep();
		}
	}
	
	private IEnumerator IEturnCard(float time, int seatID, int index)
	{
		yield return new WaitForSeconds(time);
		// Reads _cardSendData when the delay ends, so a slot written in the same frame, as
		// changeCardAnimation does, is the card shown.
		fivePokerManager[seatID].turnCard( index, _cardSendData[index] );
		
		//播放翻牌聲音
		_audio.playEffectSound(string.Format("bonus_{0}", 1), false);
	}
	
	private IEnumerator IEChangeTitle(float time, int index)
	{
		yield return new WaitForSeconds(time);
		Transform tran = fivePokerManager[0].cardObjTarget( index );
		_5PokerMeau.createChangeObj( index, tran );
	}
	
	private IEnumerator IECardLight(float time, int index)
	{
		// The touch gate reopens 0.2 s after the light effect starts.
		yield return new WaitForSeconds(time);
		_5PokerMeau.creatCardLight( index );
		
		StartCoroutine(IEIsTouch(0.2f, index));
	}
	
	private IEnumerator IEIsTouch(float time, int _index)
	{
			yield return new WaitForSeconds(time);
			// Reopens the global gate as well as the slot's own flags.
			_IsPrecess = true;
			isTouch[_index] = true;
			isCardLightAni[_index] = true;
	}
	
	/// <summary>
	/// 顯示恭喜贏錢的金額
	/// </summary>
	private IEnumerator IEShowWinCoin( float time, double _coin, float _counterTime )
	{
		yield return new WaitForSeconds( time );
		_5PokerMeau.setWinCoin( _coin, _counterTime );
	}
	
	/// <summary>
	/// Builds a self-removing HOTween sequence that waits the given seconds and then sets
	/// _isCanNextForReward.
	/// </summary>
	private void delayIsCanNextForReward( float _time )
	{
		Sequence _tweenAni = null;
		_tweenAni = new Sequence(
			new SequenceParms().AutoKill(true)
			);
		_tweenAni.AppendInterval( _time );		//靜置秒數
		_tweenAni.AppendCallback(isCanNextCallBack); //呼叫 callback
		_tweenAni.Play();
	}
	
	private void isCanNextCallBack()
	{
		_isCanNextForReward = true;
	}
	
	public void setCardAni( int seatID, int _index )
	{
		// Jackpot flips are slower: turn at 0.7 s, light at 1.5 s and input back at 1.7 s,
		// compared with 0.1, 0.5 and 0.7 s otherwise.
		if( cs_main.getInstance.getCs5Poker.isJp )
		{
			fivePokerManager[seatID].setCardOpeningState( _index );
			StartCoroutine(IEturnCard(0.7f,seatID, _index ));
			StartCoroutine(IECardLight(1.5f, _index ));
		}
		else
		{
			fivePokerManager[seatID].setCardOpeningState( _index );
			StartCoroutine(IEturnCard(0.1f,seatID, _index ));
			StartCoroutine(IECardLight(0.5f, _index ));
		}
	}
	
	public void setOtherCardAni( int seatID, int _index, int _card )
	{
		// A card value of 0 is ignored, so the slot stays as it was.
		if(_card == 0) return;
		
		fivePokerManager[seatID].visibleCard( _index );
		fivePokerManager[seatID].turnCard( _index, _card );
	}
	
	/// <summary>
	/// 一口氣清掉所有卡片
	/// </summary>
	public void setProcessCardAni()
	{
		// Every unheld card is flipped, and both gates reopen 3 seconds later.
		processCardAnimation();
		StartCoroutine(delayProcessAni(3));
	}
	
	private void processCardAnimation()
	{
		// Unheld cards are staggered by 0.2 s. If cards 1, 3 and 4 are unheld, they start at 0.1,
		// 0.3 and 0.5 s, each flipping 0.1 s and lighting 0.6 s after its start.
		float _timerNow = 0.1f;
		for(int i = 0; i < 5; i++)
		{
			bool _isHold = fivePokerManager[0].getHoldState(i);
			if( !_isHold )
			{
				fivePokerManager[0].closeCard( i );
				StartCoroutine(delayProcessCard(_timerNow, i));
				_timerNow = _timerNow+0.2f;
			}
		}
	}
	
	private IEnumerator delayProcessCard( float delay, int _cardNo)
	{
		yield return new WaitForSeconds( delay );
		StartCoroutine(IEturnCard(0.1f ,0, _cardNo ));
		StartCoroutine(IECardLight(0.6f, _cardNo ));
	}
	
	private IEnumerator delayProcessAni( float delay )
	{
		yield return new WaitForSeconds( delay );
		_IsPrecess = true;
		_IsProcessAni = true;
	}
	
	public void changeCardAnimation( int seatID )
	{
		// Counts the slots that changed, despite its name.
		int _countNoChange = 0;
		
		for(int i = 0; i < cardSendData.Length; i++)
		{
			if( getClearCard( cardSendData[i] ) != getClearCard(cardData[i]) )
			{
				setCardAni( seatID, i );
				_countNoChange++;
			}
			else
			{
				_5PokerMeau.destoryTitleEx( i );
			}
			
			// Synced only after setCardAni has started, so the flip shows the new card. The hold
			// suggestion then comes from the new value's upper bits.
			cardSendData[i] = cardData[i];			
			bool _isNeedHold = checkIsNeedHold(cardSendData[i]);
			fivePokerManager[seatID].setNeedHoldState( i, _isNeedHold );
		}
		
		// When no card changed, no IEIsTouch will run, so the gate is opened here.
		if( _countNoChange == 0 )
		{
			_IsPrecess = true;
		}
	}
	
	/// <summary>
	/// Values shifted right by 6 must equal exactly 1. 0x4A gives 1 and is held, while 0x0A gives 0
	/// and 0x8A gives 2, and neither is held.
	/// </summary>
	public bool checkIsNeedHold(int cardPID)
	{
		bool _isHold = false;
		int _cardTypeNow = cardPID >> 6;
		_isHold = (_cardTypeNow == 1);
		
		return _isHold;
	}
	
	#region HOLD
	
	/// <summary>
	/// Adds the hold marker and a sound, and reopens the gates 0.2 s later. Removing a hold waits
	/// 1.0 s instead.
	/// </summary>
	public void setHoldCardAni( int _cardNo )
	{
		_5PokerMeau.creatCardHold( _cardNo );
		StartCoroutine(delayIsPrecess(0.2f));
		StartCoroutine(delayIsEffectAni(0.2f));

		//播放is hold牌聲音
		_audio.playEffectSound(string.Format("bonus_{0}", 5), false);
	}
	
	public void setRemoveHoldCardAni( int _cardNo )
	{
		_5PokerMeau.destoryTitleEx(_cardNo);
		StartCoroutine(delayIsPrecess(1.0f));
		StartCoroutine(delayIsEffectAni(1.0f));
	}
	
	private IEnumerator delayIsEffectAni( float delay)
	{
		yield return new WaitForSeconds( delay );
		IsEffectAni = true;
	}
	
	private IEnumerator delayIsPrecess( float _timer)
	{
		// In a jackpot, reopening also removes any leftover peep markers.
		yield return new WaitForSeconds( _timer );
		_IsPrecess = true;
		
		if( cs_main.getInstance.getCs5Poker.isJp )
		{
			_5PokerMeau.destoryAllPeep();
		}
	}

	private IEnumerator delayToDoThing( float _timer)
	{
		yield return new WaitForSeconds( _timer );
		
		// A win outside the bonus offers gamble and controls. Otherwise, with no auto spin and no
		// bonus, Start is pressed so the round ends.
		if( isReward && !cs_main.getInstance.getCs5Poker.isInBonus )
		{
			_5PokerMeau.showGambleBtn();
			_5PokerMeau.openControlBtn();
		}
		else if( !cs_main.getInstance.getCs5Poker.isAutoSpin && !cs_main.getInstance.getCs5Poker.isInBonus )
		{
			_IsPrecess = true;
			cmdPressGameState();
		}
	}
	
	private IEnumerator delayHoldLight( float _timer)
	{
		yield return new WaitForSeconds( _timer );
		
		// Lights each card whose _cardData value has the hold bits. The reward flag is set after a
		// second wait of the same length, so 2.5 s gives lights at 2.5 s and the flag at 5 s.
		for(int i = 0; i < cardData.Length; i++)
		{
            bool isHold = getIsHoldLight(i);
			if(GameConfig.DEBUG)
				Debug.Log("cardID: "+cardData[i]+", isNeedHoldLight: "+isHold);

			if(isHold)
			{
				_5PokerMeau.creatCardLight2( i );
			}
		}

        delayIsCanNextForReward(_timer);//檢查長動畫是否播完
	}
	
	private IEnumerator delayHoldCard( float _timer)
	{
		yield return new WaitForSeconds( _timer );
		
		// Applies each suggested hold from changeCardAnimation, then lets manual hold taps
		// through.
		for(int i = 0; i < cardData.Length; i++)
		{
			bool _isNeedHold = fivePokerManager[0].getNeedHoldState(i);
			if(GameConfig.DEBUG) Debug.Log("cardID: "+cardSendData[i]+", isNeedHold: "+_isNeedHold);

			if(_isNeedHold)
			{
				fivePokerManager[0].setHoldState( i, true );
				setHoldCardAni( i );
			}
		}
		_isTouchHoldCard = true;
	}
	#endregion
	
	public void foldCardAnimation( int _seatID )
	{
		// Cards close, slide back to the deal point after 0.1 s and are re-enabled after 0.2 s.
		// For the local seat in PEEPORDEAL, input reopens after 0.7 s.
		Vector3 _targetTemp = new Vector3(-800f, -52f, 0f);
		
		for( int i = 0; i < 5; i++ )
		{
			fivePokerManager[_seatID].closeCard( i );
			StartCoroutine( delayMoveCard(( 0.1f ), _seatID, i, _targetTemp));
		}
		
		StartCoroutine( delayEnableCard( 0.2f, _seatID ) );
		
		if( _seatID == 0 )
		{
			if( m_GameState == gameState.PEEPORDEAL ) 
				{StartCoroutine( delayIsPrecess( 0.7f ) );}
			
			//播放翻牌聲音
			_audio.playEffectSound(string.Format("bonus_{0}", 2), false);
		}
	}
	
	private IEnumerator delayMoveCard( float _timer, int _seatID, int _index, Vector3 _pos )
	{
		yield return new WaitForSeconds( _timer );
		
		fivePokerManager[_seatID].moveCard( _index, _pos );
	}
	
	private IEnumerator delayEnableCard( float _timer, int _seatID )
	{
		yield return new WaitForSeconds( _timer );
		
		fivePokerManager[_seatID].enableAllCard();
	}

    public void resetAllCardPos()
    {
        // Closes all 25 cards and moves them to the deal point at once, without a tween.
        Vector3 _targetTemp = new Vector3(-800f, -52f, 0f);

        for (int i = 0; i < 5; i++)
        {
            for (int w = 0; w < 5; w++)
            {
                fivePokerManager[i].closeCard(w);
                fivePokerManager[i].addCardPos(w, _targetTemp);
            }
        }
    }

	private void resetCardData()
	{
		// Clears the sent cards and every hold on the local hand so the next deal starts empty.
		for( int i = 0; i < cardSendData.Length; i++ )
		{
			cardSendData[i] = 0;
			fivePokerManager[0].setHoldState( i, false );
		}
	}
	
	public void setGambleBtn( bool bShow )
	{
		_5PokerMeau.setGambleBtnVis( bShow );
	}
	
	public void setStartBtn( bool bShow )
	{
		_5PokerMeau.setStartBtnVis( bShow );
	}
	
	public void openControl()
	{
		_5PokerMeau.openControlBtn();
	}
	
	public void closeControl()
	{
		_5PokerMeau.closeControlBtn();
	}
	
	public void openPayTableBtn()
	{
		_5PokerMeau.setPayTableBtnVis( true );
	}
	
	
	
	private IEnumerator IEShowRewardSound( float _delay )
	{
		yield return new WaitForSeconds( _delay );
		//播放小獎聲音
		_audio.playEffectSound(string.Format("bonus_{0}", 6), false);
	}
	
	private IEnumerator IEShowGameble( float _delay )
	{
		yield return new WaitForSeconds( _delay );
		// Without auto play wanted, the small-reward prompt for UI 0 is sent now. Otherwise it is
		// kept for checkLittleRewardIsNeedStop.
		if( !_5PokerMeau.getIsAutoIsWant )
		{
			ArrayList _sDataList = new ArrayList();
			_sDataList.Add( 0 );
			GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep2, _sDataList);
		}
		else
		{
			_islittleRewardNeedStop = true;
		}
	}
	
	//從auto speedUP來檢查小獎
	public void checkLittleRewardIsNeedStop()
	{
		// Sends the stored prompt only in GAMBLEORWIN and clears the flag so it fires once.
		if( m_GameState == gameState.GAMBLEORWIN && _islittleRewardNeedStop )
		{
			ArrayList _sDataList = new ArrayList();
			_sDataList.Add( 0 );
			GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep2, _sDataList);
			_islittleRewardNeedStop = false;
		}
	}
	
	public void resetProcess()
	{
		// Reopens the gate through the singleton. At BETORSTART with auto play wanted, the next
		// round starts at once.
		getInstance.IsPrecess = true;
		//check to next
		if( m_GameState == gameState.BETORSTART && _5PokerMeau.getIsAutoIsWant )
		{
			//autoNow
			cmdPressGameState();
		} 
	}
	
	public void showBonusGameTitle( double _fWinCoin )
	{
		setGambleBtn(false);
		// Gamble is hidden now. After 1 s the background music stops and the bonus sound, coin
		// total and award panel 10 play.
		StartCoroutine( delayBonusGame(1.0f, _fWinCoin) );
	}
	
	private IEnumerator delayBonusGame( float _timer, double _WinCoin )
	{
		yield return new WaitForSeconds( _timer );
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus", false);
		_5PokerMeau.setWinCoin( _WinCoin, 1f );
		_5PokerMeau.setStartBtnVis(false);
		_5PokerMeau.showOtherAward(10);
	}

	private void callBackForThree()
	{
		bool _isInBonus = cs_main.getInstance.getCs5Poker.isInBonus;
		// Shows award panel 30 only while a bonus is active.
		if( _isInBonus )
		{
			_5PokerMeau.showOtherAward(30);
		}
	}

	private void callBackForBonusgame()
	{
		StartCoroutine(delayCallBackForBonusgame(1f));
	}
	
	private IEnumerator delayCallBackForBonusgame(float _delay)
	{
		// After 1 s the display end (type 3) is sent before the bonus open request.
		yield return new WaitForSeconds(_delay);
		//送出 bonus 結束
		cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
		//送出bonus open
		cs_net_sender_5Poker.getInstance.sendBonusOpen();
	}

    private void callBackForSmallReward()
	{
		cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
	}
	
	#region  get
	private int getClearCard( int _cardData )
	{
		// Keeps the low six bits. 0x4A becomes 0x0A, so a hold mark alone does not count as a
		// different card.
		int _cardType = 0;
		
		_cardType = _cardData & (0x3F);
		
		return _cardType;
	}
	
	private bool getIsHoldLight( int _cardID )
	{
		bool _isHold = false;
		
		// Same test as checkIsNeedHold, applied to a slot of _cardData.
		_isHold = (_cardData[_cardID] >> 6 == 1);
		
		return _isHold;
	}
	#endregion
	
	#region  ngui outside to inside
	public override void isGoOutsideScene( bool display )
	{
		if( display )
		{ // 顯示
			_cs_ngui_top_bar.SetPosition( 0f, 0f );
			_5PokerMeau.setPosition( 0f, 0f );
			_cs_ngui_side_bar.setPosition( 0f, 0f);
			
			// The full layout hides the other tables and centres the main table at y -65. The
			// split layout shifts the main table to x -162 and shows the other tables.
			if( _full )
			{
				_5PokerOtherMeau.setPosition(0f, -1000f);
				_main.transform.localPosition = new Vector3(0.0f, -65f, 0.0f);
				_other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
			}
			else
			{
				_5PokerOtherMeau.setPosition(0f, 0f);
				_main.transform.localPosition = new Vector3( -162f, 0.0f, 0.0f );
				_other_game.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{ // 移開
			// Moving away sends every panel to y -1000, out of view.
			_cs_ngui_top_bar.SetPosition( 0f, -1000f );
			_cs_ngui_side_bar.setPosition( 0f, -1000f);
			_5PokerMeau.setPosition( 0f, -1000f );
			_5PokerOtherMeau.setPosition(0f, -1000f);
			_main.transform.localPosition = new Vector3(-162.0f, -1000f, 0f);
			_other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
		}
	}
	#endregion
	
	#region cs_bonus_game event ( ref: cs_main )
	public override void setBonusGameInfo( int level , int play_bet, int[] rewardParams )
	{
		// The bonus UI is shown before the bonus component is initialised with the level, bet and
		// reward values.
		ShowBonusGame();
		_bonusGame.GetComponent<cs_BonusGameBase>().Init( level, play_bet, rewardParams, 100 );
	}
	#endregion
	
		
    #region 檢查網路斷開重新進入
    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        // Waits one frame so V_Start and the menus finish before the saved bet, AI mode and auto
        // spin are restored.
        yield return 1;

        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
			//退bet
			goBetNumber(reconnect_data.current_bet_index);

			if (_5PokerMeau.SelectMode != reconnect_data.five_poker_AI)
            {
                _5PokerMeau.setAIType(reconnect_data.five_poker_AI);
            }
			
            if (reconnect_data.autospin_switch)
            {
                cs_5Poker_control ctrl = cs_main.getInstance.getCs5Poker;
                if (ctrl != null)
                {
                    ctrl.autoSpinCount = reconnect_data.auto_spin_count;
                    _5PokerMeau.setAutoSpinCount(true, ctrl.autoSpinCount);
                    ctrl.AutoSpinSwitch = true;
                    ctrl.AutoSpinTimer = 0;
                    _5PokerMeau.SelectAuto = 1;
                    // isAutoSpin is set only when no spin is running, but Start is pressed either
                    // way.
                    if (!ctrl.isSpin) { ctrl.isAutoSpin = true; }
					cmdPressGameState();
                }
            }
			
            // Disabled afterwards so the saved session is applied only once.
            reconnect_data.DisableReConnect();
        }
    }
    #endregion
	
	#region 檢查自動轉略過訊息
    /// <summary>
    /// ID of the message whose skip coroutine is pending, or 0 when none is pending.
    /// </summary>
    private int _autoSpinSkipID = 0;
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {//-->enable: true(訊息出現), false(非訊息出現)

        // When a message goes away, the pending skip is cancelled only if it belongs to that
        // message. StopCoroutine by name works because the coroutine was started by name.
        if (!enable)
        {//--> 訊息消失
            
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;    //-->檢查到訊息出現, 則不用執行略過訊息協程
            }
            
            return;
        }
        
        //--> 訊息出現
        if (_autoSpinSkipID != 0)
        {//--> 與上個訊息之檢查略過訊息時間太相近
            // A newer message replaces any pending skip. A new one starts only when auto spin and
            // skipping are on and the skip time is above 0.
            StopCoroutine("callbackAutoSpinSkipMsg");
        }
        if (cs_main.getInstance.getCs5Poker.AutoSpinSwitch
            && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
            && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0f)
        {//--> 開啟自動轉略過訊息
            _autoSpinSkipID = _ID;
            StartCoroutine("callbackAutoSpinSkipMsg");
        }
    }

    /// <summary>
    /// 依據訊息種類 送出 DisplayEnd。
    /// </summary>
    /// <param name="SkipType">略過種類: 1.gameHomeFullScreen, 2.gameCoinReward, 3.googlePlayAPK, 4.pressStart, 9.nguiMessage</param>
    /// <param name="MsgTypeID">50.nguiMessageType, 60.cs5PokerStart, 61.gameHomeFullScreen, 62.googlePlayApk, 65.gameCoinReward</param>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        // All four checks must pass: matching ID, skip allowed for that type, the expected message
        // type, and a live message object. The object must also implement the auto-spin-skip
        // interface before it is closed and display end 0 is sent.
        if (_autoSpinSkipID == SkipType
            && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType]
            && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID
            && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            cs_ngui_message_autospinskip_interface checkMsgObj = null;
            checkMsgObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (checkMsgObj != null)
            {
                checkMsgObj.checkAutoSpinSkip();
                cs_net_sender_5Poker.getInstance.sendDisplayEnd(0);
                return true;
            }
        }
        return false;
    }
    
    private IEnumerator callbackAutoSpinSkipMsg()
    {
        // A zero or negative skip time cancels at once without waiting.
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0f)
        {
            _autoSpinSkipID = 0;
            yield break;
        }
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        // Settings are checked again after the wait, since auto spin or skipping may have been
        // turned off meanwhile.
        if (!cs_main.getInstance.getCs5Poker.AutoSpinSwitch
            || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        switch (_autoSpinSkipID)
        {
            case SpinSkipID.gameHomeFullScreen: checkAutoSpinSkipMessage(_autoSpinSkipID, 61); break;    //-->61.gameHomeFullScreen
            case SpinSkipID.gameCoinReward: checkAutoSpinSkipMessage(_autoSpinSkipID, 65); break;    //-->65.gameCoinReward
            case SpinSkipID.googlePlayAPK: checkAutoSpinSkipMessage(_autoSpinSkipID, 62); break;    //-->62.googlePlayApk
            case SpinSkipID.pressStart: checkAutoSpinSkipMessage(_autoSpinSkipID, 60); break;    //-->60.cs5PokerStart
            case SpinSkipID.nguiMessage: checkAutoSpinSkipMessage(_autoSpinSkipID, 50); break;    //-->50.nguiMessageType
        }
        // Cleared once handled, so a later "message gone" call does not try to stop this finished
        // coroutine.
        _autoSpinSkipID = 0;
    }
    #endregion
}
