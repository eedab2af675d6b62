/*
 * Drives one scratch-card game scene, from the table lobby through loading a chosen card to
 * buying, scratching, claiming and turning to the next card. Awake builds the interface panels and
 * the card manager, and V_Start may jump straight into a card by calling loadBundle. loadBundle
 * downloads the card bundle, loadPatchData builds the card, and initScratchBase waits for both the
 * load and the server's in-game data before showing the card. Play then runs through the
 * ChangeStep coroutine state machine, which is moved on by buttons, server callbacks and animation
 * callbacks, while FixedUpdate fires auto-spin rounds. goScratchLobby and clear undo this per-card
 * state when the player returns to the lobby.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;

public class cs_scratch_main : cs_proc_base
{
	/// <summary>
	/// Steps of one card round, in the order ChangeStep normally visits them: idle, askResult,
	/// setResult, claimResult, showScrollPageAnim, scrollPageAnimFin, then back to idle.
	/// </summary>
	public enum ActState
	{
		idle,
		askResult,
		setResult,
		claimResult,
		showScrollPageAnim,
		scrollPageAnimFin,
	}

    private const int MAX_DOWNLOAD_AGAIN = 4;
	
	private bool _isTest = false;

	public GameObject _main_game;
	
	private cs_player_self_data _playerSelfData;

	private PanelScratchSelectTableControl 		_cs_ngui_scratch_lobby;
	private cs_ngui_scratch_menu 		_cs_ngui_scratch_menu;
	private cs_ngui_scratch_ingame	 	_cs_ngui_scratch_ingame;
	private PanelTopBarControl 			_cs_ngui_top_bar;
	private cs_ngui_side_bar 			_cs_ngui_side_bar;
	private cs_ngui_rename 				_cs_ngui_rename;
	private cs_ngui_paytable			_cs_ngui_paytable;
	private PanelNewsControl 			_cs_ngui_news;
	private cs_ngui_InAppPurchase 		_cs_ngui_InAppPurchase;
	private cs_ngui_activity_money_rebound 	_cs_ngui_activity_money_rebound;
	private cs_ngui_club				_cs_ngui_club;
	private cs_ngui_tournament_inFishHunterGame		_cs_ngui_tournament_inGame;
	private cs_ngui_unionsbattle_inGame		_cs_ngui_unionsbattle_inGame;
	private cs_ngui_login_type			_cs_ngui_login_type;
	private cs_ngui_phone_login			_cs_ngui_phone_login;

	/// <summary>
	/// Index into _curScratchInGameData.betBuffer. _curBet always holds betBuffer at this index,
	/// and changeBet and loadPatchData keep the two in step.
	/// </summary>
	private int _curBetIndex;
	private uint _curBet;

	private cs_scratch_data_xml _cs_scratch_data_xml;
	private cs_scratch_manager _cs_scratch_manager;
	private cs_scratch_control _game_control;
	
	/// <summary>
	/// Id of the message whose auto-spin skip timer is pending. Zero means no timer is pending, and
	/// only one id is tracked at a time.
	/// </summary>
	private int _autoSpinSkipID = 0;
	/// <summary>
	/// Counts FixedUpdate steps between jackpot info requests.
	/// </summary>
	private int _ping_jp_timer = 0;
	
	public GameObject		_loadingPage;

	private int 	_curScratchID;
	private bool 	_isLoadFinish;

	private double 		_curScratchWin;
	private int 	_checkRewardIndex;
	private bool 	_shouldClaim;

	/// <summary>
	/// Number of cards the player already owns at the current bet. While it is above zero,
	/// checkMoneyEnough skips the cash check.
	/// </summary>
	private int _curOwnNum;

	/// <summary>
	/// Seconds since the last tournament rank refresh; Update uses it while a tournament card is
	/// open.
	/// </summary>
	private float	_reflashTimer;
	/// <summary>
	/// True while a claimed result holds a LINK or jackpot prize that is still being shown.
	/// checkLeaveLock returns it, and it is cleared when the claim step ends or the player goes
	/// back to the lobby.
	/// </summary>
	private bool	_leaveLock;

	private AssetBundle _curAsset;

	private bool _isTournament;
	private bool _isUnionsBattle;
	private int _tournament_id;
	private int _layoutType;
	
	private scratchResultData _curScratchResult;
	private scratchInGameData _curScratchInGameData;
	
	private bool _luckyStarGoLobbyScene = false;
	private bool _quickGoToLobbyScene = false;

	private ActState _state;
	
	private static cs_scratch_main _instance = null;

	#region get
	private int[] testPrize = new int[]{ 2, 3 };

	public PanelScratchSelectTableControl getNguiScratchLobby {
		get {
			return _cs_ngui_scratch_lobby;
		}
	}
	public cs_ngui_scratch_menu getNguiScratchMenu {
		get {
			return _cs_ngui_scratch_menu;
		}
	}
	public cs_ngui_scratch_ingame getNguiScratchGame {
		get {
			return _cs_ngui_scratch_ingame;
		}
	}
	public PanelTopBarControl getNguiTopBar {
		get {
			return _cs_ngui_top_bar;
		}
	}
	public cs_ngui_side_bar getNguiSideBar {
		get {
			return _cs_ngui_side_bar;
		}
	}
	public cs_ngui_rename getNguiRename {
		get {
			return _cs_ngui_rename;
		}
	}
	public cs_ngui_paytable getNguiPayTable {
		get {
			return _cs_ngui_paytable;
		}
	}
	public PanelNewsControl getNguiNews {
		get {
			return _cs_ngui_news;
		}
	}
	public cs_ngui_InAppPurchase getNguiInAppPurchase {
		get {
			return _cs_ngui_InAppPurchase;
		}
	}
	public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound {
		get {
			return _cs_ngui_activity_money_rebound;
		}
	}
	public cs_ngui_club getNguiClub {
		get {
			return _cs_ngui_club;
		}
	}
	public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame {
		get {
			return _cs_ngui_tournament_inGame;
		}
	}
	public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame {
		get {
			return _cs_ngui_unionsbattle_inGame;
		}
	}

	public int Current_bet_index {
		get {
			return _curBetIndex;
		}
	}
	public uint getCurBet {
		get {
			return _curBet;
		}
	}
	/// <summary>
	/// Set in Awake and reset to null in V_Destroy, so it is null whenever no scratch scene is
	/// alive.
	/// </summary>
	public static cs_scratch_main getInstance {
		get {
			return _instance;
		}
	}
	public int CurScratchID {
		get {
			return _curScratchID;
		}
	}
	public bool IsTournament {
		get {
			return _isTournament;
		}
	}
	public scratchResultData getResultData {
		get {
			return _curScratchResult;
		}
	}
	public scratchInGameData getCurInGameData {
		get {
			return _curScratchInGameData;
		}
	}
	public bool LuckyStarGoLobbyScene {
		get {
			return _luckyStarGoLobbyScene;
		}
		set {
			_luckyStarGoLobbyScene = value;
		}
	}
	public bool QuickGoToLobbyScene {
		get {
			return _quickGoToLobbyScene;
		}
		set {
			_quickGoToLobbyScene = value;
		}
	}
	public ActState getState {
		get {
			return _state;
		}
	}
	#endregion

	/// <summary>
	/// Builds every panel the scene needs and instantiates the card manager prefab under
	/// _main_game. It then registers this object as the current process and hides the loading page,
	/// which moves it off screen rather than deactivating it.
	/// </summary>
	void Awake() 
	{
		Holoville.HOTween.HOTween.Init(true, true, true);
		
		_playerSelfData = cs_player_self_data.getInstance;


		_cs_ngui_scratch_lobby 		  	 = new PanelScratchSelectTableControl();
		_cs_ngui_scratch_lobby.Create().Show();

		_cs_ngui_scratch_menu 		  	 = new cs_ngui_scratch_menu();
		_cs_ngui_scratch_menu.create(DefNguiNameID.SCRATCH_MENU);

		_cs_ngui_scratch_ingame 	 = new cs_ngui_scratch_ingame();
		_cs_ngui_scratch_ingame.create(DefNguiNameID.SCRATCH_INGAME);

		_cs_ngui_news 			= new PanelNewsControl(new Vector3(-3f, 289, 0), new Vector3(1f, 0.8f, 1f));
		_cs_ngui_news.Create();

		_cs_ngui_top_bar 		  = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show();
		_cs_ngui_top_bar.ScratchState = 0;

		_cs_ngui_side_bar 		  = new cs_ngui_side_bar(true);
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR);
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
		
		_cs_ngui_login_type		 = new cs_ngui_login_type(true);
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE);
		_cs_ngui_phone_login	 = new cs_ngui_phone_login(true);
		_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN);
				
		// Lets the phone login panel use the shared account-binding handler in cs_main.
		_cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

		_cs_ngui_rename 		 	 = new cs_ngui_rename();
		_cs_ngui_rename.create(DefNguiNameID.RENAME, false);

		_cs_ngui_InAppPurchase 		 = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE);
		
		_cs_ngui_club 				= new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB);

		string path = "_prefab/sm2/inGame/panel_scratch_kind";
		GameObject obj = (GameObject)ResourcesBundleLoader.Load(path);
		GameObject item = GameObject.Instantiate(obj) as GameObject;

		item.transform.parent         = _main_game.transform;
		item.transform.localScale    = obj.transform.localScale;
		item.transform.localPosition = obj.transform.localPosition;
		
		// The card manager lives on the instantiated prefab, so the prefab must carry a
		// cs_scratch_manager component or later calls such as initState fail.
		_cs_scratch_manager = item.GetComponent<cs_scratch_manager>();
		
		cs_main.getInstance.getPM.objProcNow = this;
		_instance = base.gameObject.GetComponent<cs_scratch_main>();
		
		// The message logged here asks for the loading page object to be assigned in the
		// inspector. showLoadingPage on the next line dereferences it either way.
		if(_loadingPage == null) Debug.LogError("請把load_page物件拖進Loading Page");
		showLoadingPage(false);
	}
	
	/// <summary>
	/// Runs once the scene starts. It turns off the daily reward, sends the player's level and
	/// money to the info observers, and asks for jackpot info. If another scene queued a quick-play
	/// card, it joins that card at once.
	/// </summary>
	protected override void V_Start()
	{
		_playerSelfData.canGetDayReward = false;

		cs_main csmain = cs_main.getInstance;

		_game_control = csmain.getCsScratch;		
		
		csmain.getCsAudioM.playBGMusic(2);


		//info subject
		ArrayList playerLevel = new ArrayList();
		playerLevel.Add(_playerSelfData.net_id);
		playerLevel.Add(_playerSelfData.full_show_info.main_level);
		playerLevel.Add(0);
		
		PlayInfoSubject.Instance.SubjectNotify(PlayInfoObserver.DELTA_VALUE_TYPE.USER_INFO_LEVEL, playerLevel);
		
		ArrayList playerMoney = new ArrayList();
		playerMoney.Add(_playerSelfData.net_id);
		playerMoney.Add(_playerSelfData.full_show_info.money);
		
		PlayInfoSubject.Instance.SubjectNotify(PlayInfoObserver.DELTA_VALUE_TYPE.USER_INFO_MONEY, playerMoney);
		//info subject

		cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());

		// QuickPlayID is -1 when nothing is queued. It is reset to -1 before use, so the quick
		// join happens only once.
		int qid = _game_control.QuickPlayID;
		if(qid != -1)
		{
			_game_control.QuickPlayID = -1;
			int t = _playerSelfData.GetLocaleTempo();
			cs_net_sender.getInstance.sendJoinScratch(qid, t);
			if(GameConfig.DEBUG)
				Debug.LogWarning("load & 進入卡片");
			loadBundle(qid);
		}
	}
	
	/// <summary>
	/// On a tournament card, refreshes the in-game tournament timer every frame. About every 3
	/// seconds it clears the cached rank info and asks the server for new ranks.
	/// </summary>
	void Update () 
	{
		if(GameConfig.TOURNAMENT_LOBBY)
		{
			if(_isTournament && _cs_ngui_tournament_inGame != null)
			{
				_cs_ngui_tournament_inGame.timeUpdate();

				_reflashTimer += Time.deltaTime;
				if(_reflashTimer > 3f)
				{
					_reflashTimer = 0;
					cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
					cs_net_sender.getInstance.sendClientAction(41, 4, _tournament_id);
				}
			}
		}

		if(_cs_ngui_club != null)
			_cs_ngui_club.Update();
		
	}
	
	/// <summary>
	/// Sends a jackpot info request every 250 fixed steps. The counter goes back to 0 on each send,
	/// so the outer check always passes.
	/// </summary>
	void FixedUpdate()
	{
		if(_ping_jp_timer < 250)
		{
			_ping_jp_timer++;
			
			if(_ping_jp_timer >= 250)
			{
				cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GetLocaleTempo());
				_ping_jp_timer = 0;
			}
		}
		
		// ScratchState is 1 only after loadPatchData finishes and 0 in the lobby, so auto-spin
		// only counts down on an open card. Once the timer reaches AutoSpinDelayFrame, isAutoSpin
		// is cleared so the round starts only once. The round then starts only if the next card is
		// affordable.
		if (_game_control.isAutoSpin && _cs_ngui_top_bar.ScratchState == 1)
		{
			_game_control.AutoSpinTimer++;
			if (_game_control.AutoSpinTimer >= _game_control.AutoSpinDelayFrame) 
			{
				_game_control.isAutoSpin = false;

				if(checkMoneyEnough())
				{					
					StartCoroutine(ChangeStep(ActState.askResult));
				}
			}
		}


		if(_cs_ngui_activity_money_rebound != null)
		{
			_cs_ngui_activity_money_rebound.FixedUpdate();
		}
		
		cs_main.getInstance.getActivityMng.FixedUpdate();
		
		_cs_ngui_scratch_ingame.FixedUpdate();
	}
	
	/// <summary>
	/// Tears down the scene: clear stops coroutines and unloads the card bundle, then every panel
	/// is destroyed. The optional paytable and rebound panels are destroyed only if they exist.
	/// Looping win sounds are stopped and all tweens are killed before the instance is cleared.
	/// </summary>
	protected override void V_Destroy()
	{
		clear();

		_cs_ngui_scratch_lobby.Destroy();
		_cs_ngui_scratch_lobby.destroy();
		_cs_ngui_scratch_menu.destroy();
		_cs_ngui_scratch_ingame.destroy();
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy();
		_cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_login_type.destroy();
		_cs_ngui_phone_login.destroy();

		if(_cs_ngui_paytable != null)
			_cs_ngui_paytable.destroy();


		_cs_ngui_news.Destroy();
		_cs_ngui_club.destroy();

		if(_cs_ngui_activity_money_rebound != null)
		{
			_cs_ngui_activity_money_rebound.destroy();
		}

		cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");

		HOTween.Pause();
		HOTween.Kill();   
		cs_main.getInstance.getActivityMng.DestoryActivityUI();

		_instance = null;
		if(GameConfig.DEBUG)
			Debug.Log("in game was destroyed");
	}
	
	#region bundle

	/// <summary>
	/// Builds the loaded card from the shared game bundle. It does nothing if there is no asset
	/// bundle manager, and then _isLoadFinish stays false and initScratchBase keeps waiting. The
	/// background and bonus game are instantiated here, but the plate prefab is passed to initCard
	/// as is.
	/// </summary>
	private void loadPatchData()
	{
		cs_g_assetbundle_manager csm = cs_main.getInstance.getCsAM;
		if(csm != null) 
		{
			GameObject background_p = csm.GameBundle.GetGameObject(ScratchRequest.Key.background.ToString());
			GameObject background = GameObject.Instantiate(background_p);
			
			GameObject plate_p = csm.GameBundle.GetGameObject(ScratchRequest.Key.plate.ToString());
			
			GameObject bonusGame_p = csm.GameBundle.GetGameObject(ScratchRequest.Key.bonusGame.ToString());
			GameObject bonusGame = GameObject.Instantiate(bonusGame_p) as GameObject;
			bonusGame.name = "scratch";

			cs_main.getInstance.getCsAudioM.loadPatchData(csm.GameBundle.GetGameObject(ScratchRequest.Key.patch_music.ToString()));

			int isTournament = _cs_scratch_data_xml.getIsTournament;
			// A card counts as a tournament card only if its data flags it with 1, tournaments are
			// open, and this game type is flagged for tournaments.
			if(isTournament == 1 && cs_xml_data.getInstance.isTournamentOpen() && cs_xml_data.getInstance.getGameIsTournament(3))
			{
				_isTournament = true;
			}
			else
			{
				_isTournament = false;
			}

			int layoutType = _cs_scratch_data_xml.getLayoutType;
			_layoutType = layoutType;

			// The tournament and unions battle panels are created only once per card; clear
			// destroys them. Both move the news panel aside; goScratchLobby puts it back.
			if(_isTournament && _cs_ngui_tournament_inGame == null)
			{
				_tournament_id = cs_xml_data.getInstance.getTournamentIdByScratchID(_curScratchID);
				_cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(_tournament_id, 15);
				_cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME);
				_cs_ngui_news.SetPosition(-200, 286);
				_cs_ngui_news.SetScale(1f, 0.8f);
			}
			int isUnionsBattle = _cs_scratch_data_xml.getIsUnionsBattle;
			if(isUnionsBattle == 1 && cs_main.getInstance.getActivityMng.CheckActivityState(17))
				_isUnionsBattle = true;
			else _isUnionsBattle = false;
			if(_isUnionsBattle && _cs_ngui_unionsbattle_inGame == null)
			{
				_cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(0, 15, false);
				_cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME);
				_cs_ngui_news.SetPosition(-200, 286);
				_cs_ngui_news.SetScale(1f, 0.8f);
			}

			_cs_ngui_scratch_menu.switchMenu(layoutType);
			_cs_ngui_scratch_menu.setAutoSkip(cs_main.getInstance.getCsGc.isAutoSpinSkip[11]);
			_cs_ngui_scratch_ingame.initCard(_curScratchID, background, bonusGame, plate_p, layoutType, _isTest);

			// The in-game data may come from the server before or after the bundle finishes
			// loading. If it is here already, the starting bet is picked now; otherwise _curBet
			// keeps its old value until the player changes the bet.
			if(_curScratchInGameData != null)
			{
				_curBetIndex = getSuggestBet();

				_curBet = _curScratchInGameData.betBuffer[_curBetIndex];
				if(GameConfig.DEBUG)
					Debug.LogWarning("選bet = " + _curBet + ",  index = " + _curBetIndex);

				_cs_ngui_scratch_menu.setBetNum(_curBet);
				_cs_ngui_scratch_ingame.getScratchCtrl.getScratchBase.resetCardTexture(_curBetIndex);
				_cs_ngui_scratch_ingame.setCardBackGround(_curBetIndex);

				ScratchBetData d = _curScratchInGameData.getBetData(_curBet);
				if(d != null)
				{
					updateScratchNum(_curScratchID, d.amount, d.cumulation);
				}
			}

			csm.clearBuffer();

			// Setting ScratchState to 1 enables the auto-spin countdown in FixedUpdate. Setting
			// _isLoadFinish releases the first wait in initScratchBase.
			_cs_ngui_top_bar.ScratchState = 1;
			_isLoadFinish = true;
		}
	}

    /// <summary>
    /// Downloads the current card's game data and reports any errors back through errorMsgs. On
    /// failure the errors are joined into one message and queued through the message manager, and
    /// no card is built. On success it builds the card, switches music, binds the card's sound
    /// effects and starts initScratchBase.
    /// </summary>
    private IEnumerator loadScratchWithAssetbundle()
    {
        List<string> errorMsgs = new List<string>();

        var data = DatasManager.Get<GameTableDatas>().GetDataByScratchId(_curScratchID);

        yield return CoroutineV2.Single(data.DownloadGame(false, x => { return; }, 0, 100, errorMsgs)).Start();

        

        if (errorMsgs.Count > 0)
        {
            string MsgText = string.Empty;
			errorMsgs.ForEach(x => MsgText += x);

            //MSG 4003
            ArrayList msgArray = new ArrayList();
            msgArray.Add((int)0);
            msgArray.Add((int)4003);
            msgArray.Add((bool)true);
            msgArray.Add(new object[] { MsgText });
            cs_main.getInstance.getCsMM.addMessage(1, msgArray);
            yield return null;
        }
        else
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("scratch bundle load over");

            loadPatchData();
            cs_main.getInstance.getCsAudioM.playBGMusic(3);
            cs_main csmain = cs_main.getInstance;
            csmain.getCsAudioM.bindSound("effect_page");
            csmain.getCsAudioM.bindSound("effect_fail");
            csmain.getCsAudioM.bindSound("effect_win_s");
            csmain.getCsAudioM.bindSound("effect_win_m");
            csmain.getCsAudioM.bindSound("effect_win_b");
            csmain.getCsAudioM.bindSound("effect_scratch");
            csmain.getCsAudioM.bindSound("effect_bar_add");

            StartCoroutine("initScratchBase");
        }
        
    }
	
	/// <summary>
	/// Shows the loading page by moving it to the origin and hides it by moving it 1000 units down.
	/// </summary>
	private void showLoadingPage(bool isShow)
	{
		if(isShow) {
			_loadingPage.transform.localPosition = Vector3.zero;
		}else{
			_loadingPage.transform.localPosition = new Vector3(0, -1000, 0);
		}
	}

	/// <summary>
	/// Returns from a card to the table lobby. It asks for fresh lobby info, hides the card panels
	/// and sets ScratchState to 0, which stops auto-spin ticking. It then resets all per-round
	/// state.
	/// </summary>
	public void goScratchLobby()
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(2);
		_cs_ngui_scratch_menu.showLoadPage(false);
		cs_net_sender.getInstance.sendAskGetScratchAllInfo();
		_cs_ngui_scratch_lobby.Show();

		_cs_ngui_scratch_menu.setMenuAuto(false);
		_cs_ngui_scratch_menu.showMenu(false);
		_cs_ngui_scratch_ingame.showInGame(false);
		_cs_ngui_scratch_ingame.reset();

		_cs_scratch_manager.initState();
		
		_cs_ngui_top_bar.ScratchState = 0;

		// The lucky star exit leaves the game only if the lucky star state is no longer YES;
		// otherwise the flag stays set.
		if(_luckyStarGoLobbyScene)
		{
			/* 判斷幸運轉盤是不是真的退啦 */
			if(cs_main.getInstance.getTournamentData.LuckyStarState != (int)LuckyStarState.YES)
			{
				_cs_ngui_top_bar.leaveGame();
				_luckyStarGoLobbyScene = false;
			}
		}
		if(_quickGoToLobbyScene)
		{
			_cs_ngui_top_bar.leaveGame();
			_quickGoToLobbyScene = false;
		}

		// The idle step has no yield, so it finishes at once. That is why the StopAllCoroutines
		// inside clear below cannot cancel it.
		StartCoroutine(ChangeStep(ActState.idle));
		
		_curScratchInGameData = null;
		_curScratchResult 	  = null;
		_checkRewardIndex 	  = 0;
		_curScratchWin 		  = 0;
		_shouldClaim 		  = false;
		_leaveLock 			  = false;

		clear();

		_cs_ngui_news.SetPosition(-3f, 289);
	}

	/// <summary>
	/// Stops every coroutine on this object, including loading, polling, claim steps and skip
	/// timers, and turns auto-spin off. It then destroys the per-card panels and unloads the card
	/// bundle together with any objects loaded from it.
	/// </summary>
	private void clear()
	{
		StopAllCoroutines();
		btn_set_autospin(false);

		if(_cs_ngui_paytable != null)
		{
			_cs_ngui_paytable.destroy();
			_cs_ngui_paytable = null;
		}

		if(GameConfig.TOURNAMENT_LOBBY)
		{
			if(_isTournament && _cs_ngui_tournament_inGame != null)
			{
				_cs_ngui_tournament_inGame.destroy();
				_cs_ngui_tournament_inGame = null;
			}
		}

		if(_cs_ngui_unionsbattle_inGame != null && _isUnionsBattle)
		{
			_cs_ngui_unionsbattle_inGame.destroy();
			_cs_ngui_unionsbattle_inGame = null;
		}

		if(_curAsset != null)
		{
			_curAsset.Unload(true);
			_curAsset = null;
		}
	}
	
	/// <summary>
	/// Starts loading a card. The loading coroutine is started by name, so StopAllCoroutines in
	/// clear can stop it.
	/// </summary>
	public void loadBundle(int scratch_id)
	{
		_curScratchID = scratch_id;
		_isLoadFinish = false;
		_cs_scratch_data_xml = cs_xml_data.getInstance.getScratchData(scratch_id);

		showLoadingPage(true);
		StartCoroutine("loadScratchWithAssetbundle");
	}
	
	/// <summary>
	/// Called once both loading and data are ready. It swaps the lobby for the card menu and
	/// in-game view and resets the scratch surface.
	/// </summary>
	private void firstInGame()
	{
		showLoadingPage(false);
		
		_cs_ngui_scratch_lobby.Hide();
		_cs_ngui_scratch_menu.showMenu(true);
		_cs_ngui_scratch_menu.setEnableAllButton(true);		
		_cs_ngui_scratch_ingame.showInGame(true);

		_cs_ngui_scratch_ingame.resetScratch();
	}
	
	public void getCard(bool auto)
	{
		cs_net_sender.getInstance.sendAskScratchResult(_curScratchID, _curBet, auto);
	}
	
	#endregion

	#region ngui

	/// <summary>
	/// Does nothing; lobby data is not used here.
	/// </summary>
	public void setScratchLobbyData(scratchLobbyData lobbyData)
	{
	}

	/// <summary>
	/// Accepts in-game data only for the card that is open. Data for any other id is logged as an
	/// error and dropped.
	/// </summary>
	public void setScratchData(scratchInGameData data)
	{
		if(data.scratchID == _curScratchID)
		{
			_curScratchInGameData = data;
			ScratchBetData d = _curScratchInGameData.getBetData(_curBet);
			if(d != null)
			{
				updateScratchNum(_curScratchID, d.amount, d.cumulation);
			}
		}
		else
		{
			Debug.LogError("id資料錯誤");
		}
	}

	/// <summary>
	/// Updates for other card ids are ignored. The stored amount is what checkMoneyEnough later
	/// uses to let owned cards be played without cash.
	/// </summary>
	public void updateScratchNum(int scratchID, int amount,  int cumulation, int freeNum = 0)
	{
		if(scratchID == _curScratchID)
		{
			_curOwnNum = amount;
			_cs_ngui_scratch_menu.setOwnScratchNum(_layoutType, amount);
			_cs_ngui_scratch_ingame.setBonusProgress(cumulation, freeNum);
			
			if(GameConfig.DEBUG)
				Debug.Log("購買刮刮卡(更新ui數量), scratchID = " + scratchID + ",  持有:" + amount + ", 累計:" + cumulation + ", 免費贈卡:" + freeNum);
		}
	}
	
	/// <summary>
	/// Entry point once a result has arrived. It moves the state machine to setResult, which reads
	/// the result from the shared scratch control.
	/// </summary>
	public void setScratchRusult()
	{
		StartCoroutine(ChangeStep(ActState.setResult));
	}

	/// <summary>
	/// Restores the background music volume. If a claim is still running, it re-enters claimResult
	/// so that the next LINK or jackpot prize can be shown, or the round can finish.
	/// </summary>
	public void onRewardClear()
	{
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		if(_state == ActState.claimResult)
		{
			StartCoroutine(ChangeStep(ActState.claimResult));
		}
	}
	#endregion

	#region private func

	/// <summary>
	/// Polls every 0.3 seconds until the bundle is loaded and the in-game data has arrived,
	/// whichever comes last, and then shows the card.
	/// </summary>
	private IEnumerator initScratchBase()
	{
		while (!_isLoadFinish) {	
			yield return new WaitForSeconds(0.3f);	
		}

		while (_curScratchInGameData == null) {
			yield return new WaitForSeconds(0.3f);
				
		}

		_cs_ngui_scratch_ingame.setScratchData(_curScratchInGameData.getBetData(_curBet));
		firstInGame();
	}

	private uint getSuggestBet_old()
	{
		uint r = 1;
		for (int i = 0; i < _curScratchInGameData.totalBet; i++)
		{
			uint playerMoney = _curScratchInGameData.betBuffer[i];
			
			if(playerMoney < _playerSelfData.full_show_info.money)
			{
				r = playerMoney;
				_curBetIndex = i;
			}
			else
			{
				Debug.LogError("金錢不足一次, 預設顯示第一筆");
				_curBetIndex = 0;
				r = _curScratchInGameData.betBuffer[0];
				break;
			}
		}

		if(GameConfig.DEBUG)
			Debug.LogWarning("選bet = " + r + ",  index = " + _curBetIndex);


		return r;
	}

	/// <summary>
	/// Picks the starting bet from the player's money divided by 300, with a floor of 1. It returns
	/// the last index whose bet is at most that amount, or 0 if none is. Example: money 30000 gives
	/// 100; with bets {50, 100, 500} indexes 0 and 1 qualify, so 1 is returned. With no player info
	/// it returns 0.
	/// </summary>
	private int getSuggestBet()
	{
		double _landNum = 1;
		int bet_index = 0;

		cs_player_full_show_info	info = _playerSelfData.full_show_info;

		if(info != null)
		{
			//計算可玩幾局		
			int luckyRate = 300;
			_landNum = info.money / luckyRate;
			if(_landNum <= 1)
				_landNum = 1;

			int count = _curScratchInGameData.betBuffer.Count;
			for (int i = 0; i < count; i++)
			{
				if(_curScratchInGameData.betBuffer[i] <= _landNum)
				{
					bet_index = i;
				}
			}
		}
		
		if(GameConfig.DEBUG)
			Debug.LogWarning("index = " + bet_index + ", 至少可以讓玩家玩: " + _landNum);

		return bet_index;

	}

	/// <summary>
	/// Bet changes are allowed only in idle. The index wraps, so with three bets, index 2 goes to 0
	/// here, and index 0 goes to 2 in btn_bet_down.
	/// </summary>
	public void btn_bet_up()
	{
		if(_state != ActState.idle) return;

		_curBetIndex ++;
		if(_curBetIndex >= _curScratchInGameData.betBuffer.Count) {
			_curBetIndex = 0;
		}
		
		changeBet(_curBetIndex);
	}
	
	public void btn_bet_down()
	{
		if(_state != ActState.idle) return;

		
		_curBetIndex --;
		if(_curBetIndex < 0) {
			_curBetIndex = _curScratchInGameData.betBuffer.Count - 1;
		}
		
		changeBet(_curBetIndex);
	}
	
	/// <summary>
	/// Applies a bet index. It updates the shown bet, the prize list, the card look and the
	/// owned-card count for that bet. Changing the bet while auto-spin is on turns auto off through
	/// the menu.
	/// </summary>
	private void changeBet(int betIndex)
	{
		if(betIndex < 0 || betIndex >= _curScratchInGameData.betBuffer.Count)	
		{
			Debug.LogError("changeBet error, index = " + betIndex);
			return;
		}
		
		_curBet = _curScratchInGameData.betBuffer[betIndex];
		_cs_ngui_scratch_menu.setBetNum(_curBet);
		_cs_ngui_scratch_ingame.updatePirzeContent(_curScratchInGameData.getPrize(_curBet));
		_cs_ngui_scratch_ingame.setCurBetIndex(betIndex);
		_cs_ngui_scratch_ingame.changeBetAnim();

		ScratchBetData d = _curScratchInGameData.getBetData(_curBet);
		if(d != null)
		{
			updateScratchNum(_curScratchID, d.amount, d.cumulation);
		}


		if(_game_control.AutoSpinSwitch)
		{
			_cs_ngui_scratch_menu.setMenuAuto(false);
		}
	}
	
	/// <summary>
	/// Builds the paytable panel the first time. After that it refreshes and shows the same panel
	/// until clear destroys it.
	/// </summary>
	public void btn_show_paytable()
	{
		if(_cs_ngui_paytable == null)
		{
			_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_scratch", true);
			_cs_ngui_paytable.create(DefNguiNameID.PAYTABLE);
			_cs_ngui_paytable.createScratchContent(_curScratchInGameData.scratchID, _curScratchInGameData, _curBet);
		}
		else
		{
			_cs_ngui_paytable.updateScratchContent(_curScratchInGameData.scratchID, _curScratchInGameData, _curBet);
			_cs_ngui_paytable.visible = true;
		}
	}

	/// <summary>
	/// The return value reports only whether the card is affordable. A round starts only from idle
	/// or scrollPageAnimFin, so a true return does not mean one began.
	/// </summary>
	public  bool btn_ask_result()
	{
		if(checkMoneyEnough()) 
		{
			if(_state == ActState.idle || _state == ActState.scrollPageAnimFin)
			{
				StartCoroutine(ChangeStep(ActState.askResult));
			}

			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// If no result is held yet, it marks the round to be claimed and asks for a card, so setResult
	/// goes straight on to claimResult. Otherwise it starts the claim unless one is already
	/// running.
	/// </summary>
	public void btn_prize_claim()
	{
		if(_curScratchResult == null)
		{
			_shouldClaim = true;
			btn_ask_result();
		}
		else
		{
			if(_state != ActState.claimResult)
				StartCoroutine(ChangeStep(ActState.claimResult));
		}
	}

	/// <summary>
	/// Turning auto on restarts the delay timer. From idle it arms the next round; during setResult
	/// it claims the shown card at once. Turning it off clears both flags.
	/// </summary>
	public void btn_set_autospin(bool isAuto)
	{
		if(isAuto)
		{
			_game_control.AutoSpinSwitch = true;
			_game_control.AutoSpinTimer = 0;
			
			if (_state == ActState.idle)
			{
				_game_control.isAutoSpin = true;
			}
			else if (_state == ActState.setResult)
			{
				StartCoroutine(ChangeStep(ActState.claimResult));
			}
		}
		else
		{
			_game_control.isAutoSpin = false;
			_game_control.AutoSpinSwitch = false;
		}
	}

	/// <summary>
	/// Manual scratching is allowed only while a result is shown and auto-spin is off.
	/// </summary>
	public bool checkStateCanScratch ()
	{
		if(_state == ActState.setResult && !_game_control.AutoSpinSwitch)
			return true;
		else
			return false;
	}
	public bool checkLeaveLock ()
	{
		return _leaveLock;
	}
	
	public void sendScratchLayoutLog(string strLog)
	{
		cs_net_sender.getInstance.sendScratchLayout(_curScratchID, _curBet, strLog);
	}
	
	public void callback_scrollpage_finish()
	{
		StartCoroutine(ChangeStep(ActState.scrollPageAnimFin));
	}
	
	/// <summary>
	/// Negative prize amounts are ignored; others go to the card manager's win display.
	/// </summary>
	public void OnGetMoney(double prizeMoney, int winType, bool isFirstPrize)
	{
		if(prizeMoney < 0) return;

		_cs_scratch_manager.OnPrizeWin(prizeMoney, winType, isFirstPrize);
	}
		
	#endregion

	/// <summary>
	/// When the player has no owned cards, the current bet must not exceed their money. On failure
	/// it also turns auto-spin off, drops any pending claim and fires a discount purchase trigger.
	/// </summary>
	private bool checkMoneyEnough()
	{
		// 使用剩餘的刮刮卡，則不用檢查目前持有現金
		if (_curOwnNum > 0)
		{
			return true;
		}
		
		double playerMoney = _playerSelfData.full_show_info.money;
		
		if( playerMoney < _curBet )
		{
			if(GameConfig.DEBUG)
				Debug.LogError("財產不足 = " + playerMoney + ", 卡片售價 = " + _curBet);

			if(_game_control.AutoSpinSwitch)
			{
				_cs_ngui_scratch_menu.setMenuAuto(false);
			}
			_shouldClaim = false;
			
			DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Picks one sound for the whole result. With no prizes it plays the fail sound. Otherwise the
	/// first LINK found from the second prize on wins; failing that, the prize with the lowest type
	/// value is used. LINK plays the medium win sound, the five jackpot types play the big one, and
	/// anything else plays the small one.
	/// </summary>
	private void playSound()
	{
		if(_curScratchResult.totalPrize == 0)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_fail", true);
		}
		else
		{
			int prizeType = _curScratchResult.prizeType[0];
			
			
			for(int i = 1; i < _curScratchResult.totalPrize; i++)
			{
				int curType = _curScratchResult.prizeType[i];
				if(curType == (int)eSCRATCH_WIN_TYPE.LINK)
				{
					prizeType = curType;
					break;
				}
				else
				{
					if(curType < prizeType)
					{
						prizeType = curType;	
					}
				}
			}
			
			if(prizeType == (int)eSCRATCH_WIN_TYPE.LINK)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_m", true);
			}
			else if(prizeType == ((int)eSCRATCH_WIN_TYPE.JP_1) 
			        || prizeType == ((int)eSCRATCH_WIN_TYPE.JP_2) 
			        || prizeType == ((int)eSCRATCH_WIN_TYPE.JP_3) 
			        || prizeType == ((int)eSCRATCH_WIN_TYPE.JP_4) 
			        || prizeType == ((int)eSCRATCH_WIN_TYPE.JP_5))
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_b", true);
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_s", true);
			}
		}
	}
	
	/// <summary>
	/// Coroutine state machine. _state and the menu buttons change right away, before any waiting.
	/// A nested StartCoroutine runs the next step up to its first yield before the caller goes on,
	/// so later lines in the caller run after that step has already begun.
	/// </summary>
	private IEnumerator ChangeStep(ActState step)
	{
		_state = step;
		_cs_ngui_scratch_menu.changeBtnState(_state);

		switch (_state)
		{
			case ActState.idle:				
				break;
				
			case ActState.askResult:
				getCard(_game_control.AutoSpinSwitch);
				_cs_ngui_scratch_menu.showLoadPage(true);
				// After half a second with no result, the loading page is darkened. The state
				// check makes sure a result that arrived, or a state that moved on, is left alone.
				yield return new WaitForSeconds(0.5f);
				if(_curScratchResult == null && _state == ActState.askResult)
				{
					if(GameConfig.DEBUG)
						Debug.LogWarning("loading超過0.5秒，loading Page變黑色");

					_cs_ngui_scratch_menu.showLoadPage(true, true);
				}
				break;
				
			case ActState.setResult:
				_curScratchResult = _game_control.getScratchResultData;
				_cs_scratch_manager.initState();
				updateScratchNum(_curScratchID, _curScratchResult.amount, _curScratchResult.cumulation, _curScratchResult.freeNum);
				
				// Adds up the value of every prize type on the card at the current bet. The sum is
				// sent with the claim and reset to 0 when the claim finishes.
				for(int i = 0; i < _curScratchResult.totalPrize; i++)
				{
					double prize = getCurInGameData.getPrize(_curBet, _curScratchResult.prizeType[i]);
					_curScratchWin += prize;
				}
				
				_cs_ngui_scratch_ingame.setScratchResult(_curScratchResult);
				
				_cs_ngui_scratch_menu.showLoadPage(false);
				
				if(_shouldClaim || _game_control.AutoSpinSwitch)
				{
					StartCoroutine(ChangeStep(ActState.claimResult));
					_shouldClaim = false;
				}
				break;
				
			case ActState.claimResult:
				
				// Only the first entry into a claim plays the scratch animation, sends the claim,
				// checks for a leave lock and plays the sound. Re-entries from onRewardClear
				// resume where the prize scan stopped.
				if(_checkRewardIndex == 0)
				{
					_cs_ngui_scratch_ingame.callAutoScratchAnim();
					
					yield return new WaitForSeconds(0.75f);
					
					cs_net_sender.getInstance.sendAskScratchClaim(_curScratchID, _curBet, _curScratchWin);

					if (checkBigWinRewqrd())
					{
						_leaveLock = true;
					}

					_cs_ngui_scratch_ingame.callCheckPrize();
					
					playSound();				

				}

				int count = _curScratchResult.totalPrize;
				
				// Stops at the next LINK or jackpot prize, shows it, and saves where to resume.
				// Example: prizes {normal, JP_1, LINK}. The first pass shows JP_1 as the first
				// prize and sets the index to 2. After onRewardClear, LINK is shown and the index
				// becomes 3. After the next onRewardClear, the scan finds nothing and the round
				// ends.
				for(int i = _checkRewardIndex; i < count; i++)
				{
					int pType = _curScratchResult.prizeType[i];


					if( pType == (int)eSCRATCH_WIN_TYPE.LINK ||
					    pType == (int)eSCRATCH_WIN_TYPE.JP_1 ||
					    pType == (int)eSCRATCH_WIN_TYPE.JP_2 || 
					    pType == (int)eSCRATCH_WIN_TYPE.JP_3 ||
					    pType == (int)eSCRATCH_WIN_TYPE.JP_4 || 
					    pType == (int)eSCRATCH_WIN_TYPE.JP_5)
					{
						OnGetMoney(_curScratchInGameData.getPrize(_curBet, pType), pType, _checkRewardIndex == 0 ? true : false);
						_checkRewardIndex = i + 1;
						yield break;						
					}
				}
				
				// Waits 2.3 seconds before turning the page, or 1 second when the card has no
				// prizes.
				float waitTime = 2.3f;
				
				
				if(count == 0)
				{
					waitTime = 1.0f;
				}
				
				yield return new WaitForSeconds(waitTime);
					
				_curScratchResult = null;
				_checkRewardIndex = 0;
				_curScratchWin = 0;

				_luckyStarGoLobbyScene = false;
				
				_leaveLock = false;

				// Only now is the per-round state reset. The next step waits in showScrollPageAnim
				// until the page animation calls callback_scrollpage_finish.
				StartCoroutine(ChangeStep(ActState.showScrollPageAnim));
				break;
				
			case ActState.showScrollPageAnim:
				
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_page", true);
				_cs_ngui_scratch_ingame.callNextCardAnim();
				break;
				
			case ActState.scrollPageAnimFin:
				
				// Goes back to idle first. If auto-spin is still on, it re-arms the FixedUpdate
				// countdown for the next card.
				StartCoroutine(ChangeStep(ActState.idle));
				
				if(_game_control.AutoSpinSwitch) 
				{
					_game_control.isAutoSpin = true;
					_game_control.AutoSpinTimer = 0;					
				}
				
				break;
		}
	}

	/// <summary>
	/// True if any prize from the current resume index on is a LINK or jackpot type.
	/// </summary>
	private bool checkBigWinRewqrd()
	{
		int count = _curScratchResult.totalPrize;
		for(int i = _checkRewardIndex; i < count; i++)
		{
			int prizeType = _curScratchResult.prizeType[i];
			if(prizeType == (int)eSCRATCH_WIN_TYPE.LINK ||
			   prizeType == (int)eSCRATCH_WIN_TYPE.JP_1 ||
			   prizeType == (int)eSCRATCH_WIN_TYPE.JP_2 || 
			   prizeType == (int)eSCRATCH_WIN_TYPE.JP_3 ||
			   prizeType == (int)eSCRATCH_WIN_TYPE.JP_4 || 
			   prizeType == (int)eSCRATCH_WIN_TYPE.JP_5)
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Manages the one pending auto-spin skip timer. Disabling cancels it only if the id matches.
	/// Enabling replaces any pending timer, but starts a new one only when auto-spin is on, skip
	/// messages are enabled, and the skip time is positive. The string form of StopCoroutine works
	/// because the timer is always started by name.
	/// </summary>
	public void checkAutoSpinSkipMsg(int _ID, bool enable)
	{
		if(enable == false)
		{
			if(_autoSpinSkipID == _ID)
			{
				StopCoroutine("callbackAutoSpinSkipMsg");		
				_autoSpinSkipID = 0;
			}
		}
		else
		{
			if(_autoSpinSkipID != 0)
			{
				StopCoroutine("callbackAutoSpinSkipMsg");
			}
			
			if(_game_control.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
			{
				_autoSpinSkipID = _ID;
				StartCoroutine("callbackAutoSpinSkipMsg");		
			}
		}
	}
	
	/// <summary>
	/// Auto-closes the shown message only when the pending id matches this skip type and that type
	/// is enabled. The current message type must also match, and the message object must implement
	/// the skip interface.
	/// </summary>
	private bool checkAutoSpinSkipMessage(int SkipType,int MsgTypeID)
	{
		if(_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] == true)
			if(cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
			{
				cs_ngui_message_autospinskip_interface msgObj = null;
				
				msgObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
				
				if(msgObj != null)
				{
					msgObj.checkAutoSpinSkip();
					return true;
				}
			}
		
		return false;
	}
	
	/// <summary>
	/// Waits the configured skip time, then checks that auto-spin and skip messages are still on.
	/// It tries the skip using the message type paired with the pending id, and always clears the
	/// id when done.
	/// </summary>
	private IEnumerator callbackAutoSpinSkipMsg()
	{
		if(cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
		{
			_autoSpinSkipID = 0;
			yield break;
		}
		
		yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
		
		if(!cs_main.getInstance.getCsScratch.AutoSpinSwitch || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
		{
			_autoSpinSkipID = 0;
			yield break;		
		}
		
		if(_autoSpinSkipID == 9)
		{
			checkAutoSpinSkipMessage(_autoSpinSkipID,50);//結算獎金
		}
		else
		{
			checkAutoSpinSkipMessage(_autoSpinSkipID,67);			
		}
		
		_autoSpinSkipID = 0;
		yield break;
		
	}
}
