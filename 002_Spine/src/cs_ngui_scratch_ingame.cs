using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class cs_ngui_scratch_ingame : cs_ngui_base {
	#region 變數
	private cs_scratch_ctrl 		_cs_scratch_mgr = null; 		// 刮刮卡 script

	/// 一般玩法
	private GameObject				_panelNormal = null;			// panel_type_normal
	private UISprite				_bonusProgressBar = null;		// 一般玩法進度條
	private UILabel					_labProgress = null;			// 進度條%數
	private GameObject				_background = null;				// 背景container
	private GameObject				_scratchAnchor = null;			// 刮刮卡container
	private GameObject				_scratchResultNone = null;		// [沒中獎]display
	private GameObject				_scratchCoin = null;			// [硬幣]display
	private GameObject				_scratchCoinEffect = null;		// [硬幣爆炸特效]display
	private UILabel					_labFreeNum = null;				// 累積 free spic number
	private UILabel					_labFreeNumAnim = null;			// 累積 free spic anim number

	/// 錦標玩法
	private GameObject				_panelTournament = null;		// panel_type_tournament
	private UISprite				_tBonusProgressBar = null;		// 錦標玩法進度條
	private UILabel					_tLabProgress = null;			// 進度條%數
	private GameObject				_tBackground = null;			// 背景container
	private UISprite				_tBackgroundMiddle = null;		// 背景很白的Texture
	private UISprite				_tBackgroundLala = null;		// 背景有很白的Texture
	private GameObject				_tScratchAnchor = null; 		// 刮刮卡container
	private GameObject				_tScratchResultNone = null;		// [沒中獎]display
	private GameObject				_tScratchCoin = null;			// [硬幣]display
	private GameObject				_tScratchCoinEffect = null;		// [硬幣爆炸特效]display
	private UILabel					_tLabFreeNum = null;			// 累積 free spic number
	private UILabel					_tLabFreeNumAnim = null;		// 累積 free spic anim number
	private UISprite				_tProgressFull = null;			// 累積條滿格 閃爍

	/// Full Layout玩法(目前只有深海先用)
	private GameObject				_panelFullLayout = null;		// panel_type_full
	private UISprite				_fBonusProgressBar = null;		// 累積條
	private UILabel					_fLabProgress = null; 			// 累積條百分比
	private GameObject				_fBackground = null;			// 背景container
	private GameObject				_fScratchAnchor = null;			// 刮刮卡container
	private GameObject				_fScratchResultNone = null;		// [沒中獎]display
	private GameObject				_fScratchCoin = null;			// [硬幣]display
	private GameObject				_fScratchCoinEffect = null;		// [硬幣爆炸特效]display
	private UILabel					_fLabFreeNum = null;			// 累積 free spic number
	private UILabel					_fLabFreeNumAnim = null;		// 累積 free spic anim number
	private UISprite				_fProgressFull = null;			// 累積條滿格 閃爍

	private List<GameObject> 		_effectList = new List<GameObject>();	// 下落硬幣特效 Board List
	private List<int>				_deleteIndexList = new List<int>();		// 刪除特效 Board Index List
	private bool 					_isAddEffect = false;
	private int 					_checkTime = 0;
	private Vector3 				_startAnchorPos;

	private int						_maxProgressNum = 0;

	private GameObject 				_shareAnchor;				// Scratch Card 關連上下左右或destory
	private GameObject 				_shareScratchGo;			// Scratch GameObject
	private UISprite 				_shareProgressBar;			// 累積條
	private UILabel 				_shareLabProgress;			// 累積條百分比
	private UILabel 				_shareLabFreeNum;			// 累積 free spic number
	private UILabel 				_shareLabFreeNumAnim;		// 累積 free spic anim number
	private GameObject 				_shareSResultNone;			// 沒中獎顯示
	private GameObject 				_shareCoin;					// 硬幣顯示
	private GameObject 				_shareCoinEffect;			// 硬幣特效顯示
	private int 					_layoutType = 0;			// 遊戲玩法類型 0:一般玩法 1:錦標比賽玩法 2:深海 Full Layout 玩法
	private GameObject[] 			_shareBackground;			// 深海的背景們(會隨 Bet 值做切換)
	private int						_curBet = 0;
	#endregion

	#region constructor, garbage collection
	public cs_ngui_scratch_ingame() : base(false, false, null)
		{
		this._prefabName 	= "inGameScratch/panel_scratch_ingame";
		this._pixelPerfect 	= false;
		this.attachObesrvCb(GameStateObs.Instance);
		} // constructor
	#endregion

	#region getter , setter
	public cs_scratch_ctrl getScratchCtrl
		{
		get 
			{ 
			return _cs_scratch_mgr;
			} // get
		} // getScratchCtrl
	#endregion

	#region virtual method
	protected override void V_Create() 
		{
		this._panelGameObj.AddComponent<cs_scratch_ctrl>();
		this._cs_scratch_mgr = this._panelGameObj.GetComponent<cs_scratch_ctrl>();

			#region 一般玩法
		string path = "type_normal/";
		this._panelNormal = bindGameObject(path);
		this._bonusProgressBar = bindGameObject(path + "cumulation/sprite_progress").GetComponent<UISprite>();
		this._labProgress = bindLabel(path + "cumulation/lab_percentage");
		this._background = bindGameObject(path + "background");
		this._scratchAnchor = bindGameObject(path + "scratch_anchor");
		this._scratchResultNone = bindGameObject(path + "scratch_anchor/panel/sprite_result_none");
		this._scratchCoin = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin");
		this._scratchCoinEffect = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin/partical_effect");
		this._labFreeNum = bindLabel(path + "cumulation/lab_free_num");
		this._labFreeNumAnim = bindLabel(path + "cumulation/lab_free_num_anim");
		this._labFreeNumAnim.gameObject.SetActive(false);
			#endregion

			#region 錦標玩法
		path = "type_tournament/";
		this._panelTournament = bindGameObject(path);
		this._tBonusProgressBar = bindGameObject(path + "cumulation/sprite_progress").GetComponent<UISprite>();
		this._tLabProgress = bindLabel(path + "cumulation/lab_percentage");
		this._tBackground = bindGameObject(path + "background");
		this._tBackgroundMiddle = bindGameObject(path + "background/sprite(bg_middle)").GetComponent<UISprite>();
		this._tBackgroundLala = bindGameObject(path + "background/sprite(bg_lala)").GetComponent<UISprite>();
		this._tScratchAnchor = bindGameObject(path + "scratch_anchor");
		this._tScratchResultNone = bindGameObject(path + "scratch_anchor/panel/sprite_result_none");
		this._tScratchCoin = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin");
		this._tScratchCoinEffect = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin/partical_effect");
		this._tLabFreeNum = bindLabel(path + "cumulation/lab_free_num");
		this._tLabFreeNumAnim = bindLabel(path + "cumulation/lab_free_num_anim");
		this._tProgressFull = this._tBonusProgressBar.transform.Find("sprite_progress_full").gameObject.GetComponent<UISprite>();
		this._tLabFreeNumAnim.gameObject.SetActive(false);
		this._tProgressFull.color = new Color(1f, 1f, 1f, 0f);
			#endregion

			#region FullLayout玩法
		path = "type_full/";
		this._panelFullLayout = bindGameObject(path);
		this._fBonusProgressBar = bindGameObject(path + "cumulation/sprite_progress").GetComponent<UISprite>();
		this._fLabProgress = bindLabel(path + "cumulation/lab_percentage");
		this._fBackground = bindGameObject(path + "background");
		this._fScratchAnchor = bindGameObject(path + "scratch_anchor");
		this._fScratchResultNone = bindGameObject(path + "scratch_anchor/panel/sprite_result_none");
		this._fScratchCoin = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin");
		this._fScratchCoinEffect = bindGameObject(path + "scratch_anchor/coin_anchor/sprite_coin/partical_effect");
		this._fLabFreeNum = bindLabel(path + "cumulation/lab_free_num");
		this._fLabFreeNumAnim = bindLabel(path + "cumulation/lab_free_num_anim");
		this._fProgressFull = this._fBonusProgressBar.transform.Find("sprite_progress_full").gameObject.GetComponent<UISprite>();
		this._fLabFreeNumAnim.gameObject.SetActive(false);
		this._fProgressFull.color = new Color(1f, 1f, 1f, 0f);
			#endregion

		this._panelGameObj.SetActive(false);
		// Every card and bet animation starts from, and returns to, this anchor position, shared
		// by all three layouts.
		this._startAnchorPos = new Vector3(-608f, 305f, 0f);
		} // V_Create

	/// <summary>
	/// Inits the card.
	/// </summary>
	/// <param name="scratch_id">Scratch ID.</param>
	/// <param name="bg">Background GameObject.</param>
	/// <param name="game">Game GameObject.</param>
	/// <param name="plate">Plate GameObject.</param> 
	/// <param name="layoutType">Layout type.</param>
	/// <param name="isTest">If set to <c>true</c> is easy to load card</param>
	public void initCard(int scratch_id, GameObject bg, GameObject game, GameObject plate, int layoutType, bool isTest = false) {
		this._layoutType = layoutType;
		this._shareBackground = null;

		switch(layoutType) {
			case 0:		// Normal Game Layout
			// Layouts 0 and 1 share the same local offsets; layout 2 shifts both bg and game 154
			// units right on x to fit the wider full layout.
			bg.transform.parent = this._background.transform;
			game.transform.parent = this._scratchAnchor.transform;

			bg.transform.localScale = Vector3.one;
			bg.transform.localPosition = new Vector3(-199f, 20f, 0f);
			game.transform.localScale = Vector3.one;
			game.transform.localPosition = new Vector3(409f, -285f, 0f);
			game.transform.localEulerAngles = Vector3.zero;
			break;
			case 1:		// Tournament Layout
			bg.transform.parent = this._tBackground.transform;
			game.transform.parent = this._tScratchAnchor.transform;

			bg.transform.localScale = Vector3.one;
			bg.transform.localPosition = new Vector3(-199f, 20f, 0f);
			game.transform.localScale = Vector3.one;
			game.transform.localPosition = new Vector3(409f, -285f, 0f);
			game.transform.localEulerAngles = Vector3.zero;

			// Scratch ids 10 and 12 take a sprite named after the id from the second atlas. Every
			// other id uses the generic "_t_0" sprite from the first atlas.
			if(scratch_id == 10) {	// 深海錦標賽
				this._tBackgroundLala.atlas = ResourcesBundleLoader.Load("_atlas/_scratch_ingame2_2dui", typeof(UIAtlas)) as UIAtlas;
				this._tBackgroundLala.spriteName = string.Format("Scratch_interface_bottom_1_t_" + scratch_id);
			} else if(scratch_id == 12) {	// 霍格華茲錦標賽
				this._tBackgroundLala.atlas = ResourcesBundleLoader.Load("_atlas/_scratch_ingame2_2dui", typeof(UIAtlas)) as UIAtlas;
				this._tBackgroundLala.spriteName = string.Format("Scratch_interface_bottom_1_t_" + scratch_id);
			} else {
				this._tBackgroundLala.atlas = ResourcesBundleLoader.Load("_atlas/_scratch_ingame_2dui", typeof(UIAtlas)) as UIAtlas;
				this._tBackgroundLala.spriteName = string.Format("Scratch_interface_bottom_1_t_0");
			}
			this._tBackgroundLala.MakePixelPerfect();

			this._tBackgroundMiddle.atlas = ResourcesBundleLoader.Load("_atlas/_scratch_ingame_2dui", typeof(UIAtlas)) as UIAtlas;
			this._tBackgroundMiddle.spriteName = string.Format("Scratch_interface_bottom_1_bg");
			break;
			case 2:		// 世界七大奇蹟 Full Layout (目前只有深海最高級玩法用此 Layout)
			bg.transform.parent = this._fBackground.transform;
			game.transform.parent = this._fScratchAnchor.transform;

			bg.transform.localScale = Vector3.one;
			bg.transform.localPosition = new Vector3(-45f, 20f, 0f);
			game.transform.localScale = Vector3.one;
			game.transform.localPosition = new Vector3(563f, -285f, 0f);
			game.transform.localEulerAngles = Vector3.zero;

			// Full Layout 背景 messy code 
			this._shareBackground = new GameObject[3];
			for(int i = 0; i < this._shareBackground.Length; i++) {
				string path_bg = string.Format("group(world_{0})", i);
				this._shareBackground[i] = bg.transform.Find(path_bg).gameObject;
			}
			if(this._shareBackground != null) {
				// All world backgrounds start hidden; changeBetAnim shows the one for the current
				// bet through setCardBackGround.
				for(int i = 0; i < this._shareBackground.Length; i++) {
					this._shareBackground[i].SetActive(false);
				}
			}
			break;
		}

		// setShareUI must run before the scratch controller is initialised and before
		// _shareLabFreeNum is written below, because it chooses which layout's widgets the _share
		// fields point to.
		this.setShareUI(layoutType);
		this._cs_scratch_mgr.init(scratch_id, plate, layoutType);

		if(isTest == true) {
			this.forTestData();
		}

		cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratch_id);
		// _maxProgressNum is the divisor in setBonusProgress, so a cumulation number of 0 from the
		// data gives a NaN or infinite fill.
		this._maxProgressNum = scratchData.getCumulationNum;
		this._shareLabFreeNum.text = scratchData.getPresentNum.ToString();
		} // initCard

	/// <summary>
	/// Sets the share UI
	/// 之後有需要特別修正可在此做判斷 or Style設定
	/// </summary>
	/// <param name="layoutType">Layout type.</param>
	private void setShareUI(int layoutType) {
		// All three layout panels are hidden first, so only the selected one is active. An unknown
		// layoutType leaves the _share fields unchanged, or null on first use, and the Find below
		// then throws.
		this._panelNormal.SetActive(false);
		this._panelTournament.SetActive(false);
		this._panelFullLayout.SetActive(false);

		switch(layoutType) {
			case 0:
			this._shareAnchor = this._scratchAnchor;
			this._shareProgressBar = this._bonusProgressBar;
			this._shareLabProgress = this._labProgress;
			this._shareLabFreeNum = this._labFreeNum;
			this._shareLabFreeNumAnim = this._labFreeNumAnim;
			this._shareCoinEffect = this._scratchCoinEffect;
			this._shareCoin = this._scratchCoin;
			this._shareSResultNone = this._scratchResultNone;
			this._panelNormal.SetActive(true);
			break;
			case 1:
			this._shareAnchor = this._tScratchAnchor;
			this._shareProgressBar = this._tBonusProgressBar;
			this._shareLabProgress = this._tLabProgress;
			this._shareLabFreeNum = this._tLabFreeNum;
			this._shareLabFreeNumAnim = this._tLabFreeNumAnim;
			this._shareCoinEffect = this._tScratchCoinEffect;
			this._shareCoin = this._tScratchCoin;
			this._shareSResultNone = this._tScratchResultNone;
			this._panelTournament.SetActive(true);
			break;
			case 2:
			this._shareAnchor = this._fScratchAnchor;
			this._shareProgressBar = this._fBonusProgressBar;
			this._shareLabProgress = this._fLabProgress;
			this._shareLabFreeNum = this._fLabFreeNum;
			this._shareLabFreeNumAnim = this._fLabFreeNumAnim;
			this._shareCoinEffect = this._fScratchCoinEffect;
			this._shareCoin = this._fScratchCoin;
			this._shareSResultNone = this._fScratchResultNone;
			this._panelFullLayout.SetActive(true);
			break;
		}

		this._shareAnchor.transform.localEulerAngles = Vector3.zero;
		// Each layout's scratch_anchor must have a child named "scratch"; the card rotation is
		// reset on it as well as on the anchor.
		this._shareScratchGo = this._shareAnchor.transform.Find("scratch").gameObject;
		this._shareScratchGo.transform.localEulerAngles = Vector3.zero;

		this._shareCoinEffect.SetActive(false);
		this._shareCoin.SetActive(false);
		this._shareSResultNone.SetActive(false);
		} // setShareUI

	/// <summary>
	/// For test data.
	/// </summary>
	public void forTestData() {
		scratchInGameData tesetData = new scratchInGameData();	
		} // forTestData

	/// <summary>
	/// 重置(初始化)卡片
	/// </summary>
	public void reset() {
		// HOTween.Kill stops every running tween, not only this panel's, so completion callbacks
		// such as cbAnimComplete and cbChangeBetAnim will not fire after a reset.
		HOTween.Kill();
		this.clear();

		setBonusProgress(0, 0);
		this._shareCoinEffect.SetActive(false);
		this._shareCoin.SetActive(false);
		this._shareSResultNone.SetActive(false);

		if(this._cs_scratch_mgr != null) {
			this._cs_scratch_mgr.resetCard();
			this._cs_scratch_mgr.destroy();
		}
		// The background clones are destroyed after a 0.1 second delay and still exist until then.
		// A card set up again within that time may find the old clone by the same name, so the
		// Find in initCard searches the new bg itself.
		if(GMethod.CheckChildInParent("background(Clone)", this._background.transform) == true) {
			Object.Destroy(this._background.transform.Find("background(Clone)").gameObject, 0.1f);
		}
		if(GMethod.CheckChildInParent("background(Clone)", this._tBackground.transform) == true) {
			Object.Destroy(this._tBackground.transform.Find("background(Clone)").gameObject, 0.1f);
		}
		if(GMethod.CheckChildInParent("background(Clone)", this._fBackground.transform) == true) {
			Object.Destroy(this._fBackground.transform.Find("background(Clone)").gameObject, 0.1f);
		}

		// The effect objects are destroyed before the lists are cleared, so no clone is left in
		// the scene without a reference.
		for(int i = 0; i < this._effectList.Count; i++) {
			Object.Destroy(_effectList[i]);
		}
		this._deleteIndexList.Clear();
		this._effectList.Clear();
	} // reset

	/// <summary>
	/// Fixed Update
	/// </summary>
	public void FixedUpdate() {
		// Finished coin particle effects are destroyed here every fixed step, so _effectList only
		// holds effects that are still playing.
		if(this._effectList.Count > 0) {
			this.checkEffectAlive();
		}

		// The win effect is delayed by 10 fixed steps after cb_showEffect reports it. Several
		// reports within that delay only set the flag again, so they produce one sound and one
		// effect.
		if(this._isAddEffect == true) {
			this._checkTime++;
			if(this._checkTime >= 10) {
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_scratch", true);
				this._checkTime = 0;
				this.createCoinParticalEffect();
				this._isAddEffect = false;
			}
		}
	} // FixedUpdate

	/// <summary>
	/// Raises the ngui wnd event event.
	/// </summary> 
	/// <param name="e">E.</param>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			} // if

		return true;
		} // V_OnNguiWndEvent

	/// <summary>
	/// Acepts the subject.
	/// </summary>
	/// <param name="suject">Suject.</param>
	/// <param name="notify_kind">Notify kind.</param>
	/// <param name="args">Arguments.</param>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
		{
		// Message From - UI : By Game State
		if ( suject.getSubjectKind() == SubjectKind.GAME_STATE )
			{
			} // if 

		} // V_OnNguiBridge

	protected override void V_postVisible(bool isVisible) {
		this._panelGameObj.SetActive(isVisible);
		} // V_postVisible

	protected override void V_Destroy() {
		} // V_Destroy
	#endregion

	/// <summary>
	/// Shows the in game.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is active</param>
	public void showInGame(bool isShow) {
		this._panelGameObj.SetActive(isShow);
	} // showInGame

	/// <summary>
	/// Updates the pirze content.
	/// point array : 0 is play button not push，1 is jump pirze
	/// </summary>
	/// <param name="prizes">Prizes.</param>
	public void updatePirzeContent(double[] prizes) {
		this._cs_scratch_mgr.updatePirzeContent(prizes);
	} // updatePirzeContent

	/// <summary>
	/// Sets the scratch data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void setScratchData(ScratchBetData data)
	{
		this._cs_scratch_mgr.initPrizeAndBase(data.totalPrize, data.scratchPrize);
		// The touch and drag callbacks are attached only when the controller has a scratch base;
		// otherwise the coin never follows input.
		if(this._cs_scratch_mgr.getScratchBase != null)
		{
			this._cs_scratch_mgr.getScratchBase.cb_touchDown = cbOnTouchDown;
			this._cs_scratch_mgr.getScratchBase.cb_dragStart = cbOnDragStart;
			this._cs_scratch_mgr.getScratchBase.cb_onDrag = cbCallCoinMove;
			this._cs_scratch_mgr.getScratchBase.cb_dragEnd = cbOnDragEnd;
			this._cs_scratch_mgr.getScratchBase.cb_showEffect = cbCallCoinMoveEffect;
		}
	} // setScratchData

	/// <summary>
	/// Sets the bonus progress. 設定累積條 & Bonus如果有的話
	/// </summary>
	/// <param name="curNum">Current number.</param>
	/// <param name="freeNum">Free number(值有可能為 0 or 正正數，正正數表示有Bonus)</param>
	public void setBonusProgress(int curNum, int freeNum) {
		// A nonzero freeNum means a bonus was earned: the bar is forced to 100% and the flying
		// number animation runs, and its completion callback sets the bar back to 0%.
		if(freeNum != 0) {
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_bar_add", true);
			this.getFreeNumAnim(freeNum);
			this._shareLabProgress.text = "100%";	// 達到條件要顯示 100%
			this._shareProgressBar.fillAmount = 1f;
			
			// Only the tournament and full layouts have a flashing full-bar sprite; layout 0 only
			// gets the number animation.
			if(this._layoutType == 1 || this._layoutType == 2) {
				this.progressBarFullAnim();			// BarFulAinm
			}
		} else {							// freeNum = 0
			// With freeNum 0 the bar shows curNum / _maxProgressNum, e.g. 3 of 12 gives fillAmount
			// 0.25 and the label "25%". The label is the raw float times 100, so 1 of 3 reads
			// "33.33333%". Called from reset with (0, 0), this divides by _maxProgressNum before
			// initCard has set it, so the result depends on that value being nonzero.
			float percent = (float)curNum / (float)this._maxProgressNum;
			this._shareProgressBar.fillAmount = percent;
			this._shareLabProgress.text = (percent * 100f) + "%";
		}
	} // setBonusProgress

	/// <summary>
	/// Sets the result card anim mothod. 
	/// </summary>
	/// <param name="resultData">Result data.</param>
	public void setScratchResult(scratchResultData resultData) {
		this._cs_scratch_mgr.createNewCard(resultData);
	} // setScratchResult

	/********** Scratch Anim Script *****start**/
	/// <summary>
	/// Calls the check prize 會操作到在刮區點關係，會檢查是否要結束刮圖 - check刮圖面積符不符合sp_union
	/// </summary>
	public void callCheckPrize() {
		this._cs_scratch_mgr.callCheckPrize();
		if(cs_scratch_main.getInstance.getResultData.totalPrize == 0) {
			// Only the languages "Chinese" and "Simplified" use the "tw" art; every other language
			// uses "us".
			string resultStr = (Localization.language == "Chinese" || Localization.language == "Simplified") ? "tw" : "us";
			// Random.Range with ints excludes the upper bound, so this picks one of the five
			// variants 1 to 5.
			int randomVar = Random.Range(1, 6);
			this._shareSResultNone.GetComponent<UISprite>().spriteName = 
				string.Format("Scratch_share_none_{0}_{1}", randomVar, resultStr);
			this._shareSResultNone.SetActive(true);
		}
		this._cs_scratch_mgr.callStopAutoScratchAnim();	
	} // callCheckPrize

	/// <summary>
	/// Calls the auto scratch anim.
	/// </summary>
	public void callAutoScratchAnim() {
		this._cs_scratch_mgr.callAutoScratchAnim();
	} // callAutoScratchAnim

	/// <summary>
	/// Resets the scratch.
	/// </summary>
	public void resetScratch() {
		this._cs_scratch_mgr.resetCard();
		this.callNextScratch();
	} // resetScratch

	/// <summary>
	/// Calls the next scratch.
	/// </summary>
	public void callNextScratch() {
		this._cs_scratch_mgr.callNextScratch();
	} // callNextScratch

	/********** Scratch Anim Script *****end**/

	/********** UI Anim Script *****start**/
	/****(點Bet值，但有沒有要換Bet值，都會先做一次動畫，但會暫時將DisPlay隱藏，不做DisPlay的panel Anim)*****/
	/// <summary>
	/// Changes the bet anim.
	/// </summary>
	public void changeBetAnim() {
		// The anchor slides off to the left to this x; the full layout is wider, so it needs a
		// larger distance to leave the screen.
		float animX = -1600;
		if(this._layoutType == 2) {
			animX = -2200;				// 深海 Full Layout 變數
		}

		this._shareCoin.SetActive(false);
		this._shareSResultNone.SetActive(false);
		this._shareAnchor.transform.localPosition = this._startAnchorPos;

		// The background is switched before the slide starts, using the bet index stored earlier
		// by setCurBetIndex.
		if(this._layoutType == 2) {
			this.setCardBackGround(this._curBet);
		}

		TweenParms animAnchorMoveXParms = new TweenParms();
		animAnchorMoveXParms.Prop("localPosition", new Vector3(animX, this._shareAnchor.transform.localPosition.y, 0f));
		animAnchorMoveXParms.Ease(EaseType.Linear); // 左右設較快
		animAnchorMoveXParms.OnComplete(cbChangeBetAnim);
		HOTween.To(this._shareAnchor.transform, 0.17f, animAnchorMoveXParms);
	} // changeBetAnim

	private void cbChangeBetAnim() {
		// The card texture is swapped only after the slide has finished, while the card is off
		// screen, and then the anchor snaps back.
		this._cs_scratch_mgr.getScratchBase.resetCardTexture(this._curBet);
		this._shareAnchor.transform.localPosition = this._startAnchorPos;
		this.callNextScratch();
	} // cbChangeBetAnim

	/// <summary>
	/// 滿格動畫(使用刮圖條發射時)
	/// 除了rgba，要設為selected時，targetObject.color參考值才會影響，縮放整張圖都會受影響
	/// </summary>
	private void progressBarFullAnim() {
		this._tProgressFull.color = new Color(1f, 1f, 1f, 0f);
		this._fProgressFull.color = new Color(1f, 1f, 1f, 0f);

		TweenParms animLaBallShowParms = new TweenParms();
		animLaBallShowParms.Prop("color", Color.white);
		// Four yoyo loops of 0.25 s fade the sprite in and out twice, about 1 s in all. The
		// callback then sets alpha back to 0.
		animLaBallShowParms.Loops(4, LoopType.YoyoInverse);
		animLaBallShowParms.Ease(EaseType.Linear); // 左右設較快
		animLaBallShowParms.OnComplete(cb_setBonusProgress);
		// Both flash sprites are tweened whatever the layout; the hidden panel's sprite animates
		// unseen.
		HOTween.To(this._tProgressFull, 0.25f, animLaBallShowParms);
		HOTween.To(this._fProgressFull, 0.25f, animLaBallShowParms);
	} // progressBarFullAnim

	private void cb_setBonusProgress() {
		this._tProgressFull.color = new Color(1f, 1f, 1f, 0f);
		this._fProgressFull.color = new Color(1f, 1f, 1f, 0f);
	} // cb_setBonusProgress

	/// <summary>
	/// 數字跑 Free spins 讀秒動畫
	/// </summary>
	/// <param name="freeNum">Free number.</param>
	private void getFreeNumAnim(int freeNum) {		// 數字跑 Free spins 讀秒動畫
		this._shareLabFreeNumAnim.text = freeNum.ToString();
		this._shareLabFreeNumAnim.gameObject.SetActive(true);
		
		TweenParms angelZeroParms = new TweenParms();
		angelZeroParms.Prop("localEulerAngles", Vector3.zero);
		angelZeroParms.Ease(EaseType.Linear);
		HOTween.To(this._shareLabFreeNumAnim.transform, 0.1f, angelZeroParms);

		TweenParms animLaScaleParms = new TweenParms();
		animLaScaleParms.Prop("localScale", new Vector3(2f, 2f, 2f));
		animLaScaleParms.Ease(EaseType.EaseInQuad);
		HOTween.To(this._shareLabFreeNumAnim.transform, 0.5f, animLaScaleParms);
		
		// The label flies from its start through a mid point to an end point off the card. These
		// points are local positions set for each layout.
		Vector3[] paths = new Vector3[3];
		paths[0] = this._shareLabFreeNumAnim.transform.localPosition;			// 起始值
		switch(this._layoutType) {
			case 0:
			paths[1] = new Vector3(-450f, 90f, 0f);								// 圖卡中心點
			paths[2] = new Vector3(-720f, -330f, 0f);							// 每張圖卡結束點不一樣
			break;
			case 1:								// 錦標玩法 Anim 路徑要稍做修正
			paths[1] = new Vector3(-720f, -45f, 0f);							// 圖卡中心點
			paths[2] = new Vector3(-1000f, -355f, 0f);							// 每張圖卡結束點不一樣
			break;
			case 2:								// 深海 FullLayout 玩法 Anim 路徑要稍做修正
			paths[1] = new Vector3(-750f, -100f, 0f);							// 圖卡中心點
			paths[2] = new Vector3(-1230f, -420f, 0f);							// 每張圖卡結束點不一樣
			break;
		}
		TweenParms anim_ctrlParms = new TweenParms();
		anim_ctrlParms.Prop("localPosition", new PlugVector3Path(paths, PathType.Linear));
		anim_ctrlParms.Ease(EaseType.EaseOutQuad);
		anim_ctrlParms.OnComplete(cbFreeNumAnimComplete);
		HOTween.To(this._shareLabFreeNumAnim.transform, 1f, anim_ctrlParms);
	} // getFreeNumAnim

	private void cbFreeNumAnimComplete() {
		this._shareLabFreeNumAnim.gameObject.SetActive(false);
		// The animated label is put back onto the static label's transform so the next bonus
		// starts from the same place.
		this._shareLabFreeNumAnim.transform.localPosition = this._shareLabFreeNum.transform.localPosition;
		this._shareLabFreeNumAnim.transform.localEulerAngles = this._shareLabFreeNum.transform.localEulerAngles;
		this._shareLabFreeNumAnim.transform.localScale = Vector3.one;
		
		this._shareLabProgress.text = "0%";
		this._shareProgressBar.fillAmount = 0f;
	} // cbFreeNumAnimComplete

	/// <summary>
	/// 換刮卡時切換的動畫
	/// </summary>
	public void callNextCardAnim() {
		this._shareCoin.SetActive(false);
		this._shareSResultNone.SetActive(false);
		this._shareAnchor.transform.localEulerAngles = Vector3.zero;
		this._shareAnchor.transform.localPosition = this._startAnchorPos;

		TweenParms angelParms = new TweenParms();
		angelParms.Prop("localEulerAngles", new Vector3(0f, 0f, -30f));
		angelParms.Ease(EaseType.EaseInQuad);

		TweenParms posParms = new TweenParms();
		posParms.Prop("localPosition", new Vector3(-1100f, -350f, 0f));
		posParms.Ease(EaseType.EaseOutQuad);
		posParms.OnComplete(cbAnimComplete);

		// The rotation runs first and then the slide, 0.2 s in total; cbAnimComplete then resets
		// the card and tells cs_scratch_main that the page has scrolled.
		Sequence sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.Append(HOTween.To(this._shareAnchor.transform, 0.1f, angelParms));
		sequence.Append(HOTween.To(this._shareAnchor.transform, 0.1f, posParms));
		sequence.Play();
	} // callNextCardAnim

	/// <summary>
	/// Raises the compalte event. 圖卡全部下去做的事
	/// </summary>
	private void cbAnimComplete() {
		this.clear();
		this.resetScratch();
		cs_scratch_main.getInstance.callback_scrollpage_finish();
		} // cbAnimComplete

	private void clear() {
		if(this._shareAnchor != null) {
			this._shareAnchor.transform.localEulerAngles = Vector3.zero;
			this._shareAnchor.transform.localPosition = this._startAnchorPos;
		} else {
			Debug.LogError("scratch cbAnimComplete: _shareAnchor = null ");
		}

		if(this._shareScratchGo != null) {
			this._shareScratchGo.transform.localEulerAngles = Vector3.zero;
		}
	} // clear
	/********** UI Anim Script *****end**/

	/********** Bet Coin Anim Script(按下有硬幣會有圓光特效出現) *****start**/
	/// <summary>
	/// Raises the Touch Down event. 設定刮圖區在圖卡上的開始位置時呼叫(可做暫時顯示特效使用)
	/// </summary>
	/// <param name="isPressed">If set to <c>true</c> is pressed.</param>
	/// <param name="pos">Position.</param>
	private void cbOnTouchDown(bool isPressed, Vector3 pos) {
		// The coin is moved before it is shown, so it does not appear for a frame at its old
		// position.
		this._shareCoin.transform.localPosition = pos;
		this.callCoinActive(isPressed);
		} // cbOnTouchDown

	/// <summary>
	/// Raises the drag start event. 
	/// </summary>
	private void cbOnDragStart() {
		this.callCoinActive(true);
		} // cbOnDragStart

	/// <summary>
	/// Raises the drag end event. ** 畫圖結束，不做任何特效
	/// </summary>
	private void cbOnDragEnd() {
		this.callCoinActive(false);
		} // cbOnDragEnd

	/// <summary>
	/// Calls the coin active(當圖卡上有新的刮圖區時，做暫時顯示特效，在此做中心點的移動) 
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void callCoinActive(bool isActive) {
		if(this._shareCoin == null) {
			return;
		}
		this._shareCoin.SetActive(isActive);
	} // callCoinActive

	/// <summary>
	/// Check Effect is Alive 檢查全部特效，是否該刪掉.
	/// </summary>
	private void checkEffectAlive() {
		this._deleteIndexList.Clear();
		
		for(int i = 0; i < this._effectList.Count; i++) {
			if(this._effectList[i].GetComponent<ParticleSystem>().IsAlive() == false) {
				this._deleteIndexList.Add(i);
			}
		}
		// Indices are removed from the highest down so that removing one entry does not shift the
		// positions of entries still waiting to be removed in this pass.
		for(int i = this._deleteIndexList.Count - 1; i >= 0; i--) {
			if(this._effectList.Count == 0) {
				return;
			} else {
				// The bounds check keeps a stale index from throwing if the list shrank, for
				// example after reset cleared it between passes.
				if(this._deleteIndexList[i] >= 0 && this._deleteIndexList[i] < this._effectList.Count) {
					if(this._effectList.Contains(this._effectList[this._deleteIndexList[i]])) {
						Object.Destroy(this._effectList[this._deleteIndexList[i]]);
						// Remove takes the first matching reference; each effect is added once in
						// createCoinParticalEffect, so this removes the same entry that was
						// destroyed.
						this._effectList.Remove(this._effectList[this._deleteIndexList[i]]);
					} // if
				} // if
			} // else
		} // for
	} // checkEffectAlive

	/// <summary>
	/// Raises the coin move event. 硬幣跟著畫的滑鼠走 OnDrag的時候修正硬幣位置
	/// </summary>
	/// <param name="pos">Position.</param>
	private void cbCallCoinMove(Vector3 pos) {
		if(this._shareCoin == null) {
			return;
		}
		this._shareCoin.transform.localPosition = pos;
	} // cbCallCoinMove

	/// <summary>
	/// Raises the coin move effect event. 中獎時硬幣有冒出來時會有硬幣特效 顯示中獎時出來的硬幣位置在哪
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void cbCallCoinMoveEffect(bool isShow) {
		if(isShow == true) {
			this._isAddEffect = true;
		}
	} // cbCallCoinMoveEffect

	/// <summary>
	/// Creates the coin partical effect.
	/// </summary>
	private void createCoinParticalEffect() {
		GameObject effectGo = Object.Instantiate(this._shareCoinEffect) as GameObject;
		// The clone is parented next to the coin and put at the coin's current position, so the
		// burst appears where the coin was last moved to.
		effectGo.transform.parent = _shareCoin.transform.parent;

		effectGo.transform.localScale = Vector3.one;
		effectGo.transform.localPosition = this._shareCoin.transform.localPosition;
		effectGo.SetActive(true);
		
		this._effectList.Add(effectGo);
	} // createCoinParticalEffect
		/********** Bet Coin Anim Script(按下有硬幣會有圓光特效出現) *****end**/

		/// <summary>
		/// Sets the index of the current bet.
		/// </summary>
		/// <param name="curbet">Curbet.</param>
		public void setCurBetIndex(int curbet) {
			this._curBet = curbet;
		} // setCurBetIndex

		/// <summary>
		/// 深海 FullLayout 玩法 背景設定
		/// </summary>
		/// <param name="index">Index.</param>
		public void setCardBackGround(int index) {
			if(this._shareBackground != null) {
				for(int i = 0; i < this._shareBackground.Length; i++) {
					this._shareBackground[i].SetActive(false);
				}
				// An index beyond the available backgrounds falls back to the first one; a
				// negative index is not checked and throws.
				if(index < this._shareBackground.Length) {
					this._shareBackground[index].SetActive(true);
				} else {
					this._shareBackground[0].SetActive(true);
				}
			} // if
		} // setCardBackGround
	} // cs_ngui_scratch_ingame
