/*
 * Runs the game lobby scene as a Unity component. Awake loads the lobby theme and builds the lobby
 * panels. V_Start then sends the server requests for table lists, jackpots, bonuses and news, and
 * sends the player back to where they were. V_Destroy tears the same panels down and tells the
 * server the lobby is being left. Update and FixedUpdate tick the panels that need it and count
 * fixed steps to re-request jackpots, pace the daily reward animation and re-query gifts. Screens
 * and server replies are tied together mostly through subject notifications with numeric kinds,
 * and a static instance lets other code reach the panels through the getters.
 */
using Holoville.HOTween;
using System.Collections;

public class cs_lobby_main : cs_proc_base
{
	public UnityEngine.GameObject	PointLobbyTheme;

	/// <summary>
	/// Static handle that Awake publishes only after all panels exist and V_Destroy resets to null,
	/// so getInstance returns null before Awake finishes and after the lobby is destroyed.
	/// </summary>
	private static cs_lobby_main	_instance = null;
	private PanelTournamentMenuControl _cs_ngui_tournament_lobby;								// 錦標賽菜單
	private PanelMainSelectTableControl _cs_ngui_select_table;									// 主選單
	private cs_ngui_select_table2	_cs_ngui_select_table2;
	private cs_ngui_select_table_mnpl _cs_ngui_select_table_mnpl;
	private cs_ngui_select_table_fh2 _cs_ngui_select_table_fh2;
	private cs_ngui_paytable		_cs_ngui_paytable_mnpl;
	private PanelTopBarControl		_cs_ngui_top_bar;
	private PanelBottomBarControl	_bottomBarControl;
	private cs_ngui_day_reward		_cs_ngui_day_reward;
	private cs_ngui_rename			_cs_ngui_rename;
	private cs_ngui_InAppPurchase	_cs_ngui_InAppPurchase;
	private cs_ngui_gift_and_friend	_cs_ngui_gift_and_friend;
	private PanelNewsControl		_cs_ngui_news;
	private cs_ngui_club			_cs_ngui_club;
	/// <summary>
	/// Latch for the one-time social setup in Update; V_Start resets it to false, and Update sets
	/// it once the social service reports available.
	/// </summary>
	private bool					_is_sns_init;
	/// <summary>
	/// Counts FixedUpdate steps toward the next jackpot re-request; goes back to 0 when it reaches
	/// 250.
	/// </summary>
	private int						_ping_jp_timer;
	private cs_ngui_bingo_lobby 	_cs_ngui_bingo_lobby;					// 大廳介面, 賓果入口(mjbingo)
	private cs_ngui_side_bar		_cs_ngui_side_bar;						// 側邊bar
	private cs_ngui_login_type _cs_ngui_login_type;
	private cs_ngui_phone_login _cs_ngui_phone_login;
	private cs_ngui_chat _cs_ngui_chat;								// 聊天室, made on first use

	/// <summary>
	/// Decided once in Awake; it gates the creation, per-frame Update and destruction of the
	/// tournament panel, which stays null when this is false.
	/// </summary>
	private bool _isTournamentOpen;

	public PanelTournamentMenuControl getNguiTournamentLobby
	{ get { return _cs_ngui_tournament_lobby; } }

	public PanelMainSelectTableControl getNguiSelectTable
	{ get { return _cs_ngui_select_table; } }

	public cs_ngui_select_table2 getNguiSelectTable2
	{ get { return _cs_ngui_select_table2; } }

	public cs_ngui_select_table_mnpl getNguiSelectTableMnpl
	{ get { return _cs_ngui_select_table_mnpl; } }

	public cs_ngui_select_table_fh2 getNguiSelectTableFH2
	{ get { return _cs_ngui_select_table_fh2; } }

	public cs_ngui_paytable getNguiPayTableMnpl
	{ get { return _cs_ngui_paytable_mnpl; } }

	public PanelTopBarControl getNguiTopBar
	{ get { return _cs_ngui_top_bar; } }

	public cs_ngui_day_reward getNguiDayReward
	{ get { return _cs_ngui_day_reward; } }

	public cs_ngui_rename getNguiRename
	{ get { return _cs_ngui_rename; } }

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{ get { return _cs_ngui_InAppPurchase; } }

