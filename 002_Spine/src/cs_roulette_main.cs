/*
 * Sets up and runs the roulette game scene. Awake finds the main and other-game roots and creates
 * the NGUI menus and panels. It then creates one wheel per seat for six seats, with the local
 * player's wheel under `_roulette_game[0]` and the other five under slots 1 to 5, and loads the
 * bundle assets. Only after that does it register itself as the current process and as the static
 * instance. The betting methods edit the stakes and `BetNow` held on the shared roulette control
 * (`cs_main.getInstance.getCsRc`), and `onSpin` sends them to the server. Server callbacks such as
 * `setSpinInfo` and `initDisplayInfo` route results by seat id to the matching wheel manager, and
 * `V_Destroy` destroys the panels and clears the instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class cs_roulette_main : cs_proc_base
{
	/// <summary>
	/// Parents for the seat wheels: slot 0 holds the local player's wheel and slots 1 to 5 hold the
	/// other seats' wheels. Awake stops with an error unless there are exactly six.
	/// </summary>
	public UnityEngine.GameObject[] _roulette_game;
	/// <summary>
	/// Indexed by seat id (0 to 5), not by `_roulette_game` slot, so callbacks that carry a seat id
	/// reach the right wheel directly.
	/// </summary>
	private cs_roulette_manager[] _cs_roulette_manager;
	/// <summary>
	/// Picks the layout in `isGoOutsideScene`: true centres the main game and moves the other-game
	/// area off screen. It also gates the `testOther` coroutine in Update.
	/// </summary>
	private bool										_full;
	private cs_ngui_roulette_menu 					_cs_ngui_roulette_menu;
	private cs_ngui_roulette_other_menu				_cs_ngui_roulette_other_menu;
	private	PanelTopBarControl						_cs_ngui_top_bar;
	private cs_ngui_side_bar						_cs_ngui_side_bar;
    private cs_ngui_rename                          _cs_ngui_rename;
    private cs_ngui_InAppPurchase                   _cs_ngui_InAppPurchase;
    private cs_ngui_paytable_roulette				_cs_ngui_paytable;
    private cs_ngui_club                         _cs_ngui_club;
    private cs_ngui_login_type				    _cs_ngui_login_type;
	private cs_ngui_phone_login					_cs_ngui_phone_login;

	private GameObject 								_main;
	private GameObject 								_other_game;

	/// <summary>
	/// Set at the very end of Awake and cleared in `V_Destroy`, so `getInstance` returns null
	/// outside that window.
	/// </summary>
	private static cs_roulette_main					_instance = null;

	private bool testOtherFlag = false;

	public cs_roulette_main()
	{
	}
	
	// get / set------------------------------------------------------
	public cs_ngui_roulette_menu getNguiRouletteMenu { get { return _cs_ngui_roulette_menu; } }
	public cs_ngui_roulette_other_menu getNguiRouletteOtherMenu { get { return _cs_ngui_roulette_other_menu; } }
	public PanelTopBarControl getNguiTopBar { get { return _cs_ngui_top_bar; } }
	public cs_ngui_side_bar getNguiSideBar { get { return _cs_ngui_side_bar; } }
    public cs_ngui_rename getNguiRename { get { return _cs_ngui_rename; } }
    public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
    public cs_ngui_paytable_roulette getNguiPayTable { get { return _cs_ngui_paytable; } }
    public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }
    
    
    public static cs_roulette_main getInstance 
	{ 
		get 
		{
			// The null error is only logged in debug builds; callers still receive null either
			// way.
			if(_instance == null && GameConfig.DEBUG)
			{
				Debug.LogError("roulette main instance == null");
			}
			return _instance; 
		} 
	}
	// -----------------------------------------------------------------


	void Awake()
	{
		// Tweening is initialised before any panel is created; `V_Destroy` pauses and kills every
		// tween when the scene ends.
		Holoville.HOTween.HOTween.Init(true, true, true);

		_main				= GameObject.Find("roulette_main_game");
		MainGameScaleForceToOldSetting(_main);
		_other_game			= GameObject.Find("roulette_other_game");


		_cs_ngui_roulette_menu 		= new cs_ngui_roulette_menu();
		_cs_ngui_roulette_menu.create(DefNguiNameID.ROULETTE_MENU,true);

		_cs_ngui_roulette_other_menu 		= new cs_ngui_roulette_other_menu();
		_cs_ngui_roulette_other_menu.create(DefNguiNameID.ROULETTE_OTHER_MENU,true);

		// Assigning `transform.parent` keeps the world transform. The prefab's local position and
		// scale are therefore copied back afterwards so the mask sits where the prefab was
		// authored relative to its new parent.
		GameObject panelBack = _main.transform.Find("main_object").gameObject;
		string gameMain = "_prefab/sm2/inGame/main_roulette_mask";
		GameObject goMain = ResourcesBundleLoader.Load(gameMain)as GameObject;
		GameObject objMask = UnityEngine.Object.Instantiate( goMain ) as GameObject;
		objMask.transform.parent = panelBack.transform;
		objMask.transform.localPosition = goMain.transform.localPosition;
		objMask.transform.localScale = goMain.transform.localScale;

		string gameOtherMain = "_prefab/sm2/inGame/other_roulette_mask";
		GameObject goOtherMain = ResourcesBundleLoader.Load(gameOtherMain) as GameObject;
		GameObject objOtherMask = UnityEngine.Object.Instantiate (goOtherMain) as GameObject;
		objOtherMask.transform.parent = _other_game.transform;
		objOtherMask.transform.localPosition = goOtherMain.transform.localPosition;
		objOtherMask.transform.localScale = goOtherMain.transform.localScale;

		// Only the other seats' slots (1 to 5) are moved and shrunk; slot 0 keeps its layout. For
		// example, a local position of (10, 20, 0) becomes (11.5, 9, 0).
		for(int i=1;i<_roulette_game.Length;i++){
			Vector3 pos = _roulette_game [i].transform.localPosition;
			_roulette_game [i].transform.localPosition = new Vector3(pos.x+1.5f,pos.y-11f,pos.z);
			_roulette_game [i].transform.localScale = new Vector3(0.15f,0.18f,0.22f);
		}

		// On a count mismatch Awake returns here. The wheels, panels, asset loading and the
		// instance registration below are then all skipped.
		if(_roulette_game.Length != 6)
		{
			Debug.LogError("座位與物件數量不符合");
			return;
		}

		_cs_roulette_manager = new cs_roulette_manager[6];

		string paneGame = "_prefab/sm2/inGame/panel_roulette_kind";
		GameObject goPane = (GameObject)ResourcesBundleLoader.Load(paneGame);
		// Next free slot for a non-local seat, starting at 1. With the local player in seat 2:
		// seats 0 and 1 take slots 1 and 2, seat 2 takes slot 0, and seats 3 to 5 take slots 3 to
		// 5. The other menu is bound with `slot-1`, giving indices 0 to 4.
		int mangSeatID = 1;
		for (int seat_id = 0; seat_id < 6; seat_id++)
		{
			GameObject goRouletteGame = UnityEngine.Object.Instantiate( goPane ) as GameObject;
			if(seat_id == cs_player_self_data.getInstance.SeatID){
				goRouletteGame.transform.parent = _roulette_game [0].transform;
				if(GameConfig.DEBUG){
					Debug.Log ("Seat id/Mang id : " + seat_id + "/" + 0);
				}
			}else{
				goRouletteGame.transform.parent = _roulette_game [mangSeatID].transform;
				if(GameConfig.DEBUG){
					Debug.Log ("Seat id/Mang id : " + seat_id + "/" + mangSeatID);
				}
				_cs_ngui_roulette_other_menu.bindFromSeatID (seat_id, mangSeatID-1);
				mangSeatID++;
			}
			// Set after parenting for the same reason as the masks: reparenting kept world values,
			// so the prefab's local ones are restored.
			goRouletteGame.transform.localScale = goPane.transform.localScale;
			goRouletteGame.transform.localPosition = goPane.transform.localPosition;
			
			// Each wheel learns its seat id so that `isPlayer` can compare it against the local
			// player's seat.
			_cs_roulette_manager[seat_id] = goRouletteGame.GetComponent<cs_roulette_manager>();
			_cs_roulette_manager[seat_id].bindRoulettePrizeManager();
			_cs_roulette_manager[seat_id].seatID = seat_id;
		}
		
		_cs_ngui_top_bar = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show();
		
		_cs_ngui_side_bar = new cs_ngui_side_bar(true);
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR,true);
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
		 
		// Login_Type Panel
		_cs_ngui_login_type = new cs_ngui_login_type(true);
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE,true);
		
		// Phone_Login Panel
		_cs_ngui_phone_login = new cs_ngui_phone_login(true);
		_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN,true);
		// A login on the phone panel is forwarded to `cs_main.HandleBind`.
		_cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);
        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);
        // ---------------------------------------------------------------------

        loadPatchData();
		
		// Registration happens last, so other code only sees this scene once Awake has completed.
		cs_main.getInstance.getPM.objProcNow = this;
		_instance = gameObject.GetComponent<cs_roulette_main>();

	}
	
	protected override void V_Start () 
	{
		cs_player_self_data.getInstance.canGetDayReward = false;

		cs_main cs_m = cs_main.getInstance;

		cs_m.getCsAudioM.playBGMusic(3);
		// Play starts with the chip at the room's lowest bet.
		goMinStake();

		if(cs_main.getInstance == null)
		{
			Debug.LogError("cs_main is null");
		}

		// --------
		
		for(Int32 i=0; i<6; ++i)
		{
			uint net_id  = cs_m.getCsRc.getNetIdFromSeatId[i];
			if(net_id == cs_player_self_data.getInstance.net_id)
			{
				cs_player_self_data self_data = cs_player_self_data.getInstance;
				ArrayList _list = new ArrayList()
				{
					self_data.net_id,
										self_data.full_show_info.main_level,
					0
				};
				// Event 1000 carries net id, main level and 0; event 1001 below carries net id and
				// money.
				PlayInfoSubject.Instance.SubjectNotify(1000, _list);
				
				_list = new ArrayList()
				{
					self_data.net_id,
					self_data.full_show_info.money
					
				};
				PlayInfoSubject.Instance.SubjectNotify(1001, _list);
			}
			else
			{
				if(net_id != 0 )
				{
					// The seat id is resolved again from the net id, and a result of -1 means no
					// seat was found, so nothing is announced.
					int _seat_id = cs_m.getCsRc.getSeatIdFromNetId(net_id);
					if(_seat_id != -1)
					{
						ArrayList _list = new ArrayList()
						{
							net_id, // unit
							_seat_id 
						};
						InGameTableSubject.Instance.SubjectNotify(1000,_list);
					}
				}
			}
		}



	}

	void OnEnable()
	{
		int seat_id = cs_player_self_data.getInstance.SeatID;
		if(seat_id >= 0 && seat_id < 6)
		{
		}
	}

	protected override void V_Destroy()
	{
		cs_main.getInstance.getCsRc.selfStandUp();
		
		_cs_ngui_roulette_menu.destroy();
		_cs_ngui_roulette_other_menu.destroy ();
		
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        _cs_ngui_paytable.destroy();
        _cs_ngui_club.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();

        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();

		Holoville.HOTween.HOTween.Pause();
		Holoville.HOTween.HOTween.Kill();
		cs_main.getInstance.getActivityMng.DestoryActivityUI();

		_instance = null;
		
		if(GameConfig.DEBUG) 
			Debug.Log("in game was destroyed");
	}

	void Update()
	{
		if(testOtherFlag && !_full)
		{
			StartCoroutine("testOther");
		}

        // The club panel has no update loop of its own here, so it is ticked once per frame from
        // this component.
        if (_cs_ngui_club != null) _cs_ngui_club.Update();
	}

	void FixedUpdate()
	{
		// Forwards the physics-rate tick to the activity manager.
		cs_main.getInstance.getActivityMng.FixedUpdate ();
	}
	
	public void onSpin(bool auto)
	{
		// Every staked area is bet at the chip value, then the bets are closed and the wheel spins.
		cs_roulette_control rc = cs_main.getInstance.getCsRc;
		// Each area with a positive stake count is sent as count times `BetNow`. For example,
		// `Stakes[1] = 2` with `BetNow = 100` sends `SendBet(1, 200)`. Zero areas are not sent,
		// and the finish-bet action then closes betting. The stakes array is not cleared here.
		for (int area = 0; area < rc.Stakes.Length; area++)
		{
			if (rc.Stakes[area] > 0)
				cs_net_sender_roulette.getInstance.SendBet((uint)area, (uint)(rc.Stakes[area] * rc.BetNow));
		}
		cs_net_sender_roulette.getInstance.SendAction(DefRoulette.RT_ACT_TYPE_FINISH_BET, 0, 0);
	}


	public void OnGetMoney(double fGetMoney, int cBigWinType)
	{
		// Only an exact zero win plays the lose sound; any other amount goes straight to the score
		// update.
		if (fGetMoney == 0)
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose");

		ArrayList parms = new ArrayList();
		parms.Add(cs_player_self_data.getInstance.SeatID);
		parms.Add(fGetMoney);
		// Listeners receive the local player's seat id and the amount won.
		GameStateSubject.Instance.SubjectNotify((int)FResultEvent.CallClientDirective.MainScoreUpdate, parms);
	}
    
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int nSeat)
    {
        
    }

    public void upBetNumber() { 
		int seat_id = cs_player_self_data.getInstance.SeatID;
		// The local wheel is reset before the chip value changes.
		_cs_roulette_manager[seat_id].initRouletteState();
		// The chip steps by tens from the room's minimum bet to its maximum, then starts again.
		cs_roulette_control rc = cs_main.getInstance.getCsRc;
		cs_roulette_game_info room = rc.RoomInfo;
		// With min 10 and max 1000 the chip goes 10 → 100 → 1000 → 10, because 10000 exceeds the
		// max. A value below the minimum also falls back to the minimum. With max 500 the chip
		// cycles 10 → 100 → 10, so the max itself is never reached.
		rc.BetNow = (rc.BetNow < room.dwMinBet || rc.BetNow * 10 > room.dwMaxBet) ? room.dwMinBet : rc.BetNow * 10;
	}
	
	public void goBetNumber(int targetBet) {
		int seat_id = cs_player_self_data.getInstance.SeatID;
		_cs_roulette_manager[seat_id].initRouletteState();
		cs_roulette_game_info room = cs_main.getInstance.getCsRc.RoomInfo;
		// The request is clamped to the room's range, so a target of 5 in a room with a minimum of
		// 10 becomes 10.
		cs_main.getInstance.getCsRc.BetNow = Mathf.Clamp(targetBet, room.dwMinBet, room.dwMaxBet);
	}
	
	public void ChangeBestBet()
	{
		
	}

	public void setStakeNum(int id, int stake)
	{
		// The stakes array is written in place on the shared control, so `onSpin` sees the change.
		// `id` must be a valid area index.
		int[] stakes = cs_main.getInstance.getCsRc.Stakes;
		stakes[id] = stake;
	}

	public void upStakeNum(int id)
	{
		int[] stakes = cs_main.getInstance.getCsRc.Stakes;
		// Adds one unit; `onSpin` later multiplies the count by `BetNow`.
		setStakeNum(id, stakes[id] + 1);
	}

	public void goMaxStake() { 
		// Unlike `upBetNumber`, this does not reset the wheel state.
		cs_main.getInstance.getCsRc.BetNow = cs_main.getInstance.getCsRc.RoomInfo.dwMaxBet;
	}
	
	public void goMinStake() { 
		cs_main.getInstance.getCsRc.BetNow = cs_main.getInstance.getCsRc.RoomInfo.dwMinBet;
	}

	public void danceRoulette()
	{

	}

	private void loadPatchData()
	{
		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;		
				
		// Without an asset manager nothing is loaded, and the paytable panel is not created
		// either.
		if (am != null)
        {
			// The background is instantiated under the roulette menu's panel before
			// `initBackground` runs on the menu.
			GameObject _obj_background		= am.GameBundle.GetGameObject(RouletteRequest.Key.background.ToString());
			GameObject backGround			= UnityEngine.Object.Instantiate( _obj_background ) as GameObject;
            backGround.transform.parent = _cs_ngui_roulette_menu.panelGameObj.transform;
			backGround.transform.localScale = _obj_background.transform.localScale;
			backGround.transform.localPosition = _obj_background.transform.localPosition;
			_cs_ngui_roulette_menu.initBackground ();

			// The prize object is left unparented and named `prize_object` so that
			// `cs_roulette_prize_manager.InitPrizePos` can find it with `GameObject.Find`.
			GameObject _obj_prize			= am.GameBundle.GetGameObject(RouletteRequest.Key.prize.ToString());
			GameObject objectPrize			= UnityEngine.Object.Instantiate( _obj_prize ) as GameObject;
			objectPrize.transform.localScale = new Vector3(1f,1f,1f);
			objectPrize.transform.localPosition = new Vector3(0f,0f,0f);
			objectPrize.transform.name = "prize_object";

			GameObject _obj_plate			= am.GameBundle.GetGameObject(RouletteRequest.Key.plate.ToString());
			// `_roulette_game.Length` is 6 by this point, matching the size of the manager array.
			for(int l=0; l<_roulette_game.Length; l++){
				_cs_roulette_manager[l].initPlate(_obj_plate);
			}

			cs_main.getInstance.getCsAudioM.loadPatchData(am.GameBundle.GetGameObject(RouletteRequest.Key.patch_music.ToString()));

			_cs_ngui_paytable = new cs_ngui_paytable_roulette ("paytable/panel_paytable_roulette");
			_cs_ngui_paytable.create(DefNguiNameID.PAYTABLE,true);
			_cs_ngui_paytable.creatContent ();

			// The bundle buffer is cleared only after every object needed from it has been
			// fetched.
			am.clearBuffer();
			
		}

    }

    public void showPaytable()
    {
        _cs_ngui_paytable.Show();
    }

    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG) Debug.Log("從遊戲聽切換server : LOGIN OK");

        // Login is re-sent on reconnect; only when the pending scene is `_Lobby` does it switch to
        // `loadScene`.
        cs_net_sender.getInstance.sendLogin();

        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }

    public override void onSvrConnectClose(bool is_client_drive)
    {
    }

    public override void initDisplayInfo(int seat_id)
    {
		// The seat id indexes the manager array directly, so it must be 0 to 5.
		_cs_roulette_manager[seat_id].initRouletteState ();
    }

	public override void setSpinInfo(int seat_id,cs_roulette_income roulette_income, long getMoney = -1)
	{
		//set self seat_id
		if(seat_id == -1)
		{
			seat_id = cs_player_self_data.getInstance.SeatID;
		}
		else if(getMoney != -1)
		{
			OnOtherGetMoney(getMoney, 0, seat_id);
		}

		//set self data info
		if (seat_id == cs_player_self_data.getInstance.SeatID) 
		{
			// The player's own wheel runs to the winning number.
			_cs_roulette_manager[seat_id].runRoulette(cs_main.getInstance.getCsRc.WinNumber);
		}
	}

    public override void isGoOutsideScene(bool display)
    {
        // When shown, the main game is centred at y -65 in full mode, or placed at x -162 next to
        // the other games. When hidden, everything moves to y -1000, off screen.
        if (display)
        {
            _cs_ngui_top_bar.SetPosition(000, 000);
            _cs_ngui_roulette_menu.setPosition(0000, 0000);
			if (_full) 
			{
				_cs_ngui_roulette_other_menu.setPosition (0, -1000);
				_main.transform.localPosition = new Vector3(0,-65,0);
				_other_game.transform.localPosition = new Vector3 (0, -1000, 0);
			}
			else
			{
				_cs_ngui_roulette_other_menu.setPosition (0, 0);
				_main.transform.localPosition = new Vector3(-162,0,0);
				_other_game.transform.localPosition = new Vector3 (0, 0, 0);
			}
        }
        else
        {
            _cs_ngui_top_bar.SetPosition(000, -1000);
            _cs_ngui_roulette_menu.setPosition(0000, -1000);
			_cs_ngui_roulette_other_menu.setPosition (0000, -1000);
			_main.transform.localPosition = new Vector3(-162,-1000,0);
			_other_game.transform.localPosition = new Vector3 (0, -1000, 0);
        }
    }
}
