/*
 * Runs the in-game boss-fight panel. On creation it binds the gate, boss, hit, heart, news and
 * rank widgets, then reacts to notifications from the boss-fight and game-state subjects. SetBoss
 * drives the boss state kept in _curBossState (1 notice, 2 fight, 3 dead, 4 finish), and that
 * state decides the gate animations, the boss animations and the 3-second server poll in Update.
 * Each boss model is loaded from an asset bundle once per boss id, cached in _bossBuf and handed
 * to cs_boss_animation_manager; _isDownloading blocks a second load, and any animation work, while
 * one is in flight. Anchors are hidden by moving them far away, not by deactivating them, and
 * ShowUI brings them back to the saved positions.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_ngui_bossFight_inGame : cs_ngui_base
{
	/// <summary>
	/// Hit types compared with the first argument of notification 1006 in ShowHit.
	/// </summary>
	private readonly int HIT_TYPE_NORMAL = 0;
	private readonly int HIT_TYPE_SMITE = 1;
	private readonly int HIT_TYPE_CRITICAL = 2;
	/// <summary>
	/// Animation ids passed to cs_boss_animation_manager; SetAnimObj plays ANIMATION_ACT_DIE once
	/// and loops every other id.
	/// </summary>
	private readonly int ANIMATION_ACT_ATTACK = 111;
	private readonly int ANIMATION_ACT_HIT = 222;
	private readonly int ANIMATION_ACT_DIE = 333;
	private readonly int ANIMATION_ACT_STUN = 444;
	/// <summary>
	/// Assigned only at the end of SetBoss, so the cases inside its switch still see the previous
	/// state.
	/// </summary>
	private int _curBossState = -1; // -1 initial, 1 notice, 2 fight, 3 dead, 4 finish;

	/// <summary>
	/// Instantiated boss models keyed by boss id; entries are added in OnBossDownloadComplete and
	/// nothing here removes them, so a boss seen again is reused rather than reloaded.
	/// </summary>
	private Dictionary<int, GameObject> _bossBuf = new Dictionary<int, GameObject>();
	
	private UILabel _labHit;
	private UILabel _labRemainTime;
	private UILabel[] _labNews;
	private GameObject _anim2dAnchor;
	/// <summary>
	/// Positions saved after layout in V_Create; ShowUI restores them and SetTragetPosition
	/// replaces them.
	/// </summary>
	private Vector3 _anim2dOriPos;
	private GameObject _gateAnchor;
	private Vector3 _gateOriPos;
	private GameObject _gate;
	private GameObject _gateOpen;
	private GameObject _gateClose;
	private UILabel _labGateRemainTime;
	private GameObject _bigHit;
	private GameObject _criticalHit;
	private Vector3 _hitOriPos;
	private UILabel _bossPrize;
	private GameObject[] _heart;
	private GameObject[] _heartBg;
	private GameObject _initNewsWord;
	private GameObject _coinEffect;
	private UIScrollBar _newsScrollBar;
	private UIScrollView _newsScrollView;
	private GameObject _bossDiedTxt;
	
	/// <summary>
	/// Number of heart slots in use; ShowHeart indexes this many entries of the 8-slot arrays, so
	/// it must stay within 8.
	/// </summary>
	private int _bossMaxHeart;
	
	private bool _isUIOpen = false;
	/// <summary>
	/// True while a boss bundle load is in flight; it stops another load in UpdateBoss and
	/// animation work in SetAnimObj and notification 1011.
	/// </summary>
	private bool _isDownloading = false;
	
	/// <summary>
	/// Accumulates frame time in fight state; Update sends a refresh request each time it passes 3
	/// seconds.
	/// </summary>
	private float _timerforUpdate = 0f;
	/// <summary>
	/// Session the rank board was laid out for; notification 1015 rebuilds the board when the
	/// data's session differs.
	/// </summary>
	private int _curSessionId = 0;
	
	private cs_boss_animation_manager _anim_mgr;
	private cs_bossfight_data _bossAllData;
	private InGameBossData _inGameData;
	
	
	private GameObject _bossAnchor;
	private Vector3 _bossAnchorOriPos;
	private UILabel _rankTitle;
	private GameObject _rankBg;
	private GameObject _newsPanel;
	private int _rankTotalPlayer;

    public System.Action<int,int> CbSetBossState;
    public System.Action CbGateClose;

	/// <summary>
	/// Far-off position used to hide anchors while leaving them active.
	/// </summary>
	private Vector3 _hidePos = new Vector3(100000f, 100000f, 100000f);
	/// <summary>
	/// Animation id and visibility recorded by UpdateBoss, so SetAnimObj can apply them after an
	/// asynchronous load finishes.
	/// </summary>
	private int _tempAnimId;
	private bool _tempIsActive;
	/// <summary>
	/// When true, ShowBoss does nothing, and SetGateState skips the gate animations and runs the
	/// completion handlers directly.
	/// </summary>
	private bool _isInNoBossState = false;
	private RankBoard[] _RankBoardBuf;

    private bool _is1600x800 = false;
    /// <summary>
    /// One rank-board row: its object plus its name and score labels.
    /// </summary>
    public class RankBoard
    {
        public RankBoard() { }
        public GameObject Go
        {
            get;
            private set;
        }

        private UILabel _labName;
        private UILabel _labScore;

        /// <summary>
        /// Clears the labels at once, so every row starts empty.
        /// </summary>
        public void Init(GameObject go, UILabel name, UILabel score)
        {
            Go = go;
            _labName = name;
            _labScore = score;
            Clear();
        }

        public void UpdateContent(string name, double score)
        {
            _labName.text = name;
            _labScore.text = GMethod.conversionCash(score, 1);
        }

        public void Clear()
        {
            _labName.text = string.Empty;
            _labScore.text = string.Empty;
        }
    }

	/// <summary>
	/// The size flag is stored here so V_Create can choose the layout later; the panel also
	/// registers for boss-fight and game-state notifications.
	/// </summary>
	public cs_ngui_bossFight_inGame(bool is1600x800 = false) : base(false, false, null)
	{
		_prefabName = "bossFight/BossFightInGame";
		_pixelPerfect = false;

		_is1600x800 = is1600x800;

		attachObesrvCb(BossFightObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
	}

    public int GetNowSeasonID
    {
        get { return _inGameData.SessionId; }
    }

	public bool IsInNoBossState {
		get {
			return _isInNoBossState;
		}
		set {
			_isInNoBossState = value;
		}
	}

	/// <summary>
	/// Binds every widget and lays out the anchors for the screen size. It then reads the cached
	/// boss data, asks the server for the current state (action 77) and shows the gate frame.
	/// </summary>
	protected override void V_Create()
	{
		_gateAnchor = bindGameObject("PanelGate");
		_gate = bindGameObject("PanelGate/Gate");
		_gateOpen = bindGameObject("PanelGate/GateOn");
		_gateClose = bindGameObject("PanelGate/GateOff");
		_labGateRemainTime = bindLabel("PanelGate/Gate/RemainTime/Time");
		
		_anim2dAnchor = bindGameObject("anim2d_main");
		_bossPrize = bindLabel("anim2d_main/BossPrize");
		_labHit = bindLabel("anim2d_main/Hit");
		_labRemainTime = bindLabel("anim2d_main/RemainTime");
		_bigHit = bindGameObject("anim2d_main/BigHit");
		_hitOriPos = _labHit.transform.localPosition;
		_initNewsWord = bindGameObject("anim2d_main/NguiLayer/Message/InitWord");
		_newsScrollBar = bindGameObject("anim2d_main/NguiLayer/Message/ScrollBarShow").gameObject.GetComponent<UIScrollBar>();
		_newsScrollView = bindScrollView("anim2d_main/NguiLayer/Message/ScrollContent");
		_bossDiedTxt = bindGameObject("anim2d_main/BossDied");
		
		_bossAnchor = bindGameObject("anim3d_main/Anchor");

        // The 1600x800 layout moves every anchor to the right, e.g. the gate to x 643 instead of
        // 480.
        if (_is1600x800)
        {
            _gateAnchor.transform.localPosition = new Vector3(643f, -48f, 0f);
            _anim2dAnchor.transform.localPosition = new Vector3(163f, 0f, 0f);
            _bossAnchor.transform.localPosition = new Vector3(623f, -46f, 0f);
        }
        else
        {
            _gateAnchor.transform.localPosition = new Vector3(480f, -48f, 0f);
            _anim2dAnchor.transform.localPosition = new Vector3(0f, 0f, 0f);
            _bossAnchor.transform.localPosition = new Vector3(460f, -46f, 0f);
        }
		// Saved after layout, so a HideUI/ShowUI round trip returns the anchors here.
		_gateOriPos = _gateAnchor.transform.localPosition;
		_anim2dOriPos = _anim2dAnchor.transform.localPosition;
		_bossAnchorOriPos = _bossAnchor.transform.localPosition;
		
		_rankTitle = bindLabel("anim2d_main/NguiLayer/RankBoard/Title");
		_rankBg = bindGameObject("anim2d_main/NguiLayer/RankBoard/ScaleBg");
		_newsPanel = bindGameObject("anim2d_main/NguiLayer/Message");
		
		GameObject tmpCriticalHitTw = bindGameObject("anim2d_main/CriticalHit/CriticalHitTw");
		GameObject tmpCriticalHitUs = bindGameObject("anim2d_main/CriticalHit/CriticalHitUs");
		tmpCriticalHitTw.SetActive( false );
		tmpCriticalHitUs.SetActive( false );
		// Both language variants start hidden; only the one chosen by language is shown later.
		_criticalHit = GMethod.IsLangChinese() ? tmpCriticalHitTw:tmpCriticalHitUs;
		
		_coinEffect = bindGameObject("anim2d_main/NguiLayer/Message/EffectParticle");
		GMethod.ParticleAdjustRenderQueue(_coinEffect, 1000);
		
		_gate.SetActive(false);
		_gateOpen.SetActive(false);
		_gateClose.SetActive(false);
		_bigHit.SetActive(false);
		_bossDiedTxt.SetActive(false);
		
		// All 8 hearts show until UpdateBoss passes the boss's real maximum.
		_bossMaxHeart = 8;
		
		_heart = new GameObject[8];
		_heartBg = new GameObject[8];
		InitBossMaxHeart(_bossMaxHeart);
		
		_labNews = new UILabel[15];
		for (int i = 0; i < 15; i++) {
			_labNews[i] = bindLabel("anim2d_main/NguiLayer/Message/ScrollContent/Anchor/Msg"+(i+1));
		}
		
		// board
		_RankBoardBuf = new RankBoard[3];
		for (int i = 0; i < 3; i++) {
			string path = "anim2d_main/NguiLayer/RankBoard/Anchor/Rank" + (i+1);
			
			_RankBoardBuf[i] = new RankBoard();
			_RankBoardBuf[i].Init(
				bindGameObject(path)
				, bindLabel(path + "/Name")
				, bindLabel(path + "/Score")
			);
			
		}
		
		// The manager may be null, and every use below checks for that.
		_anim_mgr = panelGameObj.GetComponent<cs_boss_animation_manager>();
		
		_bossAllData = cs_main.getInstance.getBossFightData;
		_inGameData = _bossAllData.InGameBossData;
		_curSessionId = _inGameData.SessionId;
		
		// Clears the hit text and news, then sizes the rank board from InGameBossData.TopPlayer.
		Init();
		InitRankBoard();
		
		// send request to server, for update boss state and information
		cs_net_sender.getInstance.sendClientAction(77u, 0, 0);
		ShowGate();
	}
	
	/// <summary>
	/// Rebinds all eight heart and background objects on each call, then shows only the first
	/// maxHeart; e.g. maxHeart 5 shows slots 0 to 4 and hides 5 to 7.
	/// </summary>
	public void InitBossMaxHeart(int maxHeart)
	{
		_bossMaxHeart = maxHeart;
		for (int i = 0; i < 8; i++) {
			_heart[i] = bindGameObject("anim2d_main/Hp/Heart_"+(i+1));
			_heartBg[i] = bindGameObject("anim2d_main/HpBg/Heart_"+(i+1));
			
			if (i >= _bossMaxHeart) {
				_heart[i].SetActive(false);
				_heartBg[i].SetActive(false);
			} else {
				_heart[i].SetActive(true);
				_heartBg[i].SetActive(true);
			}
		}
	}
	
	private void Init()
	{
		// init hit
		HitInit();
		
		// init news
		for (int i = 0; i < 15; i++) {
			_labNews[i].text = string.Empty;
		}
	}
	
	private void InitRankBoard()
	{
		_rankTotalPlayer = _inGameData.TopPlayer;
		_curSessionId = _inGameData.SessionId;
		// With no ranked players, the whole board (the title's parent) is hidden.
		if (_rankTotalPlayer == 0)
		{
			_rankTitle.gameObject.transform.parent.gameObject.SetActive(false);
			_newsPanel.transform.localPosition = new Vector3(_newsPanel.transform.localPosition.x, -10f, _newsPanel.transform.localPosition.z);
		}
		else
		{
			_rankTitle.gameObject.transform.parent.gameObject.SetActive(true);
		}
		_rankTitle.text = string.Format(cs_xml_data.getInstance.getStr(10548), _rankTotalPlayer);
		// The background height grows with the row count: 85 for zero or one row, 120 for two, 150
		// for three; any other count falls back to 85.
		int height = 85;
		if (_rankTotalPlayer == 2)
		{
			height = 120;
		}
		else if(_rankTotalPlayer == 3)
		{
			height = 150;
		}
		_rankBg.GetComponent<UIWidget>().height = height;
		
		// The news panel is moved down to sit below the board: y is -10 with no rows, and -48, -82
		// or -116 for one to three rows.
		int newPostLocY = -10;
		if (_rankTotalPlayer == 1)
		{
			newPostLocY = -48;
		}
		else if (_rankTotalPlayer == 2)
		{
			newPostLocY = -82;
		}
		else if (_rankTotalPlayer == 3)
		{
			newPostLocY = -116;
		}
		_newsPanel.transform.localPosition = new Vector3(_newsPanel.transform.localPosition.x, newPostLocY, _newsPanel.transform.localPosition.z);
		
		// All rows start hidden and empty; UpdateRankBoard reveals only the rows it fills.
		for (int i = 0; i < 3; i++) {
			_RankBoardBuf[i].Clear();
			_RankBoardBuf[i].Go.SetActive(false);
		}
	}
	
	private void UpdateRankBoard()
	{
		// Rows are filled in list order, so InGameRankData must not hold more entries than the
		// three buffered rows.
		int totalPlayerCount = _bossAllData.InGameRankData.Count;
		for (int i = 0; i < totalPlayerCount; i++) {
			
			_RankBoardBuf[i].Go.SetActive(true);
			_RankBoardBuf[i].UpdateContent(
				_bossAllData.InGameRankData[i].Name
				, _bossAllData.InGameRankData[i].Score);
		}
	}
	
	
	/// <summary>
	/// Resets the hit label; it is also the tween's completion callback, so the label clears after
	/// it floats up.
	/// </summary>
	private void HitInit()
	{
		_labHit.text = string.Empty;
		_labHit.transform.localPosition = _hitOriPos;
	}
	
	protected override bool V_OnNguiWndEvent( aNguiEvent e )
    {
        if (e.evnetType == NguiEventType.onClick)
        {
			// Clicks on news open player profiles only while the gate is hidden.
			if (!_gate.gameObject.activeInHierarchy)
			{
	            List<BossInGameNews> newsList = _bossAllData.BossInGameNewsList;
	            for (int i = 0; i < _labNews.Length; i++)
	            {
	                // Label i matches newsList[i], the same order ShowInGameNews writes them in;
	                // labels past the end of the list are ignored.
	                if (newsList.Count >= i + 1 && e.fromGameObj.Equals(_labNews[i].gameObject))
	                {
	                    int viewProfileId = (int)newsList[i].Player.Id;
	                    PanelPlayerInfoControl.ShowProfile(viewProfileId);
	                }
	            }
			}
            // Every click counts as handled, whether or not it landed on a news label.
            return true;


        }
        return false;
    }
	
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        SubjectKind sbKind = suject.getSubjectKind();
        if (sbKind == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                // 這些舉動會中斷GATE狀態
                case 1001:
                case 1003:
                case 1005:
                case 1154:
                    // For these game-state events, hit effects are cleared only when the event is
                    // about the local player's seat.
                    int seatId = (int)args[0];
                    if (seatId == cs_player_self_data.getInstance.SeatID)
                    {
                        HideHitEffect();
                    }
                    break;
            }
        }
        else if (sbKind == SubjectKind.BOSSFIGHT)
        {
            switch (notify_kind)
            {
            case 1000: // in-game UI open
                _isUIOpen = true;
                // While the in-game UI is open the boss stays moved away; ShowBoss also checks
                // _isUIOpen.
                HideBoss();
                break;
            case 1001: // in-game UI close
                bool isInstant = (bool)args[0];
                _isUIOpen = false;
                // An instant close leaves the boss wherever it is.
                if (!isInstant)
                {
                    ShowBoss();
                }
                break;
            case 1005: // boss state
                if (CbSetBossState != null) {
                    // The values come from the shared InGameBossData, not from args, and are
                    // forwarded only when a listener is set.
                    CbSetBossState( _inGameData.SessionId, _inGameData.State);
                    if (GameConfig.DEBUG) Debug.Log("NotifyKind_InGameBossState state = " + _inGameData.State);
                }
                break;
            case 1006: // hit
                int hitType = (int)args[0];
                double damage = (double)args[1];
                ShowHit(hitType, damage);
                break;
            case 1007: // life
                ShowHeart(_inGameData.CurHeart);
                break;
            case 1008: // news
                ShowInGameNews();
                break;
            case 1009: // news get coin
                _coinEffect.GetComponent<ParticleSystem>().Play();
                break;
            case 1011: // play animation
                int animId = (int)args[0];
                // Id 1 runs the gate-open completion, which starts the attack loop; any other id
                // only makes the boss visible, unless a load is in flight.
                if (animId == 1)
                {
                    OnGateOpenAnimComplete();
                }
                else if(_anim_mgr != null && !_isDownloading)
                {
                    _anim_mgr.ShowAnimationObj(true);
                }
                break;
            case 1012: // gate state
                int autoClose = (int)args[0];
                // Only autoClose 1 acts; other values are ignored.
                if (autoClose == 1)
                {
                    OnGateCloseAnimComplete();
                }
                break;
            case 1015: // rank
                // A new session resets the board layout before the rows are filled.
                if (_curSessionId != _inGameData.SessionId)
                {
                    InitRankBoard();
                }
                UpdateRankBoard();
                break;
            case 1014: // no boss
                // Resets the board from the current data and leaves every row hidden.
                InitRankBoard();
                break;
            }
        }
    }
	
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }
	
	/// <summary>
	/// Refreshes the countdown on each call and, in fight state, polls the server every 3 seconds.
	/// </summary>
	public void Update() {
		SetTime();
		if (_curBossState == 2) {
			_timerforUpdate += Time.deltaTime;
			if (_timerforUpdate > 3.0f) {
				// Subtracting 3 instead of zeroing keeps the remainder, so polling stays on a
				// 3-second rhythm; e.g. 3.02 leaves 0.02.
				_timerforUpdate -= 3.0f;
				// send request to server, for update boss state and information
				cs_net_sender.getInstance.sendClientAction(77u, 0, 0);
			}
		}
	}
	
	private void SetTime ()
	{
		// A non-positive remaining time shows zero on both countdown labels.
		if (_inGameData.RemainTime <= 0)
		{
			_labRemainTime.text = GMethod.getTimeFromSec(0);
			_labGateRemainTime.text = _labRemainTime.text;
		}
		else
		{
			// Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since
			// RecvTime; e.g. RemainTime 120 received 30.5 s ago shows 90, because the division
			// truncates.
			long elapsedSec = (System.DateTime.Now.Ticks - _inGameData.RecvTime) / 10000000L;
			
			int displayTime = _inGameData.RemainTime - (int)elapsedSec;
			// The countdown turns red below one minute.
			_labRemainTime.color = displayTime < 60?Color.red:Color.white;
			_labRemainTime.text = GMethod.getTimeFromSec(displayTime);
			
			// The gate countdown follows only in notice state; otherwise it keeps its last text.
			if (_curBossState == 1) // alarm time
			{
				_labGateRemainTime.text = GMethod.getTimeFromSec(displayTime);
			}
		}
	}
	
	public void HideUI() 
	{
		_gateAnchor.transform.localPosition = _hidePos;
		_anim2dAnchor.transform.localPosition = _hidePos;
		HideBoss();
	}
	
	public void ShowUI(int state) 
	{
		_gateAnchor.transform.localPosition = _gateOriPos;
		_anim2dAnchor.transform.localPosition = _anim2dOriPos;
		// State 1 shows the gate notice; any other state tries to show the boss.
		if (state == 1) 
		{
			ShowNotice();
		} 
		else 
		{
			ShowBoss();
		}
	}
	
	public void HideBoss() 
	{
		_bossAnchor.transform.localPosition = _hidePos;
	}
	
	public void ShowBoss() 
	{
		// The boss comes back only when no in-game UI is open and no-boss mode is off; the gate
		// stays up only in notice state.
		if (!_isUIOpen && !_isInNoBossState) 
		{
			_bossAnchor.transform.localPosition = _bossAnchorOriPos;
			if (_curBossState != 1) 
			{
				_gate.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Acts only on a change of state, and refreshes the news every time.
	/// </summary>
	public void SetBoss(int bossId, int maxHeart, double prize, int totalPrize, int state)
	{
		if (GameConfig.DEBUG) Debug.Log("ShowBoss bossId = " + bossId + ", maxHeart = " + maxHeart + ", state = " + state);
		if (_curBossState != state) 
		{
			switch(state) 
			{
			case 1: // alarm
				ShowNotice();
				break;
			case 2: // fight
				_bossDiedTxt.SetActive(false);
				// Coming from notice, the hearts reset to full and the gate plays its open
				// animation; from any other state, e.g. joining mid-fight from -1, the gate is
				// simply hidden.
				if (_curBossState == 1) 
				{
					UpdateBoss(bossId, maxHeart, prize, totalPrize, ANIMATION_ACT_ATTACK);
					ShowHeart(maxHeart);
					SetGateState(true);
				}
				else 
				{
					_gate.SetActive(false);
					UpdateBoss(bossId, maxHeart, prize, totalPrize, ANIMATION_ACT_ATTACK);
				}
				break;
			case 3: // dead
                // Asks for fresh state at once, because Update polls only in state 2.
                cs_net_sender.getInstance.sendClientAction(77u, 0, 0);
				_gate.SetActive(false);
				_bossDiedTxt.SetActive(true);
				UpdateBoss(bossId, maxHeart, prize, totalPrize, ANIMATION_ACT_DIE);
				break;
			case 4: // finish
				_gate.SetActive(false);
				// Closes the gate; its completion fires CbGateClose and clears the in-game data.
				SetGateState(false);
				if (_anim_mgr != null)
				{
					_anim_mgr.ResetPriority();
				}
				break;
			}
			_curBossState = state;
		}
		
		ShowInGameNews();
		
	}
	
	public void UpdateBoss(int bossId, int maxHeart, double prize, int totalPrize, int animId, bool isActive = true) 
	{
		_bossPrize.text = string.Format(cs_xml_data.getInstance.getStr(10526), GMethod.conversionCashPoint(prize, 3, ","), totalPrize);
		
		InitBossMaxHeart(maxHeart);
		// The hearts shown come from CurHeart in the shared data, not from maxHeart.
		ShowHeart(_inGameData.CurHeart);

		_tempAnimId = animId;
		_tempIsActive = isActive;
		// Hides every cached boss; only the requested one is turned back on.
		HideAllBossAnim();
		
		if (_bossBuf.ContainsKey(bossId))
		{
			_bossBuf[bossId].SetActive(true);
			SetAnimObj(bossId);
		}
		else
		{
			// A second request during a load returns here, but it has already updated _tempAnimId
			// and _tempIsActive, so the finished load applies the latest values.
			if (_isDownloading) return;
			_isDownloading = true;
			// create boss obj
			BossBundleRequest req = new BossBundleRequest(bossId);
			// The load runs first, then the action checks its result; on failure the flag is
			// cleared so a later UpdateBoss can try again.
			CoroutineV2.Serial(new IEnumerator[]
			{
				cs_main.getInstance.getCsAM.Load(req),
				CoroutineV2.Action(() =>
					{
						if (req.IsSuccess)
                        {
							OnBossDownloadComplete(bossId);
                        }
						else _isDownloading = false;
					}, 0.0f)
			}).Start();
		}
		
	}
	
	private void OnBossDownloadComplete(int bossId)
	{
		// The bundle asset name comes from the id, e.g. 7 gives "_boss7"; the instance is named
		// "boss7", the name SetAnimObj passes to the manager.
		string sBossId = string.Format("_boss{0}", bossId);
		
		GameObject bossObj = cs_main.getInstance.getCsAM.getUIAssetbundle(sBossId);
		if(bossObj == null)
		{
			if(GameConfig.DEBUG) Debug.LogError( string.Format("missing prefab: {0}", sBossId) );
			// Clearing the flag lets a later UpdateBoss try this boss again.
			_isDownloading = false;
			return;
		}
		
		GameObject boss = UnityEngine.Object.Instantiate( bossObj ) as GameObject;
		// The prefab's local scale is saved and put back after reparenting, so the anchor's scale
		// doesn't alter it.
		Vector3 localScale = boss.transform.localScale;
		boss.transform.parent = _bossAnchor.transform;
		boss.transform.localPosition = Vector3.zero;
		boss.transform.localScale = localScale;
		boss.name = "boss" + bossId;
		_bossBuf.Add(bossId, boss);
		
		if (_anim_mgr != null)
		{
			_anim_mgr.Init(bossId);	
		}
		// Cleared before SetAnimObj, which does nothing while the flag is set.
		_isDownloading = false;
		SetAnimObj(bossId);
	}
	
	private void SetAnimObj(int bossId)
	{
		if (_anim_mgr != null && !_isDownloading)
		{
			string bossStr = "boss" + bossId;
			_anim_mgr.SetAnimObj(bossStr);
			// When inactive, every boss object is hidden instead of animated.
			if (_tempIsActive)
			{
				if (_tempAnimId == ANIMATION_ACT_DIE)
				{
					PlayBossAnimation(_tempAnimId, false);
				}
				else
				{
					PlayBossAnimation(_tempAnimId, true);
				}
			}
			else
			{
				HideAllBossAnim();
			}
		}
	}
	
	public void ShowNotice() 
	{
		// The notice clears hit effects before showing the gate frame.
		HideHitEffect();
		_gate.SetActive(true);
	}
	
	private void ShowGate()
	{
		_gate.SetActive(true);
		_gateOpen.SetActive(false);
		_gateClose.SetActive(false);
	}
	
	private void SetGateState(bool isOpen) 
	{
		_gateOpen.SetActive(false);
		_gateClose.SetActive(false);
		
		// In no-boss mode the animations are skipped and the matching completion runs directly.
		if (_isInNoBossState)
		{
			if (isOpen)
			{
				OnGateOpenAnimComplete();
			}
			else
			{
				OnGateCloseAnimComplete();
			}
		}
		else
		{
			// The animators are re-enabled before the object is activated, so the open or close
			// clip plays.
			_gateOpen.GetComponent<Animator>().enabled = true;
			_gateClose.GetComponent<Animator>().enabled = true;
			if (isOpen) 
			{
				_gateOpen.SetActive(true);
			} 
			else 
			{
				_gateClose.SetActive(true);
			}
			
			
			// After 0.05 s the gate frame is hidden, leaving only the open or close animation;
			// AutoKill removes the sequence once it ends.
			Sequence checkTimeDelay = new Sequence( new SequenceParms()
			                                       .AutoKill(true)
			                                       );
			checkTimeDelay.AppendInterval(0.05f);
			checkTimeDelay.AppendCallback(DelaySetGateState);
			checkTimeDelay.Play();
		}
	}
	
	private void DelaySetGateState()
	{
		_gate.SetActive(false);
	}
	
	private void OnGateOpenAnimComplete()
	{
		_gateOpen.SetActive(false);
		_gateClose.SetActive(false);
		if (_anim_mgr != null) _anim_mgr.Play(ANIMATION_ACT_ATTACK);	// show boss when gate open complete
	}
	
	private void OnGateCloseAnimComplete()
	{
		_gateOpen.SetActive(false);
		_gateClose.SetActive(false);
		if (_anim_mgr != null) _anim_mgr.ShowAnimationObj(false);	// hide boss when gate close complete
        if (CbGateClose != null)
        {
            CbGateClose();
        }
		// The data is cleared after the callback, so the listener can still read it.
		_bossAllData.ClearInGameData();
	}
	
	private void HideAllBossAnim()
	{
		foreach (KeyValuePair<int, GameObject> tmpPair in _bossBuf)
        {
			_bossBuf[tmpPair.Key].SetActive(false);
        }
		
	}
	
	private void ShowHit(int hitType, double damage)
	{
		// Zero damage shows MISS and, on a normal hit, plays no hit animation; e.g. 250 shows
		// "-250".
		string str = damage == 0 ? "MISS" : "-" + damage.ToString();
		_labHit.text = str;
		
		// Smite and critical hits play the stun animation and leave their overlay on until
		// HideHitEffect.
		if (hitType == HIT_TYPE_SMITE || hitType == HIT_TYPE_CRITICAL)
		{
			if (_anim_mgr != null) _anim_mgr.Play(ANIMATION_ACT_STUN);
			if (hitType == HIT_TYPE_CRITICAL)
			{
				_criticalHit.SetActive(true);
			}
			else
			{
				_bigHit.SetActive(true);
			}
		}
		else
		{
			if (_anim_mgr != null && damage != 0)
			{
				_anim_mgr.Play(ANIMATION_ACT_HIT);
			}
		}
		
		// The label moves 30 units up, relative to its position, over 0.8 s; then HitInit resets
		// it.
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(0f, 30f, 0f), true);
		parms.Ease(EaseType.EaseInSine);
		parms.OnComplete(HitInit);
		HOTween.To(_labHit.transform, 0.8f, parms);
	}
	
	/// <summary>
	/// Only the heart objects toggle, and the backgrounds stay; e.g. max 8 with 3 hearts shows
	/// slots 0 to 2 and hides 3 to 7.
	/// </summary>
	private void ShowHeart(int heartNum)
	{
		for (int i = 0; i < _bossMaxHeart; i++) {
			if (i < heartNum)
			{
				_heart[i].SetActive(true);
			}
			else
			{
				_heart[i].SetActive(false);
			}
		}
	}	

	public void PlayBossAnimation(int animId, bool isLoop = true)
	{
		if (_anim_mgr != null)
		{
			if (isLoop)
			{
				_anim_mgr.Play(animId);
			}
			else
			{
				_anim_mgr.PlayOnce(animId);
			}
		}
	}

	private void HideHitEffect()
	{
		// Clearing an active overlay in fight state also returns the boss to idle.
		if (_bigHit.activeInHierarchy)
		{
			if (_anim_mgr != null && _curBossState == 2) _anim_mgr.ResetToIdle();
			_bigHit.SetActive(false);
		}
		
		if (_criticalHit.activeInHierarchy)
		{
			if (_anim_mgr != null && _curBossState == 2) _anim_mgr.ResetToIdle();
			_criticalHit.SetActive(false);
		}
	}
	
	
	private void ShowInGameNews()
	{
		List<BossInGameNews> newsList = _bossAllData.BossInGameNewsList;
		// The placeholder text shows only while the list is empty.
		if (newsList.Count > 0)
		{
			if (_initNewsWord.activeInHierarchy)
			{
				_initNewsWord.SetActive(false);
			}
		}
		else
		{
			if (!_initNewsWord.activeInHierarchy)
			{
				_initNewsWord.SetActive(true);
			}
		}
		
		// Scrolling is turned on only when there are more than five messages.
		if (newsList.Count <= 5)
		{
			_newsScrollView.enabled = false;
			_newsScrollBar.gameObject.SetActive(false);
		}
		else
		{
			_newsScrollView.enabled = true;
			_newsScrollBar.gameObject.SetActive(true);
		}
		
		// Fills up to 15 labels and clears those past the end of the list; a null entry, or a
		// MsgType other than 3 or 4, leaves the label's previous text.
		for (int i = 0; i < _labNews.Length; i++)
		{
			if (newsList.Count > i)
			{
				if (newsList[i] != null)
				{
				    if (newsList[i].MsgType == 3)
				    {
						// "#n" in the localized strings becomes a line break; Type picks the
						// multiplier text here and the message string for MsgType 4.
						string str = cs_xml_data.getInstance.getStr(10522).Replace("#n", "\n");
						int multiplierId = newsList[i].Type == 1 ? 10524 : 10525;
						_labNews[i].text = string.Format(str, newsList[i].Player.Name, cs_xml_data.getInstance.getStr(multiplierId), newsList[i].Value);
				    }
                    else if (newsList[i].MsgType == 4)
				    {
						int stringId = newsList[i].Type == 0 ? 10523 : 10527;
						string str = cs_xml_data.getInstance.getStr(stringId).Replace("#n", "\n");
						_labNews[i].text = string.Format(str, newsList[i].Player.Name, GMethod.conversionCashPoint(newsList[i].Value, 3, ","));
				    }
				}
			}
			else
			{
				_labNews[i].text = string.Empty;
			}
			
		}
	}

	// move sys msg and anim 2d to the set position
	public void MoveUIPosition(Vector3 vec)
	{
        float posAdjx = vec.x;
        float posAdjy = vec.y;
        float posAdjz = vec.z;

		// Both branches give the same result: the gate at (480, -48) plus vec, the boss at (460,
		// -46) plus vec, and the 2D anchor at vec itself.
		if (_is1600x800)
		{
            _gateAnchor.transform.localPosition = new Vector3(480 + posAdjx, -48 + posAdjy, posAdjz);
            _anim2dAnchor.transform.localPosition = vec;
            _bossAnchor.transform.localPosition = new Vector3(460 + posAdjx, -46 + posAdjy, posAdjz);
		}
		else
		{
            _gateAnchor.transform.localPosition = new Vector3(480 + posAdjx, -48 + posAdjy, posAdjz);
            _anim2dAnchor.transform.localPosition = vec;
            _bossAnchor.transform.localPosition = new Vector3(460 + posAdjx, -46 + posAdjy, posAdjz);	
		}
	}

	// move sys msg and anim 2d to the set position
    public void SetTragetPosition(Vector3 vec)
    {
        // Only the saved positions change; they take effect at the next ShowUI or ShowBoss, e.g.
        // vec (10, 5, 0) gives the gate (490, -43, 0) and the boss (470, -41, 0).
        float posAdjx = vec.x;
        float posAdjy = vec.y;
        float posAdjz = vec.z;

        if (_is1600x800)
        {
            _gateOriPos = new Vector3(480 + posAdjx, -48 + posAdjy, posAdjz);
            _anim2dOriPos = vec;
            _bossAnchorOriPos = new Vector3(460 + posAdjx, -46 + posAdjy, posAdjz);
        }
        else
        {
            _gateOriPos = new Vector3(480 + posAdjx, -48 + posAdjy, posAdjz);
            _anim2dOriPos = vec;
            _bossAnchorOriPos = new Vector3(460 + posAdjx, -46 + posAdjy, posAdjz);
        }
    }
}
