/*
 * Runs the bingo scene. Awake builds every NGUI panel, registers the object as the process
 * manager's current proc and publishes it through getInstance. Page methods hide the other pages,
 * show one and set CurPage on the bingo state shared through cs_main.getInstance.getCsBingo.
 * Update polls the server once a second and FixedUpdate drives panel updates and a periodic
 * jackpot request, both reading that CurPage. V_Destroy tears down every panel Awake created and
 * clears the instance.
 */
using UnityEngine;
using System.Collections;
using System;
using Firebase.Analytics;
using Holoville.HOTween;

public class cs_bingo_main:cs_proc_base
{
    // Page after the DefGame.BingoStatus pages: the result animation.
    public enum Page
    {
        ANIMATION = 3,
    }

	/// <summary>
	/// Set only in Awake, when tournaments are open and game 1 is flagged as a tournament game;
	/// gates the ranking timer in Update.
	/// </summary>
	private bool _isTournament = false;
	/// <summary>
	/// Assigned as the last step of Awake and cleared in V_Destroy, so getInstance returns null
	/// while panels are being built and after teardown.
	/// </summary>
	private static cs_bingo_main _instance = null;
	/// <summary>
	/// Seconds since the last bingo request; Update subtracts 1 instead of zeroing, so the fraction
	/// carries over (0.98 + 0.05 = 1.03 sends a request and leaves 0.03).
	/// </summary>
	private float _timer;
	/// <summary>
	/// Counts FixedUpdate calls; at 250 a jackpot request is sent and the count restarts, about
	/// every 5 seconds at Unity's default 0.02 s fixed step.
	/// </summary>
	private int _ping_jp_timer = 0;

	private cs_ngui_bingo_menu _cs_ngui_bingo_menu;
	private cs_ngui_bingo_shop _cs_ngui_bingo_shop;
	private cs_ngui_bingo_inGame _cs_ngui_bingo_inGame;
	private cs_ngui_bingo_result _cs_ngui_bingo_result;
	private cs_ngui_bingo_standby _cs_ngui_bingo_standby;
	private cs_ngui_bingo_information _cs_ngui_bingo_information;
	private cs_ngui_bingo_jpreward _cs_ngui_bingo_jpreward;
	private cs_ngui_bingo_background _cs_ngui_bingo_background;
	private cs_ngui_bingo_tournament_ranking _cs_ngui_bingo_tournament_ranking;
	private PanelTopBarControl _cs_ngui_top_bar;
	private cs_ngui_side_bar _cs_ngui_side_bar;
	private cs_ngui_rename _cs_ngui_rename;
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	private cs_ngui_club _cs_ngui_club;
	private PanelNewsControl _cs_ngui_news;
	private cs_ngui_login_type _cs_ngui_login_type;
	private cs_ngui_phone_login _cs_ngui_phone_login;

	GameObject _main;
	/// <summary>
	/// Captured in Awake so isGoOutsideScene can put the room back after moving it off screen.
	/// </summary>
	Vector3 _mainLocalPosition;
	GameObject _other_game;

	public cs_bingo_main()
		: base()
	{

	}

	public cs_ngui_bingo_menu getNguiBingoMenu
	{
		get { return _cs_ngui_bingo_menu; }
	}

	public cs_ngui_bingo_shop getNguiBingoShop
	{
		get { return _cs_ngui_bingo_shop; }
	}

	public cs_ngui_bingo_inGame getNguiBingoinGame
	{
		get { return _cs_ngui_bingo_inGame; }
	}

	public cs_ngui_bingo_result getNguiBingoResult
	{
		get { return _cs_ngui_bingo_result; }
	}

	public cs_ngui_bingo_standby getNguiBingoStandBy
	{
		get { return _cs_ngui_bingo_standby; }
	}

	public cs_ngui_bingo_information getNguiBingoInformation
	{
		get { return _cs_ngui_bingo_information; }
	}

	public cs_ngui_bingo_jpreward getNguiBingoJPreward
	{
		get { return _cs_ngui_bingo_jpreward; }
	}

	public cs_ngui_bingo_background getNguiBingoGround
	{
		get { return _cs_ngui_bingo_background; }
	}