	public cs_ngui_gift_and_friend getNguiGiftAndFriend
	{ get { return _cs_ngui_gift_and_friend; } }

	public PanelNewsControl getNguiNews
	{ get { return _cs_ngui_news; } }
		
	public cs_ngui_club getNguiClub
	{ get { return _cs_ngui_club; } }

	public cs_ngui_bingo_lobby getNguiBingoLobby
	{ get { return _cs_ngui_bingo_lobby; } }

	public static cs_lobby_main getInstance
	{
		get {
			// Only debug builds log a null lookup; other builds return null silently.
			if (_instance == null && GameConfig.DEBUG)
				UnityEngine.Debug.LogError("cs_lobby_main instance == null");
			return _instance;
		}
	}
	
	public static bool IsInstance
	{
		// Lets callers test for a live lobby without triggering the debug error that getInstance
		// logs.
		get { return (_instance == null) ? false : true; }
	}
	
	/*-------------------------------------------------------------------------*/
    
    private void Awake() {
		// load lobby theme
		UnityEngine.GameObject lobby_asset = cs_main.getInstance.getCsAM.getUIAssetbundle(
				cs_xml_data.getInstance.getThemesData("_lobby_theme").getFileName);
		// If the theme asset bundle is missing, no theme object is added and no lobby audio patch
		// is loaded; the rest of Awake still runs.
		if (lobby_asset != null) {
			UnityEngine.GameObject lobby_theme = PointLobbyTheme.ExAddChild(lobby_asset, true);
			// The audio patch is read from the instantiated theme and is released by
			// unloadPatchDataLobby in V_Destroy.
			cs_main.getInstance.getCsAudioM.loadPatchDataLobby(lobby_theme);
		}

        // The tournament opens only when the build-time flag is on and the XML data also reports
        // it open.
        if (GameConfig.TOURNAMENT_LOBBY && (cs_xml_data.getInstance.isTournamentOpen()))
        {
            _isTournamentOpen = true;
        }

        // 錦標賽選單(必須在main table前面(show orz))
        if (_isTournamentOpen == true)
        {
            _cs_ngui_tournament_lobby = new PanelTournamentMenuControl();
            _cs_ngui_tournament_lobby.Create();
        }


        // 主選單
        _cs_ngui_select_table = new PanelMainSelectTableControl();
		// Only the main table, top bar and bottom bar get an explicit Show here; the other panels
		// are only created.
		_cs_ngui_select_table.Create().Show();

		// 拉霸選單
		_cs_ngui_select_table2 = new cs_ngui_select_table2();
		_cs_ngui_select_table2.create(DefNguiNameID.SELECT_TABLE2, true);
		// 強手快打選單
		_cs_ngui_select_table_mnpl = new cs_ngui_select_table_mnpl();
		_cs_ngui_select_table_mnpl.create(DefNguiNameID.MONOPOLY_LOBBY, false);
		_cs_ngui_paytable_mnpl = new cs_ngui_paytable("panel_paytable", true);
		_cs_ngui_paytable_mnpl.create(DefNguiNameID.PAYTABLE, false);
		// 捕魚機選單
		_cs_ngui_select_table_fh2 = new cs_ngui_select_table_fh2();
		_cs_ngui_select_table_fh2.create(DefNguiNameID.FISHHUNTER2_LOBBY, false);

		// 每日獎勵表
		_cs_ngui_day_reward = new cs_ngui_day_reward();

		// top bar
		_cs_ngui_top_bar = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show();

		_bottomBarControl = new PanelBottomBarControl();
		_bottomBarControl.Create().Show();
		// 暱稱修改方塊
		_cs_ngui_rename = new cs_ngui_rename();
		_cs_ngui_rename.create(DefNguiNameID.RENAME, false);
		// 儲值
		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
		// 禮物和朋友
		_cs_ngui_gift_and_friend = new cs_ngui_gift_and_friend();
		_cs_ngui_gift_and_friend.create(DefNguiNameID.GIFT_AND_FRIEND, true);
		// 最新訊息與活動
		_cs_ngui_news = new PanelNewsControl(new UnityEngine.Vector3(0, 268f, 0), UnityEngine.Vector3.one);
		_cs_ngui_news.Create();
		// 快樂俱樂部
		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB, true);

