/*
 * Drives a coin-bank panel drawn as a fortune tree. It binds the prefab's labels, buttons,
 * particle effects and the tree and charm rotation tweens, then fills them from the coin-bank
 * record at index 1 of the coin-bank manager. Clicks and observer notifications arrive either
 * through the base-class overrides or through the lowercase v_ pair used when setUiElement hosts
 * the view inside another transform. updateData refreshes the labels and restarts a one-second
 * countdown only when the record's limit time changes. hitBroken runs a timed HOTween sequence
 * that animates the tree, sets _isBroken so updateData is held off, and finally reloads the data
 * and labels.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/////////////////////////////////////////////////////////////////////////////////
//
//  cs_ngui_coinbank_fortuneTree 
// 
//	用於撲滿
//
/////////////////////////////////////////////////////////////////////////////////
public class cs_ngui_coinbank_fortuneTree : cs_ngui_base
{
    private enum SimpleMoneyLevel
	{
		NON,
		LOW,
		NORMAL,
		MAX
	}
	private SimpleMoneyLevel m_MoneyLevel;

	private struct Icon {
		public string 		gameObjectName;		// 命名
		public Transform 	transTexture;
		public UISprite		spTexture;
		public UISprite		spMoneyTexture;
	}
	private Icon		_coinBank = new Icon();

	private string 			_sceneName = string.Empty;
	private cs_scroll_value _titleScoreAni;

	private GameObject		_panelMark;		//panel mark

	private GameObject 		_button_enter;	//領取按鈕
	private GameObject 		_button_x;		//關閉按鈕
	private GameObject 		_button_help;	//問號按鈕
	private GameObject 		_coin_effect;	
	private GameObject 		_coin_effect2;	

	float hSliderValue 	= 0.45f;
	private string			_str_payMoney = "$0.00";
	private UILabel 		_lbl_messageInfo;	//玩法說明
	private UILabel 		_lbl_CoinTex;
	private UILabel 		_lbl_NowReset;
	private UILabel 		_lbl_MaxReset;
	private UILabel			_lbl_collect;
	private string 			_str_nowReset 	= string.Empty;
	private string 			_str_maxReset 	= string.Empty;

	private bool _show			= false;
	private bool _isBroken		= false;

	private TweenRotation _treeAni;
	/// <summary>
	/// The array sizes fix how many charms each leaf gets: Leaf1 has Charm1 to Charm8, Leaf2 Charm1
	/// to Charm14, Leaf3 Charm1 to Charm11 and Leaf4 Charm1 to Charm4, and V_Create binds one child
	/// per slot by path.
	/// </summary>
	private TweenRotation[] _CharmAni1 = new TweenRotation[8];
	private TweenRotation[] _CharmAni2 = new TweenRotation[14];
	private TweenRotation[] _CharmAni3 = new TweenRotation[11];
	private TweenRotation[] _CharmAni4 = new TweenRotation[4];

	private PELMEVOTimer		_collect_timer;
	/// <summary>
	/// Counts down in whole seconds under the timer; CBRemainSec reads or overwrites it without
	/// touching the timer or the label.
	/// </summary>
	private int				_collect_remain_sec;
	/// <summary>
	/// Caches the last LimitTime seen by updateData; because it starts at 0, a record whose
	/// LimitTime is 0 never starts the countdown.
	/// </summary>
	private int				_limitTime;
	public int CBRemainSec{
		get { return _collect_remain_sec; }
		set { _collect_remain_sec = value; }
	}

	public cs_ngui_coinbank_fortuneTree (string sceneName) : base(false,false) {
		_prefabName 				= "coinBank/tmp/panel_coinbank_view";
		_pixelPerfect				= false;
		_sceneName					= sceneName;

		// The timer is wired to onDecSec with a one-second interval but stopped right away; it
		// only runs once setRemainSec starts it.
		_collect_timer				= new PELMEVOTimer();		
		_collect_timer.Elapsed 		+= new System.Timers.ElapsedEventHandler(onDecSec);
		_collect_timer.Interval 	= 1000;
		_collect_timer.Enabled 		= true;
		_collect_timer.Stop();

		/***** 綁定觀察者 *****/
		attachObesrvCb( CommonObs.Instance );
	}

	#region - Initial -
	/// <summary>
	/// Binds widgets by child path, then hides both effects and disables every tween, so nothing
	/// animates until playCoinEffect turns them on.
	/// </summary>
	protected override void V_Create () {
		_button_enter	= bindGameObject("ButtonCollect");
		_button_x		= bindGameObject("button_x");
		_button_help	= bindGameObject("ButtonHelp");
		_lbl_CoinTex	= bindLabel("NumBox/LabelNum");
		_lbl_NowReset	= bindLabel("LabelNowReset");
		_lbl_MaxReset	= bindLabel("LabelMaxReset");
		_lbl_collect	= bindLabel("ButtonCollect/Label");
		_lbl_messageInfo= bindLabel("description/Label");
		_coin_effect	= bindGameObject("Particle System2").gameObject;
		// Both particle effects get render queue 3100 on their renderer's material, which fixes
		// their draw order against the panel's other materials.
		_coin_effect.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.renderQueue = 3100;
		_coin_effect.SetActive(false);

		_coin_effect2 = bindGameObject ("Effect_particle").gameObject;
		_coin_effect2.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.renderQueue = 3100;
		_coin_effect2.SetActive(false);

		_treeAni = bindGameObject("NumBox/Tree").GetComponent<TweenRotation>();
		_treeAni.enabled = false;

		for(int i = 0; i < _CharmAni1.Length; ++i) {
			_CharmAni1[i] = bindGameObject("NumBox/Tree/Leaf1/Charm"+ (i+1)).GetComponent<TweenRotation>();
			_CharmAni1[i].enabled = false;
		}

		for(int i = 0; i < _CharmAni2.Length; ++i) {
			_CharmAni2[i] = bindGameObject("NumBox/Tree/Leaf2/Charm"+ (i+1)).GetComponent<TweenRotation>();
			_CharmAni2[i].enabled = false;
		}

		for(int i = 0; i < _CharmAni3.Length; ++i) {
			_CharmAni3[i] = bindGameObject("NumBox/Tree/Leaf3/Charm"+ (i+1)).GetComponent<TweenRotation>();
			_CharmAni3[i].enabled = false;
		}

		for(int i = 0; i < _CharmAni4.Length; ++i) {
			_CharmAni4[i] = bindGameObject("NumBox/Tree/Leaf4/Charm"+(i+1)).GetComponent<TweenRotation>();
			_CharmAni4[i].enabled = false;
		}

		_titleScoreAni	= bindGameObject("NumBox/LabelNum").GetComponent<cs_scroll_value>();

		// _show is reset to false so the showTips toggle opens the help description; init must run
		// after binding because it fills the labels and loads the reset format strings.
		_show = false;
		_isBroken = false;
		showTips();
		init();
	}
	#endregion

	#region - 事件 -
	/// <summary>
	/// Any click is reported as handled by returning true, even when it matched neither branch;
	/// other event types return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent (aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			// 儲值
			if(e.fromGameObj.name.Equals(_coinBank.gameObjectName)) {
				if(GameConfig.DEBUG) 
					Debug.Log("小豬儲值");
				cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
			} else if(e.fromGameObj.Equals(_button_enter)) {
				double NowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;

				// The list is positional: an int, a text id, a flag, the current coin wrapped in a
				// one-element object array, another int and a second id, so its order is exactly
				// what the message manager receives.
				ArrayList args = new ArrayList();
				args.Add(1);
				args.Add( (int) 7254 );
				args.Add(true);
				args.Add( new object[] {NowCoin} );
				args.Add(1);
				args.Add( (int) 12010);
				
				cs_main.getInstance.getCsMM.addMessage(0, args);
			}

			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Only COMMON subjects are handled. For 1033 the first argument is a count and, when it is 1,
	/// the second is the price text stored for the collect button; the label itself changes on the
	/// next init or setInfo.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject,int notify_kind,ArrayList args) {
		if(suject.getSubjectKind() == SubjectKind.COMMON) {
			switch(notify_kind) {
				case 1033: 		//儲值金額
				int count1 = (int)args[0];
				if(count1 == 1) {
					string payMoney = (string)args[1];
					_str_payMoney = payMoney;
				}
				break;
				case 1034:       //儲值金額更新	
				case 1035: 
				case 1002:   //清除儲值金額	
				break;
				case 1003:		// 更新金額
				break;
				case 1004:		// 更新金額
				break;						
			}
		}
	}

	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);	
	}

	protected override void V_Destroy () {

	}
	#endregion


	#region - 撲滿初始化 -
	/// <summary>
	/// 初始化執行
	/// </summary>
	private void init() {
		// Always reads the record at index 1; the collect button shows the stored price while
		// NowResetNum is 0 and text id 141 otherwise.
		cs_coinbank_data bankData = cs_main.getInstance.getCsCBManager.getCoinBankData[1];

		string str_info = cs_xml_data.getInstance.getStr(7267);
		_lbl_messageInfo.text = str_info;

		string str141 = cs_xml_data.getInstance.getStr(141);
		if(bankData.NowResetNum == 0) {
			_lbl_collect.text = _str_payMoney;
		} else {
			_lbl_collect.text = str141;			
		}

		_button_enter.SetActive (true);
		_button_x.SetActive (true);
		_coin_effect.SetActive(false);
		_coin_effect2.SetActive(false);

		updateVipTexture();

		// These format strings feed setInfo and setRemainSec, so init has to run before those
		// format their labels.
		_str_nowReset = Localization.Get ("106005");
		_str_maxReset = Localization.Get ("106006");
	}

	/// <summary>
	/// 把資料帶進撲滿
	/// </summary>
	/// <param name="_payMoney">Pay money.</param>
	/// <param name="_restNum">Rest num.</param>
	private void setInfo(double _payMoney, int _restNum) {
		// Returns early until V_Create has bound the labels.
		if(_lbl_CoinTex == null) {
			return;
		}

		string str141 = cs_xml_data.getInstance.getStr(141);
		if(_restNum == 0) {
			_lbl_collect.text = _str_payMoney;
		} else {
			_lbl_collect.text = str141;
		}

		// The coin amount is grouped with GMethod.conversionCashPoint using 3 and a comma, and the
		// scroll component is initialised with the same amount.
		_lbl_CoinTex.text = GMethod.conversionCashPoint( _payMoney, 3, "," );
		_titleScoreAni.InitDisplayCashPointValue(_payMoney);

		_lbl_NowReset.text = string.Format(_str_nowReset, _restNum.ToString());
		_lbl_NowReset.MakePixelPerfect();

		updateVipTexture();
	}

	/// <summary>
	/// Only the second argument is used: updateData passes the record's LimitTime, which becomes
	/// the countdown start in seconds.
	/// </summary>
	private void setMaxInfo(double _payMoney, int _restNum) {
		setRemainSec(_restNum);
	}

	private void setNeedPrefab( string _path) {
		string getPath = _path;
		
		// Instantiates the prefab under the panel root at local origin with unit scale, and copies
		// the source name so the instance does not keep Unity's "(Clone)" suffix.
		GameObject needprefab = GMethod.loadPrefab (getPath);
		GameObject prefab = GameObject.Instantiate (needprefab) as GameObject;
		prefab.transform.parent = _panelGameObj.transform;
		prefab.transform.localPosition = new Vector3 (0, 0, 0);
		prefab.transform.localScale = Vector3.one;
		prefab.name = needprefab.name;
	}

	// 開啟大視窗
	private void openBigCoinBank() {
		// Pauses EscapeManager handling; finishBigCoinBankScale resumes it, so the two calls
		// belong together.
		EscapeManager.Instance.PauseHandle ();
	}
	// 展示大視窗
	private void finishBigCoinBankScale() {
		_button_enter.SetActive (true);
		_button_x.SetActive (true);
		EscapeManager.Instance.ContinueHandle ();
	}
	
	private void closeBigCoinBank() {
	}

	private void finishBigCoinBankScale2() {
		visible = false;
	}

	private void closeBigCoinBankHit() {
		// Switching the looping tweens to Once stops them repeating; resetCoinAni runs 0.5 s later
		// in hitBroken's sequence and zeroes their rotations.
		_treeAni.style = TweenRotation.Style.Once;
		for(int i = 0; i < _CharmAni1.Length; ++i) {
			_CharmAni1[i].style = TweenRotation.Style.Once;
		}
		
		for(int i = 0; i < _CharmAni2.Length; ++i) {
			_CharmAni2[i].style = TweenRotation.Style.Once;
		}
		
		for(int i = 0; i < _CharmAni3.Length; ++i) {
			_CharmAni3[i].style = TweenRotation.Style.Once;
		}
		
		for(int i = 0; i < _CharmAni4.Length; ++i) {
			_CharmAni4[i].style = TweenRotation.Style.Once;
		}
	}
	// 大視窗關閉動畫完畢
	private void finishBigCoinBankScaleHit() {
		// _isBroken is cleared before updateData, because updateData does nothing while it is set;
		// init then restores the buttons and labels.
		_isBroken = false;
		updateData();
		init();
	}

	private void playCoinEffect() {
		_coin_effect.SetActive(true);
		_coin_effect.GetComponent<ParticleSystem>().Play();

		// The tree tween is rewound and set to loop, and showCharmList sets every charm looping
		// from a 1.5 degree z tilt.
		_treeAni.style = TweenRotation.Style.Loop;
		_treeAni.ResetToBeginning();
		_treeAni.enabled = true;

		showCharmList(_CharmAni1, true);
		showCharmList(_CharmAni2, true);
		showCharmList(_CharmAni3, true);
		showCharmList(_CharmAni4, true);
	}

	private void checkNeedSimpleMoneyObj() {
		double now = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
		double max = cs_main.getInstance.getCsCBManager.getCoinBankData[1].UpLimitCoin;
	}
	
	private void openSetButton() {
		_button_enter.SetActive(true);
		_button_x.SetActive(true);
	}
	
	// 更新撲滿資料
	public void updateData() {
		if(_isBroken != true) {
			cs_coinbank_data bankData = cs_main.getInstance.getCsCBManager.getCoinBankData[1];
			double NowCoin = bankData.NowCoin;
			double UpLimitCoin = bankData.UpLimitCoin;
			int NowResetNum = bankData.NowResetNum;
			int LimitTime = bankData.LimitTime;

			setInfo(NowCoin, NowResetNum);

			// The countdown restarts only when LimitTime differs from the cache. For example, with
			// a cache of 0 and a record of 600, it stores 600 and counts from 600, while a later
			// call that still reads 600 leaves the running count alone.
			if(_limitTime == LimitTime) {
				return;
			} else {
				_limitTime = LimitTime;
			
				setMaxInfo(UpLimitCoin, LimitTime);
			}
		}
	}
	
	// 用來擋撲滿內的錢
	public void setCoinMoney(string _coin) {
		if (GameConfig.DEBUG) {
			Debug.Log ("撲滿內的錢: " + _coin);
		}
	}
	
	// 更新VIP材質
	public void updateVipTexture() {
	}
	#endregion
	
	#region - 金額處理  -

	private void updateRestNum() {
		cs_coinbank_data boxData = cs_main.getInstance.getCsCBManager.getCoinBankData[1];
		int NowResetNum = boxData.NowResetNum;
		
		_lbl_NowReset.text = string.Format(_str_nowReset, NowResetNum.ToString());
		_lbl_NowReset.MakePixelPerfect();
	}
	#endregion

	#region - 樹動畫處理集合 -
	private void coinAni() {
		// First step of hitBroken's sequence: it starts the coin label's scroll animation, plays
		// the second particle effect and rewrites the reset count from the bank record.
		_titleScoreAni.playScrollAverageAni(0.0, 3.0f, (int)3);
		_coin_effect2.SetActive(true);
		_coin_effect2.GetComponent<ParticleSystem>().Play();
		updateRestNum();
	}
	
	private void coinAni2() {

	}
	
	private void coinAni3() {

	}
	
	private void coinAni4() {

	}
	
	private void finishCoinAni() {
	}
	
	private void resetCoinAni(){
		// The tree tween is disabled so it stops driving the rotation, and HOTween then eases the
		// transform back to identity. The duration is the length of the rotation quaternion's x,
		// y, z components times 0.17 s; a z-only component of 0.5 gives 0.5 × 0.17 = 0.085 s.
		_treeAni.enabled = false;
		Vector3 normal = Vector3.zero;
		Vector3 now = new Vector3(_treeAni.transform.localRotation.x,
				_treeAni.transform.localRotation.y, _treeAni.transform.localRotation.z);
		float 	distance = Vector3.Distance(normal, now);
		float 	time = 0.85f/5;

		var parms2 = new TweenParms();
		
		parms2.Prop("localRotation", Quaternion.Euler(Vector3.zero));
		HOTween.To(_treeAni.transform, distance * time, parms2);
		Vector3 cha = new Vector3(0, 0, 0);
		// Charms are not eased back: each one is rewound, disabled and set straight to zero
		// rotation.
		for(int i = 0; i < _CharmAni1.Length; ++i) {
			_CharmAni1[i].ResetToBeginning();
			_CharmAni1[i].enabled = false;
			_CharmAni1[i].transform.localRotation = Quaternion.Euler(cha);
		}
		
		for(int i = 0; i < _CharmAni2.Length; ++i) {
			_CharmAni2[i].ResetToBeginning();
			_CharmAni2[i].enabled = false;
			_CharmAni2[i].transform.localRotation = Quaternion.Euler(cha);
		}
		
		for(int i = 0; i < _CharmAni3.Length; ++i) {
			_CharmAni3[i].ResetToBeginning();
			_CharmAni3[i].enabled = false;
			_CharmAni3[i].transform.localRotation = Quaternion.Euler(cha);
		}
		
		for(int i = 0; i < _CharmAni4.Length; ++i) {
			_CharmAni4[i].ResetToBeginning();
			_CharmAni4[i].enabled = false;
			_CharmAni4[i].transform.localRotation = Quaternion.Euler(cha);
		}
	}
	#endregion
	
	/// <summary>
	/// Timeline from Play: coinAni and playCoinEffect at 0 s, finishCoinAni at 2 s,
	/// closeBigCoinBankHit at 3.2 s, resetCoinAni at 3.7 s and finishBigCoinBankScaleHit at 5.2 s.
	/// AutoKill disposes of the sequence when it completes, and the buttons stay hidden until the
	/// final init.
	/// </summary>
	public void hitBroken() {
		if (GameConfig.DEBUG) {
			Debug.Log ("作發財樹動畫...");
		}

		_isBroken = true;

		_button_enter.SetActive (false);
		_button_x.SetActive (false);
		
		double NowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
		Sequence hitMove = null;
		hitMove = new Sequence(new SequenceParms().AutoKill(true));
		hitMove.AppendCallback(coinAni);
		hitMove.AppendCallback(playCoinEffect);
		hitMove.AppendInterval(1.0f);
		hitMove.AppendInterval(1.0f);
		hitMove.AppendCallback(finishCoinAni);
		hitMove.AppendInterval(1.2f);
		hitMove.AppendCallback(closeBigCoinBankHit);
		hitMove.AppendInterval(0.5f);
		hitMove.AppendCallback(resetCoinAni);
		hitMove.AppendInterval(1.5f);
		hitMove.AppendCallback(finishBigCoinBankScaleHit);
		hitMove.Play();
	}
	
	// 開關撲滿的說明視窗
	private void showTips() {
		// Toggles the help box by flipping _show, so each call reverses the previous state.
		if(_show) {
			closeTip();
			_show = false;
		} else {
			showTip();
			_show = true;
		}
	}
	// 打開
	private void showTip() {
		// The description label's parent holds the whole help box, so the parent is toggled rather
		// than the label.
		_lbl_messageInfo.transform.parent.gameObject.SetActive(true);
	}
	// 關閉
	private void closeTip() {
		_lbl_messageInfo.transform.parent.gameObject.SetActive(false);	
	}

	/// <summary>
	/// Shows the charm list.
	/// </summary>
	/// <param name="_list_data">_list data.</param>
	/// <param name="_show">If set to <c>true</c> show.</param>
	private void showCharmList(TweenRotation[] _list_data, bool _show) {
		// The parameter _show hides the field of the same name; only the argument is read here.
		for(int i = 0; i < _list_data.Length; ++i) {
			_list_data[i].style = TweenRotation.Style.Loop;
			_list_data[i].transform.localRotation = Quaternion.Euler(new Vector3(0,0,1.5f));
			_list_data[i].enabled = _show;
		}
	}

	/// <summary>
	/// Unregisters from EscapeManager so later escape presses no longer reach this panel.
	/// </summary>
	public override void EscapeHandle () {
		closeBigCoinBank ();
		EscapeManager.Instance.Unregister(this);
	}

	public void changeTexture(string _texID) {
		if (GameConfig.DEBUG) {
			Debug.Log("根據VIP等級來決定撲滿顯示的ICON: " + _texID);
		}
	}

	public void setUiElement (Transform t) {
		// Hosts the view inside an existing transform: every child of t is hidden, the child named
		// fortunetree becomes the panel root and is shown, and V_Create binds everything beneath
		// it. If t has no such child, reading gameObject on the null Find result throws.
		int childCount = t.childCount;
		for (int i = 0; i < childCount; i++) {
			t.transform.GetChild (i).gameObject.SetActive (false);
		}
		_panelGameObj = t.Find ("fortunetree").gameObject;
		_panelGameObj.SetActive (true);
		V_Create ();
	}

	#region 飛禽走獸移植
	/// <summary>
	/// Handler for the setUiElement path. It follows V_OnNguiWndEvent but sends text id 7268 when
	/// collecting, toggles the description on help and hides the panel on close; it returns
	/// nothing.
	/// </summary>
	public void v_OnNguiWndEvent (aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			// 儲值
			if(e.fromGameObj.name.Equals(_coinBank.gameObjectName)) {
				if(GameConfig.DEBUG) 
					Debug.Log("小豬儲值");
				cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
			}
			// 可領取的對喎
			else if(e.fromGameObj.Equals(_button_enter)) {
				double NowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
				
				ArrayList args = new ArrayList();
				args.Add(1);
				args.Add( (int) 7268 );
				args.Add(true);
				args.Add( new object[] {NowCoin} );
				args.Add(1);
				args.Add( (int) 12010);
				
				cs_main.getInstance.getCsMM.addMessage(0, args);
			}
			// 顯示消息
			else if(e.fromGameObj.Equals(_button_help)) {
				showTips();
			}
			else if (e.fromGameObj.Equals (_button_x))
			{
				CloseCoinBank ();
			}
		}
	}
	
	public void v_OnNguiBridge(Subject suject,int notify_kind,ArrayList args) {
		if(suject.getSubjectKind() == SubjectKind.COMMON) {
			switch(notify_kind) {
				case 1033: 		//儲值金額
					// Here args[1] is itself an ArrayList with the count at 0 and the price at 1,
					// a different layout from V_OnNguiBridge. init runs on every 1033, so the
					// collect label picks up a new price at once.
					ArrayList hih = (ArrayList)args[1];
					int count1 = (int)hih[0];
					if(count1 == 1) {
						string payMoney = (string)hih[1];
						_str_payMoney = payMoney;
					}
					init (); 
					break;
				case 1034:       //儲值金額更新	
				case 1035: 
				case 1002:   //清除儲值金額	
					break;
				case 1003:		// 更新金額
					break;
				case 1004:		// 更新金額
					break;						
			}
		}
	}
	#endregion

	#region - 計時器 庫定 - 
	/// <summary>
	/// 設定剩餘時間
	/// </summary>
	/// <param name="sec">Sec.</param>
	private void setRemainSec(int sec) {
		// Each call restarts the timer, so a full second passes before the next tick no matter
		// when it was called.
		_collect_timer.Stop();
		_collect_timer.Interval 	= 1000;
		_collect_timer.Start();
		
		_collect_remain_sec = sec;

		if (_lbl_MaxReset != null) {
			_lbl_MaxReset.text = string.Format(_str_maxReset, GMethod.getTimeFromSec(sec));
			_lbl_MaxReset.MakePixelPerfect();
		}
		
		// A start of 0 or less stops the timer at once through onDecSec.
		if(_collect_remain_sec <= 0) {
			onDecSec(null,null);
		}
	}
	
	/// <summary>
	/// 減少時間
	/// </summary>
	/// <param name="source">Source.</param>
	/// <param name="e">The event data.</param>
	private void onDecSec(System.Object source, System.Timers.ElapsedEventArgs e) {
		// Trace from 2: a tick sets 1 and restarts the timer; the next tick sets 0, and
		// setRemainSec(0) calls back here, takes the else branch and stops the timer with the
		// label showing the zero time.
		if(_collect_remain_sec > 0) {
			--_collect_remain_sec;
			
			setRemainSec(_collect_remain_sec);
		} else {
			_collect_timer.Stop();
		}
	}
	#endregion
	private void CloseCoinBank () {
		// Hides the panel root only; the countdown timer is not stopped here.
		_panelGameObj.SetActive (false);
	}
}