	public cs_ngui_bingo_tournament_ranking getNguiBingoTournamentRanking
	{
		get { return _cs_ngui_bingo_tournament_ranking; }
	}

	public PanelTopBarControl getNguiTopBar
	{
		get { return _cs_ngui_top_bar; }
	}

	public cs_ngui_rename getNguiRename
	{
		get { return _cs_ngui_rename; }
	}

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{
		get { return _cs_ngui_InAppPurchase; }
	}

	public cs_ngui_club getNguiClub
	{
		get { return _cs_ngui_club; }
	}

	public PanelNewsControl getNguiNews
	{
		get { return _cs_ngui_news; }
	}

	public static cs_bingo_main getInstance
	{
		get
		{
			// Only logs in debug builds; callers still receive null and must handle it.
			if (_instance == null)
			{
				if (GameConfig.DEBUG)
				{
					Debug.LogError("bingo main instance == null");
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		Debug.Log("bingo main Awake");

			// Tournament mode needs both the global open flag and the per-game flag; otherwise
			// _isTournament stays false for the scene's life.
			bool isTournamentGame = cs_xml_data.getInstance.getGameIsTournament(1);
			if (cs_xml_data.getInstance.isTournamentOpen() && isTournamentGame)
			{
				_isTournament = true;
			}

			HOTween.Init(true, true, true);

			_main = GameObject.Find("bingo_main_game");

			_cs_ngui_bingo_menu = new cs_ngui_bingo_menu();
			_cs_ngui_bingo_menu.create(DefNguiNameID.BINGO_MENU, true);

			_cs_ngui_bingo_inGame = new cs_ngui_bingo_inGame();
			_cs_ngui_bingo_inGame.create(DefNguiNameID.BINGO_INGAME, true);
			// In-game, shop, result, jackpot-reward and ranking panels start hidden; the page
			// methods below reveal them as CurPage changes.
			_cs_ngui_bingo_inGame.visible = false;

			_cs_ngui_bingo_shop = new cs_ngui_bingo_shop();
			_cs_ngui_bingo_shop.create(DefNguiNameID.BINGO_SHOP, true);
			_cs_ngui_bingo_shop.visible = false;

			_cs_ngui_bingo_result = new cs_ngui_bingo_result();
			_cs_ngui_bingo_result.create(DefNguiNameID.BINGO_RESULT, true);
			_cs_ngui_bingo_result.visible = false;

			_cs_ngui_bingo_standby = new cs_ngui_bingo_standby();
			_cs_ngui_bingo_standby.create(DefNguiNameID.BINGO_STANDBY);

			_cs_ngui_bingo_information = new cs_ngui_bingo_information();
			// GetInt returns 0 when the key is missing, so the information panel is created with
			// true only until "FirstBingo" is stored as non-zero.
			if(PlayerPrefs.GetInt("FirstBingo")==0)
			{
				_cs_ngui_bingo_information.create(DefNguiNameID.BINGO_INFORMATION, true);
			}
			else
			{
				_cs_ngui_bingo_information.create(DefNguiNameID.BINGO_INFORMATION, false);
			}		

			_cs_ngui_bingo_jpreward = new cs_ngui_bingo_jpreward();
			_cs_ngui_bingo_jpreward.create(DefNguiNameID.BINGO_JPREWARD, true);
			_cs_ngui_bingo_jpreward.visible = false;

			_cs_ngui_top_bar = new PanelTopBarControl();
			_cs_ngui_top_bar.Create().Show();

			_cs_ngui_side_bar = new cs_ngui_side_bar(true);
			_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
			// The side bar panel is handed to the shared side bar manager so it can be driven from
			// outside this scene.
			cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

			_cs_ngui_login_type = new cs_ngui_login_type(true);
			_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

			_cs_ngui_phone_login = new cs_ngui_phone_login(true);
			_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
			// Phone-login results go to cs_main's HandleBind rather than being handled here.
			_cs_ngui_phone_login.LoginEvent += new cs_ngui_phone_login.LoginEventHandler(cs_main.getInstance.HandleBind);

			_cs_ngui_rename = new cs_ngui_rename();
			_cs_ngui_rename.create(DefNguiNameID.RENAME);

			_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
			_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

			_cs_ngui_club = new cs_ngui_club();
			_cs_ngui_club.create(DefNguiNameID.CLUB, true);

			_cs_ngui_bingo_background = new cs_ngui_bingo_background();
			_cs_ngui_bingo_background.create(DefNguiNameID.BINGO_BACKGROUND, true);

			_cs_ngui_news = new PanelNewsControl(new Vector3 (0f, 256f, 0f), Vector3.one);
			_cs_ngui_news.Create();

			_cs_ngui_bingo_tournament_ranking = new cs_ngui_bingo_tournament_ranking();
			_cs_ngui_bingo_tournament_ranking.create(DefNguiNameID.BINGO_TOURNAMENT_RANKING, true);
			_cs_ngui_bingo_tournament_ranking.visible = false;

			GameObject main_object = _main.transform.Find("main_object").gameObject;
			// Saved before anything moves _main, so it is the scene's original room position.
			_mainLocalPosition = _main.transform.localPosition;
			
			// Runs after all panels exist; it loads the bingo music and then clears the asset
			// manager's buffer.
			loadPatchData();
			
			if (cs_main.getInstance != null)
			{
				// Registers this scene as the current proc, so the process manager routes server
				// callbacks such as onSvrConnectSuccess here.
				cs_main.getInstance.getPM.objProcNow = this;
			}
			_instance = gameObject.GetComponent<cs_bingo_main>();
			Debug.Log("_instance : " + _instance);
	}

	protected override void V_Start()
	{
		// Turns off the daily reward flag while the player is in bingo.
		cs_player_self_data.getInstance.canGetDayReward = false;
		cs_main.getInstance.getCsAudioM.playBGMusic((int)DefGame.MusicIndex.BINGO_TABLE_BGM);

		if (cs_main.getInstance == null)
		{
			Debug.LogError("cs_main is null");
		}

		cs_player_self_data pData = cs_player_self_data.getInstance;

		ArrayList infoTable = new ArrayList();
		infoTable.Add(pData.net_id);
		infoTable.Add(pData.full_show_info.main_level);
		infoTable.Add(0);
		// Two notifications are sent, 1000 carrying net id, main level and 0, and 1001 carrying
		// net id and money.
		PlayInfoSubject.Instance.SubjectNotify(1000, infoTable);

		infoTable = new ArrayList();
		infoTable.Add(pData.net_id);
		infoTable.Add(pData.full_show_info.money);
		PlayInfoSubject.Instance.SubjectNotify(1001, infoTable);

		// Requests jackpot info at once so the display does not wait for FixedUpdate's first 250
		// ticks.
		cs_net_sender.getInstance.sendJackpotInfo((int)DefGame.GameSubType.BINGO, cs_player_self_data.getInstance.GetLocaleTempo());

	}

	void OnEnable()
	{
		int seat_id = cs_player_self_data.getInstance.SeatID;
		return;
	}

	protected override void V_Destroy()
	{
		// The player stands up from the table before the panels are destroyed.
		cs_main.getInstance.getCsRc.selfStandUp();

		_cs_ngui_bingo_menu.destroy();
		_cs_ngui_bingo_inGame.destroy();
		_cs_ngui_bingo_shop.destroy();
		_cs_ngui_bingo_result.destroy();
		_cs_ngui_bingo_information.destroy();
		_cs_ngui_bingo_standby.destroy();
		_cs_ngui_bingo_jpreward.destroy();
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy();
		_cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_club.destroy();
		_cs_ngui_news.Destroy();
		_cs_ngui_bingo_background.destroy();
		_cs_ngui_bingo_tournament_ranking.destroy();
		_cs_ngui_login_type.destroy();
		// Every panel created in Awake is destroyed here; a panel added to Awake needs a matching
		// call.
		_cs_ngui_phone_login.destroy();

		cs_main.getInstance.getCsMM.checkClearMessage();
		// Releases the bingo audio that loadPatchData loaded.
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		cs_main.getInstance.getActivityMng.DestoryActivityUI();
		HOTween.Pause();
		// Pausing and killing all HOTween tweens stops tweens from running on destroyed panel
		// objects.
		HOTween.Kill();

		_instance = null;

		if (GameConfig.DEBUG)
		{
			Debug.Log("in game was destroyed");
		}

	}

	void Update()
	{
		_timer += Time.deltaTime;
		// While MATCHING no polling request is sent, but the timer keeps growing, so one request
		// goes out on the first frame after leaving MATCHING.
		if (_timer > 1.0f && cs_main.getInstance.getCsBingo.CurPage != (int)DefGame.BingoStatus.MATCHING)
		{
			cs_net_sender_bingo.getInstance.SendBingoRequest(0, cs_main.getInstance.getCsBingo.BetSelection);
			_timer -= 1;
		}

		if (_isTournament)
		{
			// The ranking countdown runs each frame in tournament mode even when the ranking panel
			// is hidden.
			_cs_ngui_bingo_tournament_ranking.timeUpdate();
		}

		//Club礦機
		if (_cs_ngui_club != null)
		{
			_cs_ngui_club.Update();
		}
	}

	void FixedUpdate()
	{
		if (_ping_jp_timer < 250)
		{
			_ping_jp_timer++;
			if (_ping_jp_timer >= 250)
			{
				cs_net_sender.getInstance.sendJackpotInfo((int)DefGame.GameSubType.BINGO, cs_player_self_data.getInstance.GetLocaleTempo());
				_ping_jp_timer = 0;
			}
		}

		if (_cs_ngui_bingo_menu != null)
		{
			_cs_ngui_bingo_menu.Update();
		}
		if (_cs_ngui_bingo_inGame != null)
		{
			// The in-game panel is updated only during MATCHING; result and shop below only while
			// visible; the menu on every fixed step.
			if (cs_main.getInstance.getCsBingo.CurPage == (int)DefGame.BingoStatus.MATCHING)
			{
				_cs_ngui_bingo_inGame.Update();
			}
		}
		if (_cs_ngui_bingo_result != null && _cs_ngui_bingo_result.visible)
		{
			_cs_ngui_bingo_result.Update();
		}
		if (_cs_ngui_bingo_shop != null && _cs_ngui_bingo_shop.visible)
		{
			_cs_ngui_bingo_shop.Update();
		}

		//Activity
		cs_main.getInstance.getActivityMng.FixedUpdate();
	}

	private void loadPatchData()
	{
		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;
		// With no asset manager, nothing is loaded and the buffer is not cleared.
		if (am != null)
		{
			cs_main.getInstance.getCsAudioM.loadPatchDataBingo(am.GameBundle.GetGameObject(BingoRequest.Key.patch_music.ToString()));
			if (am != null)
			{
				am.clearBuffer();
			}
		}
	}

	//Shop
	public void OpenBingoShopPage()
	{
		// From the menu the shop replaces all pages; OpenBingoShopPageInGame below overlays it on
		// whatever is showing.
		HideAllPage();
		_cs_ngui_bingo_shop.visible = true;
	}

	public void OpenBingoShopPageInGame()
	{
		_cs_ngui_bingo_shop.visible = true;
	}

	public void CloseBingoShop()
	{
		_cs_ngui_bingo_shop.visible = false;	
	}

	//Result
	public void GotoResultPage()
	{
		//停止註腳聲音
		cs_main.getInstance.getCsAudioM.stopEffectSound("bonus_16");

		// When the robot is starting or enabled and the jackpot reward is on screen, it stays
		// visible over the result page; otherwise every page is hidden.
		if (cs_main.getInstance.getCsBingo.StartBingoRobot
			|| cs_main.getInstance.getCsBingo.BingoRobot)
		{
			if (_cs_ngui_bingo_jpreward.visible)
			{
				HideAllPageWithoutJpReward();
			}
			else
			{
				HideAllPage();
			}
		}
		else
		{
			HideAllPage();
		}

		cs_main.getInstance.getCsBingo.CurPage = (int)DefGame.BingoStatus.SHOW_RESULT;

		// This check runs before the start branch sets StartBingoRobot, so the starting round does
		// not decrement: the first result sets 999 plays, the next leaves 998.
		if (cs_main.getInstance.getCsBingo.StartBingoRobot
			&& cs_main.getInstance.getCsBingo.BingoRobot)
		{
			// The robot reuses the card count of the round just finished for its next purchase.
			cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = cs_main.getInstance.getCsBingo.CardAmount;
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes--;
		}
		if (!cs_main.getInstance.getCsBingo.StartBingoRobot
			&& cs_main.getInstance.getCsBingo.BingoRobot)
		{
			cs_main.getInstance.getCsBingo.StartBingoRobot = true;
			cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = cs_main.getInstance.getCsBingo.CardAmount;
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
		}

		// Cleared only after the robot has copied it, so the next round starts with no cards.
		cs_main.getInstance.getCsBingo.CardAmount = 0;

		_cs_ngui_bingo_result.visible = true;
	}

	//Standby
	public void GotoStandBy()
	{
		HideAllPage();
		_cs_ngui_bingo_standby.visible = true;
	}

	//Selection
	public void GotoSelectionPage()
	{
		HideAllPage();
		// CurPage switches from the matching state here, which lets Update resume its one-second
		// polling.
		cs_main.getInstance.getCsBingo.CurPage = (int)DefGame.BingoStatus.MENU;
		_cs_ngui_bingo_menu.visible = true;
	}

	//Information
	public void OpenBingoInformationPage()
	{
		_cs_ngui_bingo_information.visible = true;
	}

	public void CloseBingoInformationPage()
	{
		_cs_ngui_bingo_information.visible = false;
	}

	//matching
	public void GotoMatchPage()
	{
		HideAllPage();
		// Entering MATCHING stops polling in Update and starts the in-game panel's per-step update
		// in FixedUpdate.
		cs_main.getInstance.getCsBingo.CurPage = (int)DefGame.BingoStatus.MATCHING;
		_cs_ngui_bingo_inGame.visible = true;
	}

	public void OpenBingoTournamentRanking()
	{
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = true;
		// Cached rank info is cleared so the panel does not show the previous tournament's data
		// while waiting for the reply.
		cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
		// The tournament id comes from the group that matches the current BetSelection, so the
		// ranking follows the selected bet.
		int tournament_id = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection).tournament_id;
		cs_net_sender.getInstance.sendClientAction(41, 4, tournament_id);
	}

	/// <summary>
	/// Information, background, top bar, side bar and club panels are not touched and keep their
	/// visibility.
	/// </summary>
	public void HideAllPage()
	{
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_inGame.visible = false;
		_cs_ngui_bingo_shop.visible = false;
		_cs_ngui_bingo_result.visible = false;
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_standby.visible = false;
		_cs_ngui_bingo_jpreward.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = false;
	}

	/// <summary>
	/// Same as HideAllPage except the jackpot reward panel, used by GotoResultPage to keep a
	/// showing reward.
	/// </summary>
	public void HideAllPageWithoutJpReward()
	{
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_inGame.visible = false;
		_cs_ngui_bingo_shop.visible = false;
		_cs_ngui_bingo_result.visible = false;
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_standby.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = false;
	}

	public void ShowJPreward(bool flag)
	{
		_cs_ngui_bingo_jpreward.visible = flag;
	}

	public bool GetJprewardState()
	{
		return _cs_ngui_bingo_jpreward.visible;
	}


	public override void onSvrConnectSuccess()
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("從遊戲聽切換server : LOGIN OK");
		}
		
		// Login is sent on every successful connect; the lobby scene load happens only when the
		// pending next scene is "_Lobby".
		cs_net_sender.getInstance.sendLogin();
		if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
		{
			cs_main.getInstance.getPM.runScene("loadScene");
		}
	}

	public override void onSvrConnectClose(bool is_client_drive)
	{
		return;
	}

	public override void initDisplayInfo(int seat_id)
	{

	}

	/// <summary>
	/// Hiding moves the top bar, menu and the whole room 1000 units down instead of disabling them.
	/// Showing restores the top bar, the menu and the room position.
	/// </summary>
	public override void isGoOutsideScene(bool display)
	{
		if (display)
		{
			_cs_ngui_top_bar.SetPosition(0.0f, 0.0f);
			_cs_ngui_bingo_menu.setPosition(0.0f, 0.0f);
			// Restores the position saved in Awake, overriding any other change made to _main
			// while it was hidden.
			_main.transform.localPosition = _mainLocalPosition;
		}
		else
		{
			_cs_ngui_top_bar.SetPosition(0.0f, -1000.0f);
			_cs_ngui_bingo_menu.setPosition(0.0f, -1000.0f);
			_main.transform.localPosition = new Vector3(-162, -1000, 0);
		}
	}
}