		// 更改現在處理的proc
		cs_main.getInstance.getPM.objProcNow = this;
		
		// 賓果大廳
		_cs_ngui_bingo_lobby = new cs_ngui_bingo_lobby();
		_cs_ngui_bingo_lobby.create(DefNguiNameID.BINGO_LOBBY, true);
		// 側邊bar
		_cs_ngui_side_bar = new cs_ngui_side_bar(false);
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
		// Hands the side bar to the shared side bar manager, so code outside the lobby reaches
		// this same instance.
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
		// 登入時選擇的社群平台
		_cs_ngui_login_type = new cs_ngui_login_type(true);
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

        //簡訊登入
		_cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        // Phone login results are routed to cs_main.HandleBind.
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        // Assigned last, so anything that reaches getInstance during the panel creation above gets
        // null.
        _instance = gameObject.GetComponent<cs_lobby_main>();
	}

    protected override void V_Start() {
		// 清除refence型態且沒有被使用的動畫,暫停動畫
		HOTween.Pause();
		HOTween.Kill();

		// 進離開大廳
		cs_net_sender.getInstance.sendClientAction(61, 1, 0);
		
		// 清除tournament資料並設定componentsonly
		cs_main.getInstance.getTournamentData.IsGetInfoOnly = true;
		
		////////////////
		// 取得所有遊戲桌列表
		uint localT = (uint)cs_player_self_data.getInstance.GetLocaleTempo();
		// Each call asks for one game's table list in area 1 with bet 0. Most pass the player's
		// locale tempo, while games 5 and 4 pass a fixed tempo of 2, and game 23 is asked twice,
		// with tempos 2 and 3. Requests are dropped while offline.
		showGameTableListWindow(3, 1, localT, 0);
		showGameTableListWindow(10, 1, localT, 0);
		showGameTableListWindow(13, 1, localT, 0);
		showGameTableListWindow(7, 1, localT, 0);
		showGameTableListWindow(8, 1, localT, 0);
		showGameTableListWindow(5, 1, 2, 0);
		showGameTableListWindow(4, 1, 2, 0);
		showGameTableListWindow(9, 1, localT, 0);
		showGameTableListWindow(12, 1, localT, 0);
		showGameTableListWindow(14, 1, localT, 0);
		showGameTableListWindow(17, 1, localT, 0);
		showGameTableListWindow(18, 1, localT, 0);
		// Jackpot info for game 18 is asked for with both 1 and 2; the FixedUpdate ping repeats
		// the same pair.
		cs_net_sender.getInstance.sendJackpotInfo(18, 1);
		cs_net_sender.getInstance.sendJackpotInfo(18, 2);
		showGameTableListWindow(23, 1, 2, 0);
		showGameTableListWindow(23, 1, 3, 0);
		showGameTableListWindow(24, 1, localT, 0);
		showGameTableListWindow(25, 1, localT, 0);
		// 離開水果賽馬房間並要求賽馬大廳桌列表
		cs_net_sender.getInstance.sendClientAction(60, 0, 0);
		cs_main.getInstance.getCsHorseRacing.IsFromLobby = true;
		// MJBingo桌是否開啟
		cs_net_sender_mjbingo.getInstance.sendMJBingoIsOpen();
        //象棋麻將新房 送1號房JP
        showGameTableListWindow(21, 1, localT, 0);
        cs_net_sender.getInstance.sendJackpotInfo(21, 1);
		// 象棋麻將桌是否開啟
		cs_net_sender_xiangqimj.getInstance.SendIsOpen();

		// CBRemainSec is also the value Update reads every frame to drive the CollectBonusSubject
		// countdown.
		cs_main.getInstance.setRemainSec(cs_main.getInstance.CBRemainSec);
		
		// 請求進遊戲紅利獎勵
		cs_net_sender.getInstance.sendClientAction(
		    50, 1, 3);
		cs_net_sender.getInstance.sendClientAction(
		    50, 2, 3);
		cs_net_sender.getInstance.sendClientAction(
		    50, 3, 3);
		// 進入到遊戲大廳,移除遊戲內的漲錢處理
		cs_net_sender.getInstance.sendClientAction(
		    52, 0, 0);
		// 進遊戲請求對戰版推廣資訊
		cs_net_sender.getInstance.sendClientAction(
		    62, 2, 0);
		
		cs_net_sender.getInstance.sendClientAction(65, 0, 0);
		cs_net_sender.getInstance.sendClientAction(63, 2, 0);
		cs_net_sender.getInstance.sendNewsAction(1, 0); 										// 最新訊息與活動請求
		
		// This is the same locale-tempo jackpot request that FixedUpdate repeats every 250 steps.
		cs_net_sender.getInstance.sendJackpotInfo(3,
		                                          cs_player_self_data.getInstance.GetLocaleTempo());
		
		cs_player_self_data player_self = cs_player_self_data.getInstance;
		// The gift query is sent here only once lobby entry has finished; otherwise the first
		// query comes from the FixedUpdate gift counter after 2000 steps with the gift panel
		// hidden.
		if (cs_player_self_data.getInstance.isFinishEnterLobby)
			cs_main.getInstance.getCsGy.sendQueryGift();										// 送出請求禮物資訊
		// 顯示個人資料
		ArrayList arrayList = new ArrayList();
		arrayList.Add(player_self.net_id);														// int net_id;
		arrayList.Add(player_self.full_show_info.main_level);
		arrayList.Add(0);
		// Notice 1000 carries net_id, main level and a trailing 0, and notice 1001 below carries
		// net_id then money; listeners read the values by position, so the order matters.
		PlayInfoSubject.Instance.SubjectNotify(1000, arrayList);
		
		arrayList = new ArrayList();
		arrayList.Add(player_self.net_id);														// int net_id;
		arrayList.Add(player_self.full_show_info.money);										// long money;
		PlayInfoSubject.Instance.SubjectNotify(1001, arrayList);

		// First machine jackpot request; FixedUpdate repeats it with every jackpot ping.
		sendMachineJackpotInfo();
		cs_main.getInstance.HandlePlayerComeInGame();               							// 玩家進入遊戲事件
        
		_is_sns_init = false;																	// 正常來說應該等到玩家本身資料到齊之後才設定這個值為true才對
		// Starting from 0 means the first repeat ping comes 250 fixed steps after start, on top of
		// the requests just sent.
		_ping_jp_timer = 0;

		// 檢查踢出房間的訊息
		CheckKickMsg();
		// 檢查goto
		CheckGoto();
		// 要求場次訊息
		cs_net_sender.getInstance.sendClientAction(
		    35, 0, 1);
		// 重開遊戲要求進上次遊戲
		cs_main.getInstance.getReConnectData.tryEnterLastGame();

		//非新會員、下線且已開啟系統，發送Club邀請要求
		if (cs_main.getInstance.getCC.isSystemOpen && !cs_main.getInstance.getCC.hasClub)
			cs_net_sender.getInstance.sendGetClubInvitation();
	}
	
	private void OnEnable() {
        // Runs on every enable, not only the first, so the lobby music restarts and asset
        // downloading continues each time the lobby object is reactivated.
        cs_main.getInstance.getCsAudioM.playBGMusic(2);

        if (GameConfig.DEBUG)
			UnityEngine.Debug.LogError("_____________________________________lobby OnEnable!!!!!!!!!!!!!!!");

		cs_main.getInstance.getCsAM.downloadContinue();
	}
	
    protected override void V_Destroy() {

        // Tears down the panels built in Awake. The tournament panel is guarded by the same flag
        // that gated its creation, and chat by a null check, since chat is only built on first
        // use.
        _cs_ngui_day_reward.destroy();
        _cs_ngui_select_table.Destroy();
        _cs_ngui_select_table2.destroy();
		_cs_ngui_select_table_mnpl.destroy();
		_cs_ngui_paytable_mnpl.destroy();
		_cs_ngui_select_table_fh2.destroy();
        _cs_ngui_top_bar.Destroy();
        _bottomBarControl.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();

        _cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_bingo_lobby.destroy();

        if (_isTournamentOpen)
        {
            _cs_ngui_tournament_lobby.destroy();
        }


		_cs_ngui_gift_and_friend.destroy();
		_cs_ngui_news.destroy();
		_cs_ngui_club.destroy();
		if (_cs_ngui_chat != null)
			_cs_ngui_chat.destroy();
        // Releases the audio patch that Awake loaded from the theme.
        cs_main.getInstance.getCsAudioM.unloadPatchDataLobby();
		cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		// 送出離開大廳要求	
		if (cs_net_sender.getInstance.isNetConnected()) {
            // The false form of the table list request acts as the leave-lobby message, and it is
            // skipped when offline.
            cs_net_sender.getInstance.sendRequestGameTableList(false, 0, 0, 0, 0);
		}

        cs_main.getInstance.getActivityMng.DestoryActivityUI();

		// Cleared after teardown so IsInstance reports false and getInstance returns null from
		// here on.
		_instance = null;
		if (GameConfig.DEBUG)
			UnityEngine.Debug.Log("lobby was destroyed");
	}
	
	// Update is called once per frame
    void Update() {
		// Runs once per V_Start. When the social service becomes available, SNS notice 1000 is
		// sent and, if allowed, the daily reward is collected; clearing canGetDayReward stops a
		// second collect request.
		if (!_is_sns_init && cs_main.getInstance.getCsGs.isAvaliable()) {
			_is_sns_init = true;
			SNSInfoSubject.Instance.SubjectNotify(1000, null);

			if (cs_player_self_data.getInstance.canGetDayReward) {
				if (GameConfig.DEBUG)
					UnityEngine.Debug.Log("send 領取每日獎勵的要求");
				cs_net_sender.getInstance.sendCollectDayReward();			// 送出領取每日獎勵的請求
				cs_player_self_data.getInstance.canGetDayReward = false;	
			}
		}
		
		// Sent every frame: zero or negative seconds send notice 1001, otherwise notice 1000
		// carries the time text built from the seconds (a remaining 90 goes through
		// getTimeFromSec(90)).
		int sec = cs_main.getInstance.CBRemainSec;
		if (sec <= 0)
			CollectBonusSubject.Instance.SubjectNotify(
				1001, null);
		else {
			ArrayList arrayList = new ArrayList();
			arrayList.Add(GMethod.getTimeFromSec(sec));
			CollectBonusSubject.Instance.SubjectNotify(
				1000, arrayList);
		}

        if (_isTournamentOpen)
        {
            _cs_ngui_tournament_lobby.Update();
        }

		if (_cs_ngui_club != null)
			_cs_ngui_club.Update();

		if (_cs_ngui_chat != null)
			_cs_ngui_chat.Update();
		
		if (_cs_ngui_bingo_lobby != null) {
			_cs_ngui_bingo_lobby.Update();
		}
		// While bingo is open and machine 60000 is in OPEN_MACHINE, notice 1003 with that id is
		// sent every frame.
		if (cs_xml_data.getInstance.isBingoOpen() && DefOtherGame.OPEN_MACHINE.Contains(60000)) {
			ArrayList arrayList = new ArrayList();
			arrayList.Add(60000);
			LobbyTableSubject.Instance.SubjectNotify(1003, arrayList);
		}
		// Called without a null check because Awake always creates this panel.
		_cs_ngui_select_table_mnpl.Update();
		// The union battle pick message is checked every frame, except for a new character.
		if (!cs_main.getInstance.isNewChar) {
			ShowUnionsbattleCardInformation();
		}
	}

	private void FixedUpdate() {
		if (_cs_ngui_chat != null)
			_cs_ngui_chat.FixedUpdate();

		// jp ping
		if (_ping_jp_timer < 250) {
			++_ping_jp_timer;
			if (_ping_jp_timer >= 250) {
				cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GetLocaleTempo());
				cs_net_sender.getInstance.sendJackpotInfo(18, 1);
				cs_net_sender.getInstance.sendJackpotInfo(18, 2);
				cs_net_sender.getInstance.sendJackpotInfo(21, 1);
				sendMachineJackpotInfo();
				_ping_jp_timer = 0;
			}
		}
		
		// 每日獎勵
		switch (_cs_ngui_day_reward.state) {
		case 1: break;
		case 2:
			if (_cs_ngui_day_reward.frame < 50) {
				++_cs_ngui_day_reward.frame;
				if (_cs_ngui_day_reward.frame >= 50) {
					if (GameConfig.DEBUG)
						UnityEngine.Debug.Log("PickedFinish");
					_cs_ngui_day_reward.showAllItem();
				}
			}
			break;
		case 3:
			if (_cs_ngui_day_reward.frame < 75) {
				++_cs_ngui_day_reward.frame;
				if (_cs_ngui_day_reward.frame >= 75) {
					if (GameConfig.DEBUG)
						UnityEngine.Debug.Log("GotoNext");
					_cs_ngui_day_reward.changeLevel(2);
				}
			}
			break;
		}
		
		// The gift counter advances only while the gift panel is hidden and holds its value while
		// the panel is open; at 2000 steps (40 s at the default fixed step) it queries gifts and
		// restarts at 0.
		if (!_cs_ngui_gift_and_friend.IsVisiable() &&	// 如果禮物和朋友已經開啟了,就不需要重複請求
		    _cs_ngui_gift_and_friend.QueryFrame < 2000) {
			++_cs_ngui_gift_and_friend.QueryFrame;
			if (_cs_ngui_gift_and_friend.QueryFrame >= 2000) {
				cs_main.getInstance.getCsGy.sendQueryGift();											// 持續送出請求禮物資訊
				_cs_ngui_gift_and_friend.QueryFrame = 0;
			}
		}

		cs_main.getInstance.getActivityMng.FixedUpdate();
	}

    /// <summary>
    /// Opens the friends menu (the same notice the bottom bar's friend button sends).
    /// </summary>
    public void showSNSBar()
    {
        SNSInfoSubject.Instance.SubjectNotify(SNSInfoSubject.NotifyKind_ShowFriendsMenu, null);
    }

    /// <summary>
    /// The chat room screen; the lobby builds it the first time it is asked for.
    /// </summary>
    public cs_ngui_chat getNguiChat
    {
        get
        {
            if (_cs_ngui_chat == null)
            {
                _cs_ngui_chat = new cs_ngui_chat();
                // Both create and doCreate(true) run only on the first access; later calls return
                // the same panel.
                _cs_ngui_chat.create(DefNguiNameID.CHAT, false);
                _cs_ngui_chat.doCreate(true);
            }
            return _cs_ngui_chat;
        }
    }

    public void showChat()
    {
        // Going through the getter builds the chat panel if needed before making it visible.
        getNguiChat.visible = true;
    }

    public void ShowTournamentMenu()
    {
        // Does nothing when tournaments are closed, since the tournament panel was never created.
        if (_isTournamentOpen == false)
            return;

        LobbyTableSubject.Instance.SubjectNotify(1012, null);
    }

    /// <summary>
    /// After a server switch from the lobby, logs in again and starts the loader scene that matches
    /// next_scene. Most in-game scenes share loadSceneWithAssetbundle, a few have their own loader,
    /// MJBingo uses plain loadScene, and a scene name not listed here starts nothing.
    /// </summary>
    public override void onSvrConnectSuccess() {
		if (GameConfig.DEBUG)
			UnityEngine.Debug.Log("從大廳切換server : LOGIN OK");

		// 送出登入
		cs_net_sender.getInstance.sendLogin();
		
		// 根據要進的場景作調整
		if (cs_main.getInstance.getPM.next_scene.Equals("_InGame"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameMatch3"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameDiamondStardust"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGamePaylineMag"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameMario"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameNineSquare"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameSuperEight"))
			cs_main.getInstance.getPM.runScene("loadSuperEightSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameBlackjack"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameRoulette"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGame5Poker"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGamePachiSlot"))
			cs_main.getInstance.getPM.runScene("loadPachislotWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameClassic"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameCluster"))
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameHorseBet"))
			cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameMonopoly"))
			cs_main.getInstance.getPM.runScene("loadMonopolySceneWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameMJBingo"))
			cs_main.getInstance.getPM.runScene("loadScene");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameFishHunter"))
			cs_main.getInstance.getPM.runScene("loadFishHunterWithAssetbundle");
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameFishHunter2"))
			cs_main.getInstance.getPM.runScene("loadFishHunter2WithAssetbundle");
	}
	
	/// <summary>
	/// EnableReConnect is called with zero arguments only when reconnecting is enabled; otherwise a
	/// dropped connection does nothing here.
	/// </summary>
	public override void onSvrConnectClose(bool is_client_drive) {
		cs_reconnect_data reConnData = cs_main.getInstance.getReConnectData;
		if (reConnData != null && reConnData.isEnableReConnect)
			reConnData.EnableReConnect(0, 0, 0);
	}
	
	// 是否超出可視範圍
	public override void isGoOutsideScene(bool display) {
		// Hides by moving both select tables and the side bar to y -1000, off-screen, and shows by
		// moving them back: the tables to y 0 and the side bar to y 30.
		if (display) {
			_cs_ngui_select_table.UIObj.SetPosition(0 , 0);
			_cs_ngui_select_table2.setPosition(0 , 0);
			_cs_ngui_side_bar.setPosition(0, 30);
		}
		else {
			_cs_ngui_select_table.UIObj.SetPosition(0 , -1000);
			_cs_ngui_select_table2.setPosition(0 , -1000);
			_cs_ngui_side_bar.setPosition(0, -1000);
		}
	}
	
	/// <summary>
	/// Sends the lobby to the player's last area unless a daily login target already did. Lobby,
	/// Tournament and unknown houses send notice 1007. Slot sends 1013 and Other sends 1030, each
	/// with the last game index. BlackJack and Roulette send 1006 with 20000 or 10000. Bingo sends
	/// 1010, Monopoly sends 1030 without an index, and Fishhunter2 sends a table creation notice
	/// and then 1033.
	/// </summary>
	private void CheckGoto() {
		int index = cs_player_self_data.getInstance.LastGameIndex;
		if (!IsGoToDailyLoginTarget()) {
			switch (cs_main.getInstance.NowHouse) {
				case DefGameHouse.Lobby:
					LobbyTableSubject.Instance.SubjectNotify(1007, null);
					break;
				case DefGameHouse.Slot:
					LobbyTableSubject.Instance.SubjectNotify(
						1013,
						new ArrayList() { cs_player_self_data.getInstance.LastGameIndex });
					break;
				case DefGameHouse.Other:
					LobbyTableSubject.Instance.SubjectNotify(
						1030,
						new ArrayList() { cs_player_self_data.getInstance.LastGameIndex });
					break;
				case DefGameHouse.BlackJack:
					LobbyTableSubject.Instance.SubjectNotify(
						1006,
						new ArrayList() { 20000 });
					break;
				case DefGameHouse.Roulette:
					LobbyTableSubject.Instance.SubjectNotify(
						1006,
						new ArrayList() { 10000 });
					break;
				case DefGameHouse.Bingo:
					LobbyTableSubject.Instance.SubjectNotify(
						1010, null);
					break;
				case DefGameHouse.Monopoly:
					// gotoMonopoly
				LobbyTableSubject.Instance.SubjectNotify(
						1030, null);
					break;
				case DefGameHouse.Fishhunter2:
					// gotoFishhunterTable2
				SelectTableCreationSubject.Instance.SubjectNotify(
						1001, null);
					LobbyTableSubject.Instance.SubjectNotify(
						1033, null);
					break;
                case DefGameHouse.Tournament:
                    // gotoTournamentMenu
                    LobbyTableSubject.Instance.SubjectNotify(1007, null);
                    break;
				default:
					LobbyTableSubject.Instance.SubjectNotify(
						1007, null);
					break;
			}
		}
		// Cleared whether or not routing happened, so a later lobby entry starts with no last
		// game.
		cs_player_self_data.getInstance.LastGameIndex = 0;
	}
	
	private void CheckKickMsg() {
		// Must run before CheckGoto, which resets LastGameIndex to 0, and V_Start calls them in
		// that order; 10000 is the same id that CheckGoto sends for Roulette.
		if (cs_player_self_data.getInstance.LastGameIndex == 10000 &&	// 上次遊戲是輪盤
		    	cs_main.getInstance.isKickFromRoulette) {
			ArrayList arrayList = new ArrayList();
			arrayList.Add(1);
			arrayList.Add(60);
			arrayList.Add(true);
			arrayList.Add(new object[] { 2, 0});
			cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.NORMAL, null);
			// Clearing the flag makes the message show only once.
			cs_main.getInstance.isKickFromRoulette = false;
		}
	}
	
	// 是否前往每日登入目標
	private bool IsGoToDailyLoginTarget() {
		// Daily login keys 1 and 2 send notice 1013, and keys 5 and 6 send 1007 plus SNS notice
		// 1002. Any other key, or a closed panel, returns false so CheckGoto routes normally.
		bool hasTarget = false;
		if (ActivityData.GetDailyLoginOpenPanel()) {
			switch (ActivityData.GetDailyLoginKey()) {
				case 1:
				case 2:
					LobbyTableSubject.Instance.SubjectNotify(1013, null);
					hasTarget = true;
					break;
				
				case 5:
				case 6:
					LobbyTableSubject.Instance.SubjectNotify(1007, null);
					SNSInfoSubject.Instance.SubjectNotify(1002, null);
					
					hasTarget = true;
					break;
			}
		}
		
		// The flag is cleared on every call, so a daily login target is acted on at most once.
		ActivityData.ClearDailyLoginFlag();
		return hasTarget;
	}
	
	// 取得目標遊戲桌列表
	private void showGameTableListWindow(uint game_id, uint area, uint tempo, uint bet) {
		// Requests made while offline are dropped with no retry.
		if (cs_net_sender.getInstance.isNetConnected()) {
			cs_net_sender.getInstance.sendRequestGameTableList(true, game_id, area, tempo, bet);
			if (GameConfig.DEBUG)
				UnityEngine.Debug.Log("uint game_id = " + game_id + 
						"   uint area = " + area + 
						"   uint tempo = " + tempo + ", uint bet = " + bet);
		}
	}

	/// <summary>
	/// A null or empty name changes nothing, even if profileImage differs. Otherwise the name and
	/// image are written to the local player data, then to the cached social user entry if there is
	/// one, then sent to the server as string action 2 and client action 43. After that,
	/// RenameSubject 1001 is sent and renaming is turned off.
	/// </summary>
	public void RenamePostProcess(string name, int profileImage) {
		if (!string.IsNullOrEmpty(name))
		{
			cs_player_self_data	player_self = cs_player_self_data.getInstance;						// 自己的資料
			player_self.full_show_info.nickname = name;
			player_self.full_show_info.profileImage = profileImage;
			cs_game_social_user_data game_soci_data = 
						cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(player_self.full_show_info.accID);
			if (game_soci_data != null) {
				game_soci_data.setName(name);
				game_soci_data.setProfileImage(profileImage);
			}
			cs_net_sender.getInstance.sendStringAction(
			    2, name);
			cs_net_sender.getInstance.sendClientAction(
			    43, profileImage, 0);
			RenameSubject.Instance.SubjectNotify(
				1001,
				null);
			cs_player_self_data.getInstance.CanRename = false;
		}
	}

	/// <summary>
	/// Asks for 17 machine jackpots, each given as a game id and machine id pair plus the locale
	/// tempo and 1; V_Start and the FixedUpdate jackpot ping both call it.
	/// </summary>
	private void sendMachineJackpotInfo() {
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			91, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			90, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			94, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			107, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(14,
			96, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(8,
			95, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			100, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			102, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			117, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(8,
			103, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(14,
			105, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			106, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(3,
			109, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(8,
			110, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(7,
			112, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(14,
			116, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
		cs_net_sender.getInstance.sendMachineJackpotInfo(25,
			119, cs_player_self_data.getInstance.GetLocaleTempo(), 1);
	}

    private void ShowUnionsbattleCardInformation()
    {
		// Queues message 123 once per isShowPick; clearing the flag stops Update from queuing it
		// again on every frame.
		if (cs_main.getInstance.getCsUnionsBattle.isCheckUpdate && cs_main.getInstance.getCsUnionsBattle.isShowPick)
		{
			ArrayList arrayList = new ArrayList ();
			arrayList.Add(true);
			cs_main.getInstance.getCsMM.addMessage(123, arrayList, MsgUniqueType.NORMAL, null);
			cs_main.getInstance.getCsUnionsBattle.isShowPick = false;
		}
	}
}
