/*
 * Drives the scratch-card game's menu, which has three layouts (normal, tournament, full) with
 * matching buttons that all lead to the same cs_scratch_main actions. V_Create binds every widget
 * by path, hides the loading and stop-event overlays by moving them off screen, sets the
 * language-specific auto-button sprites, restores the saved skip setting and then hides the panel.
 * The game then calls switchMenu to pick a layout and changeBtnState on each
 * cs_scratch_main.ActState change, which enables or disables buttons. setMenuAuto and setAutoSkip
 * keep _isAuto and _isAutoSkip in step with the sprites on all three layouts. Every other method
 * dereferences fields bound in V_Create, so V_Create must run first.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 刮刮樂Menu
/// </summary>
public class cs_ngui_scratch_menu : cs_ngui_base
{
	//一般模式
	private GameObject _panelNormal;
	private GameObject _btn_claim;
	private GameObject _btn_auto;
	private GameObject _btn_info;
	private GameObject _btn_skip;
	private UILabel _lab_ownNum;

	//錦標模式
	private GameObject _panelTournament;
	private GameObject _btn_tClaim;
	private GameObject _btn_tAuto;
	private GameObject _btn_tInfo;
	private GameObject _btn_tSkip;
	private UILabel _lab_tOwnNum;
	private GameObject _btn_tBetUp;
	private GameObject _btn_tBetDown;
	private UILabel _lab_tBetPrice;

	//全排版模式
	private GameObject _panelFullLayout;
	private GameObject _btn_fClaim;
	private GameObject _btn_fAuto;
	private GameObject _btn_fInfo;
	private GameObject _btn_fSkip;
	private UILabel _lab_fOwnNum;
	private GameObject _btn_fBetUp;
	private GameObject _btn_fBetDown;
	private UILabel _lab_fBetPrice;

	private cs_scratch_control _game_control;

	//載入畫面
	private GameObject _loading_page;
	private GameObject _stop_event_panel;
	/// <summary>
	/// Menu-side copy of auto mode, set only by setMenuAuto and read by changeBtnState; the auto
	/// button's toggle reads _game_control.AutoSpinSwitch instead.
	/// </summary>
	private bool _isAuto;
	private cs_scratch_main.ActState _state;
	private bool _isAutoSkip = false;

	/// <summary>
	/// Loads the prefab at the given path and registers as an observer of GameStateObs so
	/// V_OnNguiBridge receives game-state notifications.
	/// </summary>
	public cs_ngui_scratch_menu() : base(false, false, null)
	{
		_prefabName = "inGameScratch/panel_scratch_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_game_control = cs_main.getInstance.getCsScratch;

		string path = "type_normal/";
		_panelNormal = bindGameObject(path);
		_btn_claim = bindGameObject(path + "menu_button/button_claim");
		_btn_auto = bindGameObject(path + "menu_button/button_auto");
		_btn_info = bindGameObject(path + "button_info");
		_btn_skip = bindGameObject(path + "menu_button/button_skip");
		_lab_ownNum = bindLabel(path + "haveNum/Label");

		path = "type_tournament/";
		_panelTournament = bindGameObject(path);
		_btn_tClaim = bindGameObject(path + "menu_button/button_claim");
		_btn_tAuto = bindGameObject(path + "menu_button/button_auto");
		_btn_tInfo = bindGameObject(path + "button_info");
		_btn_tSkip = bindGameObject(path + "menu_button/button_skip");
		_lab_tOwnNum = bindLabel(path + "haveNum/Label");
		_btn_tBetUp = bindGameObject(path + "price/button_up");
		_btn_tBetDown = bindGameObject(path + "price/button_down");
		_lab_tBetPrice = bindLabel(path + "price/Label");

		path = "type_full/";
		_panelFullLayout = bindGameObject(path);
		_btn_fClaim = bindGameObject(path + "menu_button/button_claim");
		_btn_fAuto = bindGameObject(path + "menu_button/button_auto");
		_btn_fInfo = bindGameObject(path + "button_info");
		_btn_fSkip = bindGameObject(path + "menu_button/button_skip");
		_lab_fOwnNum = bindLabel(path + "haveNum/Label");
		_btn_fBetUp = bindGameObject(path + "price/button_up");
		_btn_fBetDown = bindGameObject(path + "price/button_down");
		_lab_fBetPrice = bindLabel(path + "price/Label");



		_loading_page = bindGameObject("load_page");
		showLoadPage(false);
		_stop_event_panel = bindGameObject("panel_stop_event");
		showStopEventPanel(false);


		//Auto按鈕多國語言--一般模式
		string spName = "Scratch_interface_word_01";
		// The sprite name is the base word plus "_" plus the suffix from
		// GMethod.getLanguageFileNameWithSpecialCase, so each language has its own sprite; the
		// tournament and full layouts keep their label under "scale/Label" and the normal layout
		// under "Label".
		_btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
			string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());

		//錦標模式
		_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
			string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
		_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

		//全排版模式
		_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
			string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
		_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();


		//是否跳過結果動畫
		_isAutoSkip = cs_main.getInstance.getCsGc.isAutoSpinSkip[11];
		// Besides setting the sprites, this call writes the flag back and sends client action
		// 42/9, so each creation reports the current skip setting.
		setAutoSkip(_isAutoSkip);


		// The menu starts hidden; showMenu or V_postVisible turn it on.
		_panelGameObj.SetActive(false);
	}

	//指定選單樣式
	//0:一般 1:錦標賽 2:全排版
	public void switchMenu(int layoutType)
	{
		// All three layouts are turned off first so that at most one is visible; a layoutType
		// other than 0, 1 or 2 leaves all of them hidden.
		_panelNormal.SetActive(false);
		_panelTournament.SetActive(false);
		_panelFullLayout.SetActive(false);

		switch (layoutType)
		{
			case 0:
				_panelNormal.SetActive(true);
				break;
			case 1:
				_panelTournament.SetActive(true);
				break;
			case 2:
				_panelFullLayout.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Each branch matches the clicked object against the equivalent button of all three layouts
	/// and also requires its UIButtonColor.isEnabled, so buttons switched off by setEnableAllButton
	/// ignore clicks. Because the branches are else-if, a click runs at most one action. Every
	/// event returns true.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			//-------一般模式----------
			//領取按鈕
			if ((e.fromGameObj.Equals(_btn_claim) && _btn_claim.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_tClaim) && _btn_tClaim.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_fClaim) && _btn_fClaim.GetComponent<UIButtonColor>().isEnabled))
			{
				cs_scratch_main.getInstance.btn_prize_claim();
			}
			//自動刮開
			else if ((e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled) ||
					 (e.fromGameObj.Equals(_btn_tAuto) && _btn_tAuto.GetComponent<UIButtonColor>().isEnabled) ||
					 (e.fromGameObj.Equals(_btn_fAuto) && _btn_fAuto.GetComponent<UIButtonColor>().isEnabled))
			{
				//設定control狀態 
				if (_game_control != null)
				{
					// The toggle follows the control's AutoSpinSwitch rather than _isAuto; if
					// _game_control was not found, the click does nothing.
					if (_game_control.AutoSpinSwitch == false)
					{
						setMenuAuto(true);
					}
					else
					{
						setMenuAuto(false);
					}
				}
			}
			//跳過結果動畫
			else if ((e.fromGameObj.Equals(_btn_skip) && _btn_skip.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_tSkip) && _btn_tSkip.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_fSkip) && _btn_fSkip.GetComponent<UIButtonColor>().isEnabled))
			{
				// Flips the skip flag; setAutoSkip saves it, reports it and swaps the sprites.
				setAutoSkip(!_isAutoSkip);
			}
			else if ((e.fromGameObj.Equals(_btn_info) && _btn_info.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_tInfo) && _btn_tInfo.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_fInfo) && _btn_fInfo.GetComponent<UIButtonColor>().isEnabled))
			{
				cs_scratch_main.getInstance.btn_show_paytable();
			}
			//賭注上
			else if ((e.fromGameObj.Equals(_btn_tBetUp) && _btn_tBetUp.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_fBetUp) && _btn_fBetUp.GetComponent<UIButtonColor>().isEnabled))
			{
				// Bet up and down buttons exist only in the tournament and full layouts.
				cs_scratch_main.getInstance.btn_bet_up();
			}
			//賭注下
			else if ((e.fromGameObj.Equals(_btn_tBetDown) && _btn_tBetDown.GetComponent<UIButtonColor>().isEnabled) ||
				(e.fromGameObj.Equals(_btn_fBetDown) && _btn_fBetDown.GetComponent<UIButtonColor>().isEnabled))
			{
				cs_scratch_main.getInstance.btn_bet_down();
			}
		}
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy() { }

	//桌面的BET數值
	public void setBetNum(uint num)
	{
		// Both bet labels are written whatever layout is showing, so switching layouts keeps them
		// current; the normal layout has no bet label.
		_lab_tBetPrice.text = GMethod.conversionCashPoint(num, 3);
		_lab_fBetPrice.text = GMethod.conversionCashPoint(num, 3);
	}

	//顯示關閉Loading畫面
	public void showLoadPage(bool isShow, bool isBlack = false)
	{
		// The overlay is shown by moving it to the origin and hidden by moving it to y = -1000,
		// not by deactivating it. With isBlack false the cover is almost transparent (alpha 0.01)
		// and the text is hidden; with isBlack true it is opaque black and shows its Label.
		if (isShow)
		{
			_loading_page.transform.localPosition = Vector3.zero;
			var col = new Color(0, 0, 0, 0.01f);

			if (isBlack == false)
			{
				col.a = 0.01f;
				_loading_page.transform.Find("Label").gameObject.SetActive(false);
				_loading_page.transform.Find("SlicedSprite_black").gameObject.GetComponent<UISlicedSprite>().color = col;
			}
			else
			{
				col.a = 1f;
				_loading_page.transform.Find("Label").gameObject.SetActive(true);
				_loading_page.transform.Find("SlicedSprite_black").gameObject.GetComponent<UISlicedSprite>().color = col;
			}
		}
		else
		{
			_loading_page.transform.localPosition = new Vector3(0, -1000, 0);
		}


	}

	//顯示關閉停止事件提示
	//為了避免事件尚未結束就被使用者強行終止，顯示在畫面左上方
	public void showStopEventPanel(bool isShow)
	{
		if (isShow)
		{
			// Uses the same move-to-origin and move-off-screen method as showLoadPage.
			_stop_event_panel.transform.localPosition = Vector3.zero;
		}
		else
		{
			_stop_event_panel.transform.localPosition = new Vector3(0, -1000, 0);
		}
	}


	public void showMenu(bool isShow)
	{
		_panelGameObj.SetActive(isShow);
	}

	public void setMenuAuto(bool isAuto)
	{
		// Must be stored before changeBtnState runs, because its setResult and showScrollPageAnim
		// cases choose which buttons to reopen from this flag.
		_isAuto = isAuto;
		if (isAuto)
		{
			showStopEventPanel(true);
			// Also forwards the on/off state to cs_scratch_main; the sprite word_02 is shown while
			// auto is on and word_01 while it is off.
			cs_scratch_main.getInstance.btn_set_autospin(true);
			//顯示按鈕Stop Auto
			string spName = "Scratch_interface_word_02";
			_btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//錦標模式
			_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//全排版模式
			_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			showStopEventPanel(false);
			cs_scratch_main.getInstance.btn_set_autospin(false);
			//顯示按鈕Auto Spin
			string spName = "Scratch_interface_word_01";
			_btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//錦標模式
			_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//全排版模式
			_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_fAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
	}

	/// <summary>
	/// Keeps four things in step: the local flag, slot 11 of the saved isAutoSpinSkip array, the
	/// server (client action 42/9 with value 1 for on and 0 for off), and the skip sprite on all
	/// three layouts (word_09_t for on, word_08_t for off).
	/// </summary>
	public void setAutoSkip(bool isAutoSkip)
	{
		_isAutoSkip = isAutoSkip;

		//改變存檔的參數
		cs_main.getInstance.getCsGc.isAutoSpinSkip[11] = isAutoSkip;

		cs_net_sender.getInstance.sendClientAction(42, 9, _isAutoSkip ? 1 : 0);

		if (isAutoSkip)
		{
			//列印Skip
			string spName = "Scratch_interface_word_09_t";
			_btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//錦標模式
			_btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//全排版模式
			_btn_fSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_fSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			//列印Skip
			string spName = "Scratch_interface_word_08_t";
			_btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//錦標模式
			_btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

			//全排版模式
			_btn_fSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName =
				string.Format("{0}_{1}", spName, GMethod.getLanguageFileNameWithSpecialCase());
			_btn_fSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
	}

	//桌面上的刮刮卡數字
	public void setOwnScratchNum(int layoutType, int amount)
	{
		// Writes only the label of the given layout; any other layoutType is ignored.
		switch (layoutType)
		{
			case 0:
				_lab_ownNum.text = amount.ToString();
				break;
			case 1:
				_lab_tOwnNum.text = amount.ToString();
				break;
			case 2:
				_lab_fOwnNum.text = amount.ToString();
				break;
		}
	}

	//按首狀態調整按鈕反應
	public void changeBtnState(cs_scratch_main.ActState state)
	{
		_state = state;

		// idle and scrollPageAnimFin enable every listed button; askResult and claimResult disable
		// them all. setResult disables them and then reopens either the auto buttons (auto mode)
		// or the claim and auto buttons, so in manual play only claiming is possible. For example,
		// with _isAuto false, the normal, tournament and full claim buttons become clickable while
		// info and bet stay off.
		switch (_state)
		{
			//閒置狀態
			case cs_scratch_main.ActState.idle:
				setEnableAllButton(true);
				break;

			//正在向Server索取結果
			case cs_scratch_main.ActState.askResult:
				hideAllButton();
				break;

			//剛索取完結果
			case cs_scratch_main.ActState.setResult:
				hideAllButton();
				//自動模式下不可改BET,也不可按其他按鈕
				if (_isAuto == true)
				{
					openSelectButton(new GameObject[2] { _btn_auto, _btn_tAuto });
				}
				else
				{
					openSelectButton(new GameObject[5] { _btn_claim, _btn_auto, _btn_tClaim, _btn_tAuto, _btn_fClaim });
				}
				break;

			//領取獎勵，播放後續動畫
			case cs_scratch_main.ActState.claimResult:
				hideAllButton();
				break;

			// 開啟圖片滑動頁面
			case cs_scratch_main.ActState.showScrollPageAnim:
				hideAllButton();
				//自動模式下不可改BET,也不可按其他按鈕
				if (_isAuto == true)
				{
					openSelectButton(new GameObject[2] { _btn_auto, _btn_tAuto });
				}
				break;

			//圖片滑動動畫結束
			case cs_scratch_main.ActState.scrollPageAnimFin:
				setEnableAllButton(true);
				break;
		}
	}

	//開啟單一按鈕
	public void openSelectButton(GameObject[] btn_buf)
	{
		for (int i = 0; i < btn_buf.Length; i++)
		{
			// A button that has a UIButton gets its first UIButton enabled; an object without one
			// is activated instead, which matches the fallback in setEnableAllButton.
			UIButton[] btns = btn_buf[i].GetComponents<UIButton>();
			if (btns.Length > 0)
			{
				btns[0].isEnabled = true;
			}
			else
			{
				btn_buf[i].SetActive(true);
			}
		}
	}

	public void hideAllButton()
	{
		setEnableAllButton(false);
	}

	//設定是否開啟按鈕
	public void setEnableAllButton(bool enable)
	{
		//按鈕欄位幾乎都有父物件要抓到按鈕上
		GameObject[] btn_buf = null;

		// Auto and skip buttons are not in this list, so they are never disabled here and stay
		// clickable in every state.
		btn_buf = new GameObject[] {_btn_claim ,_btn_info,
			_btn_tClaim,_btn_tInfo,_btn_tBetUp,_btn_tBetDown,
			_btn_fClaim,_btn_fInfo,_btn_fBetUp,_btn_fBetDown};

		// Disabling through UIButton.isEnabled leaves the object visible but makes the click
		// handler's isEnabled check fail; objects with no UIButton are deactivated instead.
		for (int i = 0; i < btn_buf.Length; i++)
		{
			//初始化時是在物件下找到元件，直接抓前注間
			UIButton[] btns = btn_buf[i].GetComponents<UIButton>();
			if (btns.Length > 0)
			{
				btns[0].isEnabled = enable;
			}
			else
			{
				btn_buf[i].SetActive(enable);
			}
		}
	}
}
