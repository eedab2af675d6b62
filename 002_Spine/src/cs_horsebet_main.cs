/*
 * Scene controller for the horse-race betting screen. Awake loads the music patch, registers
 * itself as the current proc, prepares gamble data and creates the bet, top bar, side bar, login,
 * purchase and news panels, plus a tournament panel when both tournament flags hold. It publishes
 * itself as _instance last. V_Start wires hold-to-repeat plus and minus bet buttons, and V_Destroy
 * tears the panels down, clears _instance and kills tweens. Most public methods forward to the bet
 * panel, while the pause handlers track foreground state and can send the player to the lobby
 * during offline auto-bet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using Holoville.HOTween;
using LitJson;
using UnityEngine;

public class cs_horsebet_main : cs_proc_base
{
	private PanelTopBarControl _cs_ngui_top_bar;
	private cs_ngui_side_bar _cs_ngui_side_bar;
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	private cs_ngui_horseracing_bet _Panelbet;
	/// <summary>
	/// Read once in Awake. It decides whether the tournament panel is created, updated each frame
	/// and destroyed.
	/// </summary>
	private bool _isTournament;
	private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;
	private PanelNewsControl _cs_ngui_news;
	private cs_ngui_login_type _cs_ngui_login_type;
	private cs_ngui_phone_login _cs_ngui_phone_login;
	/// <summary>
	/// Press counter for the plus button. grow resets it to 0 while repeating, so the release after
	/// a long hold brings it to exactly 1.
	/// </summary>
	private int _i_isUp;
	/// <summary>
	/// False while the plus button is held; set from the press flag on every press and release.
	/// </summary>
	private bool _isUp = true;
	private Coroutine _isUp_coroutine;
	private int _i_isUp2;
	private bool _isUp2 = true;
	private Coroutine _isUp2_coroutine;
	/// <summary>
	/// False from a pause until one second after the matching resume.
	/// </summary>
	public bool _isForeground = true;

	private static cs_horsebet_main _instance;

	public PanelTopBarControl getNguiTopBar
	{
		get
		{
			return _cs_ngui_top_bar;
		}
	}

	public cs_ngui_side_bar getNguiSideBar
	{
		get
		{
			return _cs_ngui_side_bar;
		}
	}

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{
		get
		{
			return _cs_ngui_InAppPurchase;
		}
	}

	public cs_ngui_horseracing_bet getPanelbet
	{
		get
		{
			return _Panelbet;
		}
	}

	public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame
	{
		get
		{
			return _cs_ngui_tournament_inGame;
		}
	}

	public PanelNewsControl getNguiNews
	{
		get
		{
			return _cs_ngui_news;
		}
	}

	/// <summary>
	/// Returns null before Awake finishes or after V_Destroy. The error is logged only while the
	/// scene manager reports the _InGameHorseBet scene.
	/// </summary>
	public static cs_horsebet_main getInstance
	{
		get
		{
			if (_instance == null && cs_main.getInstance.getPM.scene_name == "_InGameHorseBet")
			{
				Debug.LogError("instance == null");
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// The music patch loads first, before any panel is built.
		LoadPatchData();
		cs_main.getInstance.getPM.objProcNow = this;
		cs_main.getInstance.getCsHorseRacing.IsToRacing = false;
		Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GambleDataInit();
		Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetDataContainer<Game.Racing.RacingData>();
		_isTournament = cs_main.getInstance.getCsHorseRacing.IsTournament;
		_Panelbet = new cs_ngui_horseracing_bet();
		_Panelbet.create(DefNguiNameID.HORSERACING_BET, true);
		_cs_ngui_top_bar = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show(null);
		_cs_ngui_side_bar = new cs_ngui_side_bar(true);
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
		_cs_ngui_login_type = new cs_ngui_login_type(true);
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
		_cs_ngui_phone_login = new cs_ngui_phone_login(true);
		_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
		_cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;
		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
		_cs_ngui_news = new PanelNewsControl(new Vector3(-205f, -148f, 0f), Vector3.one);
		_cs_ngui_news.Create();
		// This same two-flag check guards Update and V_Destroy, so the tournament panel is touched
		// only when it was created here.
		if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
		{
			int tournamentID = cs_main.getInstance.getCsHorseRacing.TournamentID;
			_cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(tournamentID, 16);
			_cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
			_cs_ngui_tournament_inGame.setPosition(-1300f, 0f);
			_cs_ngui_tournament_inGame.setScale(0.95f, 1f);
		}
		// Set last, so getInstance stays null until every panel exists.
		_instance = gameObject.GetComponent<cs_horsebet_main>();
	}

	protected override void V_Start()
	{
		StartCoroutine(_Panelbet.InitPanel());
		GameObject btnPlus = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_bet(Clone)/group_bottom/btn_plus");
		GameObject btnLess = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_bet(Clone)/group_bottom/btn_less");
		// Replacing onPress routes every press and release of these buttons through the
		// hold-to-repeat handlers below.
		UIEventListener.Get(btnPlus).onPress = bottonPlusCallback;
		UIEventListener.Get(btnLess).onPress = bottonLessCallback;
		if (_isTournament)
		{
			_cs_ngui_tournament_inGame.setAllPrizes(16);
			int tournamentID = cs_main.getInstance.getCsHorseRacing.TournamentID;
			// The tournament request is skipped when the ID is -1.
			if (tournamentID != -1)
			{
				cs_net_sender.getInstance.sendClientAction(41u, 4, tournamentID);
			}
		}
	}

	protected override void V_Destroy()
	{
		_Panelbet.destroy();
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy();
		_cs_ngui_news.Destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_login_type.destroy();
		_cs_ngui_phone_login.destroy();
		if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
		{
			_cs_ngui_tournament_inGame.destroy();
		}
		Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetRacingSound().UnLoad();
		cs_main.getInstance.getCsAudioM.unloadPatchDataImmediate();
		cs_main.getInstance.getCsMM.checkClearMessage();
		_instance = null;
		// Pause and Kill act on every HOTween tween, not only the ones this scene started.
		HOTween.Pause();
		HOTween.Kill();
		cs_main.getInstance.getActivityMng.DestoryActivityUI();
		if (GameConfig.DEBUG)
		{
			Debug.Log("horsebet in game was destroyed");
		}
	}

	private void Update()
	{
		if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
		{
			_cs_ngui_tournament_inGame.timeUpdate();
		}
	}

	private void FixedUpdate()
	{
		_Panelbet.fixedUpdate();
		cs_main.getInstance.getActivityMng.FixedUpdate();
	}

	/// <summary>
	/// Tracing a long hold: the press sets the counter to 1 and starts grow. After one second grow
	/// zeroes the counter and calls setPressCount about every 0.1 s. The release lifts the counter
	/// to 1, stops grow, resets the counter and reports the count once through sendAutoCount.
	/// </summary>
	private void bottonPlusCallback(GameObject _go, bool _isPress)
	{
		// Presses are ignored entirely while playerState is 2.
		if (cs_player_self_data.getInstance.playerState == 2)
		{
			return;
		}
		_isUp = !_isPress;
		_i_isUp++;
		if (_isPress)
		{
			_isUp_coroutine = StartCoroutine(grow());
		}
		else
		{
			StopCoroutine(_isUp_coroutine);
			if (_i_isUp == 1)
			{
				_i_isUp = 0;
				_Panelbet.sendAutoCount();
			}
		}
	}

	private IEnumerator grow()
	{
		yield return new WaitForSeconds(1f);
		while (true)
		{
			// If the player state changes to 2 mid-hold, the count is reported once and repetition
			// stops. The counter is left at 1 for the next release check.
			if (cs_player_self_data.getInstance.playerState == 2)
			{
				_i_isUp = 1;
				_Panelbet.sendAutoCount();
				break;
			}
			if (_isUp)
			{
				_Panelbet.sendAutoCount();
				break;
			}
			_i_isUp = 0;
			_Panelbet.setPressCount();
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Mirror of the plus handler, with its own counter and coroutine, stepping down through
	/// setLessCount.
	/// </summary>
	private void bottonLessCallback(GameObject _go, bool _isPress)
	{
		if (cs_player_self_data.getInstance.playerState == 2)
		{
			return;
		}
		_isUp2 = !_isPress;
		_i_isUp2++;
		if (_isPress)
		{
			_isUp2_coroutine = StartCoroutine(decrease());
		}
		else
		{
			StopCoroutine(_isUp2_coroutine);
			if (_i_isUp2 == 1)
			{
				_i_isUp2 = 0;
				_Panelbet.sendAutoCount();
			}
		}
	}

	private IEnumerator decrease()
	{
		yield return new WaitForSeconds(1f);
		while (true)
		{
			if (cs_player_self_data.getInstance.playerState == 2)
			{
				_i_isUp2 = 1;
				_Panelbet.sendAutoCount();
				break;
			}
			if (_isUp2)
			{
				_Panelbet.sendAutoCount();
				break;
			}
			_i_isUp2 = 0;
			_Panelbet.setLessCount();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void ShowStakeValueAndJpType()
	{
		_Panelbet.ShowStakeValueAndJpType();
	}

	public void showBetNumber()
	{
		_Panelbet.showBetNumber();
	}

	private void LoadPatchData()
	{
		cs_g_assetbundle_manager assetManager = cs_main.getInstance.getCsAM;
		if (assetManager != null)
		{
			// The bundle entry is looked up by the name of the patch_music key.
			GameObject patch = assetManager.GameBundle.GetGameObject(RealHorseRacingRequest.Key.patch_music.ToString());
			if (patch != null)
			{
				cs_main.getInstance.getCsAudioM.loadPatchDataHorseracing(patch);
			}
			else
			{
				Debug.LogError("missing prefab: HorseRacingMusicPatch");
			}
			// The asset buffer is cleared whether or not the patch was found.
			assetManager.clearBuffer();
		}
	}

	private void SetTestRacingData()
	{
		Game.Racing.RacingData racingData = Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetDataContainer<Game.Racing.RacingData>();
		racingData.InitDiffDatas();
		for (int i = 1; i <= 100; i++)
		{
			Dictionary<int, int> diffData = new Dictionary<int, int>();
			for (int horse = 1; horse <= 6; horse++)
			{
				diffData.Add(horse, UnityEngine.Random.Range(10, 45));
			}
			Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetDataContainer<Game.Racing.RacingData>().SetDiffZData(i, diffData);
		}
	}

	private void SetTestFinalRacingData()
	{
		Dictionary<int, int> diffData = new Dictionary<int, int>();
		for (int horse = 1; horse <= 6; horse++)
		{
			diffData.Add(horse, UnityEngine.Random.Range(10, 45));
		}
		Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetDataContainer<Game.Racing.RacingData>().SetFinalDiffZData(diffData);
	}

	private void SetTestRank()
	{
		Game.Gamble.GambleData gambleData = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
		gambleData.SetInGameRank(2);
		gambleData.SetInGameRank(1);
		gambleData.SetInGameRank(4);
		gambleData.SetInGameRank(6);
		gambleData.SetInGameRank(5);
		gambleData.SetInGameRank(3);
	}

	public void LoadHorseInfo()
	{
		_Panelbet.LoadHorseInfo();
	}

	public void ShowHistory(int historyNum, int racingMod, int rank, float aloneOdd, float doubleOdd)
	{
		_Panelbet.ShowHistory(historyNum, racingMod, rank, aloneOdd, doubleOdd);
	}

	public void ShowOdds()
	{
		_Panelbet.ShowOdds();
	}

	public void ShowHot()
	{
		_Panelbet.ShowHot();
	}

	public void StartShowGambleTime()
	{
		_Panelbet.StartShowGambleTime();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// When offline auto-bet is active and the network is up, pausing sends action 58 for
			// the table type, clears the table and game ids and loads the lobby through loadScene.
			if (cs_player_self_data.getInstance.autoBetState == Game.Play.AutoBet.AutoBetState.OfflineAutoBet && cs_net_sender.getInstance.isNetConnected())
			{
				cs_net_sender.getInstance.sendClientAction(58u, cs_main.getInstance.getCsHorseRacing.tableType, 0);
				cs_main.getInstance.getPM.next_scene = "_Lobby";
				cs_player_self_data.getInstance.table_Info.game_table_id = 0u;
				cs_player_self_data.getInstance.table_Info.game_id = 0;
				cs_main.getInstance.getPM.runScene("loadScene");
				cs_player_self_data.getInstance.LastGameIndex = 80000;
			}
			// The resume timer is started and stopped by name, because StopCoroutine with a string
			// cancels only coroutines started with a string. A quick pause after a resume
			// therefore keeps the foreground flags false.
			StopCoroutine("WaitTimeToChangeForEgroundState");
			_isForeground = false;
			cs_main.getInstance.getCsHorseRacing.IsForeground = false;
			if (_Panelbet._gambleBehavior != null)
			{
				// The gamble behaviour receives the pause flag on both pause and resume.
				_Panelbet._gambleBehavior.CheckStopTooLongKick(pause);
			}
		}
		else
		{
			StartCoroutine("WaitTimeToChangeForEgroundState");
			if (_Panelbet._gambleBehavior != null)
			{
				_Panelbet._gambleBehavior.CheckStopTooLongKick(pause);
			}
		}
	}

	/// <summary>
	/// Marks the scene as foreground one second after resume, both here and on the shared racing
	/// state.
	/// </summary>
	private IEnumerator WaitTimeToChangeForEgroundState()
	{
		yield return new WaitForSeconds(1f);
		_isForeground = true;
		cs_main.getInstance.getCsHorseRacing.IsForeground = true;
	}

	public void ChooseHorseInfoTab(int nIndex)
	{
		_Panelbet.ChooseHorseInfoTab(0);
	}

	public void AskStartGamble(int waitTime)
	{
		_Panelbet.AskStartGamble(waitTime);
	}

	public void ShowHorseLoading()
	{
		_Panelbet.ShowHorseLoading();
	}

	public void ShowAddBetEffect()
	{
		_Panelbet.ShowAddBetEffect();
	}

	public void NewGameInit()
	{
		_Panelbet.NewGameInit();
	}

	public void SetAutoState(int is_auto, int _auto_count)
	{
		_Panelbet.SetAutoState(is_auto, _auto_count);
	}

	public void SetHorseInfoSessionText(uint sessionInfo)
	{
		_Panelbet.SetHorseInfoSessionText(sessionInfo);
	}

	public void saveSerialNumber(List<int> _data)
	{
		_Panelbet.saveSerialNumber(_data);
	}

	public void checkTicketNumAni(UISprite _sp_target, UITweener _ui_tween)
	{
		_Panelbet.checkTicketNumAni(_sp_target, _ui_tween);
	}

	public void showTicketAni()
	{
		_Panelbet.showTicketAni();
	}

	public void autoShowTournametUI()
	{
		_Panelbet.autoShowTournametUI();
	}

	public void sendTimeOut()
	{
		int tournamentID = cs_main.getInstance.getCsHorseRacing.TournamentID;
		cs_net_sender.getInstance.sendClientAction(41u, 4, tournamentID);
	}

	/// <summary>
	/// Waits the tournament cool-down minus 7 seconds before asking for the next game. For example,
	/// a cool-down of 30 gives a 23 s wait. The request then goes out with the same action 41 call
	/// that V_Start and sendTimeOut use.
	/// </summary>
	public void sendNextGame()
	{
		StartCoroutine(IEnumeratorSendNextGame());
	}

	private IEnumerator IEnumeratorSendNextGame()
	{
		int tournament_id = cs_main.getInstance.getCsHorseRacing.TournamentID;
		int _restTime = cs_xml_data.getInstance.getTournamentCoolDownTime(tournament_id) - 7;
		float f_restTime = _restTime;
		yield return new WaitForSeconds(f_restTime);
		cs_net_sender.getInstance.sendClientAction(41u, 4, tournament_id);
	}
}
