/*
 * Runs a popup panel for a time-limited coin bank activity. Activity notifications set the kind
 * and then open or close the panel. On the first open for kind 3 it swaps in a new page_1 prefab,
 * shows a loading page while the page downloads, then binds the labels and fills in the coin
 * total, date range, countdown and enter-button state. Lobby table notifications report download
 * progress, but they are handled only while isGoActivity is set. Coin bank figures are read from
 * entry 1 of the manager's list, and only when that list has more than one entry.
 */
using System;
using System.Collections;
using UnityEngine;
public sealed class cs_ngui_activity_coinbank_limit : cs_ngui_base
{
	private bool _setup_complete;
	/// <summary>
	/// Seconds left in the countdown, kept at zero or above; zero greys out the enter button.
	/// </summary>
	private int _remainSecond;
	/// <summary>
	/// Collects frame time so the countdown drops by one only after at least a second has passed.
	/// </summary>
	private float _tempTime;
	private GameObject _activity_date;
	private GameObject _remain_time;
	private ActivityManager _activity_mag;
	private GameObject _page_1;
	private GameObject _page_2;
	private GameObject _page_3;
	private GameObject _content_panel;
	private GameObject _btn_cancel;
	private GameObject _btn_go;
	private GameObject _object_load_page;
	private UILabel _progress_label;
	/// <summary>
	/// Set once the activity page has been built and its download started; later opens reuse the
	/// built page.
	/// </summary>
	private bool _isDowload;
	private bool _showGoBtn = true;
	/// <summary>
	/// Lets lobby table progress and failure notifications through; V_OnNguiBridge ignores them
	/// while this is false.
	/// </summary>
	private bool isGoActivity;
	/// <summary>
	/// Stays -1 until an activity notification supplies the kind in args[0].
	/// </summary>
	private int activity_kind = -1;
	private GameObject _button_enter;
	/// <summary>
	/// Original colours of the enter button, saved before setBtnState can grey them so they can be
	/// restored.
	/// </summary>
	private Color _enterBgColor;
	private Color _enterLblColor;
	private UILabel _lbl_name;
	private UILabel _lbl_max;
	private UILabel _lbl_youhave;
	private UILabel _lbl_coin;
	private UILabel _lbl_coinText;
	private UILabel _lbl_info;
	private UILabel _lbl_slot;
	private UILabel _lbl_remainText;
	public cs_ngui_activity_coinbank_limit(bool showGoBtn = true)
		: base(false)
	{
		_prefabName = "activity/panel_activity_coinbank_limit";
		_pixelPerfect = false;
		_activity_mag = cs_main.getInstance.getActivityMng;
		_showGoBtn = showGoBtn;
		// Registering both observers is what routes activity and lobby table notifications into
		// V_OnNguiBridge.
		attachObesrvCb(ActivityObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}

	protected override void V_Create()
	{
		_content_panel = bindGameObject("content_panel");
		_btn_cancel = bindGameObject("content_panel/button_cancal");
		_btn_go = bindGameObject("content_panel/page_1/button_go");
		_object_load_page = bindGameObject("load_page");
		_progress_label = _object_load_page.transform.Find("Label").GetComponent<UILabel>();
		createBunnyGirlInCircle(_object_load_page, 30);
		setOrder(DefNguiOrder.ACTIVITY);
		// The panel starts hidden until an open notification arrives.
		visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_cancel))
			{
				clickCancel(activity_kind);
			}
			else if (e.fromGameObj.Equals(_btn_go))
			{
				clickQuickPlay(activity_kind);
			}
			else
			{
				int num = activity_kind;
				if (num == 3)
				{
					coinbankLimitOnClick(e);
				}
			}
			return true;
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
		{
			// The kind is stored before dispatch because every handler below branches on
			// activity_kind, not on args.
			activity_kind = (int)args[0];
			switch (notify_kind)
			{
			case 1024:
				notifyEventOpen(args);
				break;
			case 1025:
				notifyEventCollectComplete(args);
				break;
			case 1026:
				notifyEventLeave(args);
				break;
			}
		}
		// Falls through from the activity branch, but a subject has one kind, so at most one
		// branch acts.
		if (suject.getSubjectKind() != SubjectKind.LOBBY_TABLE)
		{
			return;
		}
		if (!isGoActivity)
		{
			return;
		}
		switch (notify_kind)
		{
		case 1000:
			notifyEventProgress(args);
			break;
		case 1001:
			notifyEventDownloadFailed(args);
			break;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		// Mirrors the visible flag onto the panel root, so hiding the window also deactivates its
		// whole hierarchy.
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	/// <summary>
	/// Each call adds one frame's time to the countdown, so it must be called every frame for the
	/// countdown to track real time.
	/// </summary>
	public void UpdateTime()
	{
		if (!visible)
		{
			return;
		}
		int num = activity_kind;
		if (num != 3)
		{
			return;
		}
		DecRemainTime();
	}

	private void clickQuickPlay(int kind)
	{
		// Only kinds 1 and 2 hide the panel and set isGoActivity; every other kind, including 3,
		// returns with the flag unchanged.
		switch (kind)
		{
		default:
			return;
		case 1:
		case 2:
			GMethod.hideMsg(_panelGameObj, delegate
			{
				_activity_mag.getEvtCoinbank.Hide();
			});
			break;
		}
		isGoActivity = true;
	}

	private void clickCancel(int kind)
	{
		// Clearing the flag first stops any pending download progress from reopening the loading
		// page.
		isGoActivity = false;
		GMethod.hideMsg(_panelGameObj, delegate
		{
			_activity_mag.getEvtCoinbank.Hide();
		});
	}

	private void notifyEventOpen(ArrayList args)
	{
		int num = activity_kind;
		if (num == 3)
		{
			// A missing entry 1 leaves the countdown at zero, which later greys out the enter
			// button.
			int num2 = 0;
			if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count > 1)
			{
				num2 = cs_main.getInstance.getCsCBManager.getCoinBankData[1].LimitTime;
			}
			_remainSecond = num2;
			// On a reopen the enter button already exists, so its state is refreshed for the new
			// countdown.
			if (_isDowload)
			{
				setBtnState();
			}
			openActivity(activity_kind, (string)args[1]);
		}
	}

	private void notifyEventGo(ArrayList args)
	{
		goActivity();
	}

	private void notifyEventTimeOut(ArrayList args)
	{
		// Disables the go button and swaps its sprite; closeActivity undoes both.
		_btn_go.GetComponent<BoxCollider>().enabled = false;
		if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go")
		{
			_btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go2";
		}
	}

	private void notifyEventCollect(ArrayList args)
	{
	}

	private void notifyEventCollectComplete(ArrayList args)
	{
		// Stays zero, so the message for other kinds always carries 0 as its value.
		int num = 0;
		switch (activity_kind)
		{
		case 3:
			GMethod.hideMsg(_panelGameObj, delegate
			{
				_activity_mag.getEvtCoinbank.Hide();
			});
			setBtnState();
			break;
		}
		if (activity_kind != 3)
		{
			_btn_cancel.SetActive(true);
			cs_main.getInstance.getCsMM.addMessage(1, new ArrayList { 0, 2200, true, new object[1] { num } });
		}
	}

	private void notifyEventCollectFail(ArrayList args)
	{
		_btn_cancel.SetActive(true);
		cs_main.getInstance.getCsMM.addMessage(1, new ArrayList { 0, 2201, false });
	}

	private void notifyEventLeave(ArrayList args)
	{
		int num = activity_kind;
		if (num == 3)
		{
			clearCoinBankIcons();
		}
		closeActivity();
	}

	private void notifyEventProgress(ArrayList args)
	{
		_content_panel.SetActive(false);
		_panelGameObj.SetActive(true);
		_object_load_page.SetActive(true);
		// args[1] is the percent shown on the label, and args[2] marks the download as finished.
		_activity_mag.getEvtCoinbank.Progress(args);
		int num = (int)args[1];
		bool flag = (bool)args[2];
		_progress_label.text = $"{num}%";
		if (flag)
		{
			_object_load_page.SetActive(false);
			_panelGameObj.SetActive(false);
			// Finishing clears the gate, so later lobby table progress is ignored until the flag
			// is set again.
			isGoActivity = false;
		}
	}

	private void notifyEventDownloadFailed(ArrayList args)
	{
		isGoActivity = false;
	}

	/// <summary>
	/// Only kind 3 is built. With these flags setupPage2 and setupPage3 return true at once, so
	/// only page_1 is replaced, and the result is false only if its prefab fails to load.
	/// </summary>
	private bool addActivityPage(int kind)
	{
		activity_kind = kind;
		string prefab_file = string.Empty;
		bool download = false;
		bool change = true;
		bool download2 = false;
		switch (kind)
		{
		case 3:
			prefab_file = "coinbank_limit";
			change = false;
			download = true;
			break;
		default:
			return false;
		}
		bool result = true;
		result &= setupPage2(change, prefab_file);
		result &= setupPage1(download, prefab_file);
		return result & setupPage3(download2, prefab_file);
	}

	private bool setupPage1(bool change, string prefab_file)
	{
		if (!change)
		{
			return true;
		}
		GameObject gameObject = _content_panel.transform.Find("page_1").gameObject;
		GameObject gameObject2 = null;
		GameObject gameObject3 = null;
		// If no old page exists, the new page starts active.
		bool activeSelf = true;
		if (gameObject != null)
		{
			activeSelf = gameObject.activeSelf;
			gameObject2 = gameObject.transform.Find("background").gameObject;
			if (gameObject2 != null)
			{
				// The two background children are moved up to content_panel so they survive the
				// destruction of the old page, then are reattached to the new one.
				gameObject2.transform.parent = gameObject2.transform.parent.parent;
			}
			gameObject3 = gameObject.transform.Find("reserve_background").gameObject;
			if (gameObject3 != null)
			{
				gameObject3.transform.parent = gameObject3.transform.parent.parent;
			}
			// Object.Destroy is deferred to the end of the frame, so the old page_1 is renamed
			// first to keep path lookups from finding it instead of the new one.
			gameObject.name = "page_1_old";
			UnityEngine.Object.Destroy(gameObject);
		}
		GameObject gameObject4 = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");
		if (gameObject4 != null)
		{
			gameObject = UnityEngine.Object.Instantiate(gameObject4);
			gameObject.transform.parent = _content_panel.transform;
			gameObject.transform.localScale = Vector3.one;
			// The z of -55 places the new page in front of siblings at z 0, such as page_2 and
			// page_3.
			gameObject.transform.localPosition = new Vector3(0f, 0f, -55f);
			gameObject.name = "page_1";
			gameObject.SetActive(activeSelf);
			if (gameObject2 != null)
			{
				gameObject2.transform.parent = gameObject.transform;
			}
			if (gameObject3 != null)
			{
				gameObject3.transform.parent = gameObject.transform;
			}
			// _btn_go is rebound because the old button was destroyed with the old page.
			_btn_go = gameObject.transform.Find("button_go").gameObject;
			_btn_go.SetActive(_showGoBtn);
			return true;
		}
		// If the load fails, the kept backgrounds are destroyed rather than left under
		// content_panel.
		if (gameObject2 != null)
		{
			UnityEngine.Object.Destroy(gameObject2);
		}
		if (gameObject3 != null)
		{
			UnityEngine.Object.Destroy(gameObject3);
		}
		Debug.LogWarning("loadPrefab page1 Error");
		return false;
	}

	private bool setupPage2(bool use, string prefab_file)
	{
		if (!use)
		{
			return true;
		}
		GameObject gameObject = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");
		if (gameObject != null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject);
			gameObject2.transform.parent = _content_panel.transform;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.name = "page_2";
			return true;
		}
		Debug.LogWarning("loadPrefab page2 Error");
		return false;
	}

	private bool setupPage3(bool download, string prefab_file)
	{
		if (!download)
		{
			return true;
		}
		GameObject gameObject = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");
		if (gameObject != null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject);
			gameObject2.transform.parent = _content_panel.transform;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.name = "page_3";
			return true;
		}
		Debug.LogWarning("loadPrefab page3 Error");
		return false;
	}

	/// <summary>
	/// The first call builds page_1, hides the content, shows the loading page and starts the
	/// download. Later calls only reshow page_1 and refresh the coin total.
	/// </summary>
	private void openActivity(int kind, string page1_name)
	{
		visible = true;
		if (_isDowload)
		{
			if (_page_1 == null)
			{
				_page_1 = bindGameObject("content_panel/page_1");
			}
			if (_page_1 != null)
			{
				_page_1.SetActive(true);
				GMethod.showMsg(_panelGameObj, delegate
				{
				});
			}
			// Like the other reads, this one indexes [1] only after checking Count.
			if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count > 1)
			{
				setCoin(cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin);
			}
		}
		else
		{
			if (!addActivityPage(kind))
			{
				return;
			}
			_page_1 = bindGameObject("content_panel/page_1");
			_page_1.SetActive(true);
			_content_panel.SetActive(false);
			_object_load_page.SetActive(true);
			// The download is started before _isDowload is set, and SetupActivity then binds the
			// new page's children, so the page must already exist here.
			cs_main.getInstance.getCsWS.downloadActivityOnePage(_panelGameObj, page1_name);
			_isDowload = true;
			SetupActivity(kind);
		}
	}

	/// <summary>
	/// Two-page variant: a reopen shows page_1 and hides page_2 only if both were bound, and a
	/// first open binds both.
	/// </summary>
	private void openActivity(int kind, string page1_name, string page2_name)
	{
		visible = true;
		if (_isDowload)
		{
			if (_page_1 != null && _page_2 != null)
			{
				_page_1.SetActive(true);
				_page_2.SetActive(false);
				GMethod.showMsg(_panelGameObj, delegate
				{
				});
			}
			return;
		}
		if (!addActivityPage(kind))
		{
			return;
		}
		_page_1 = bindGameObject("content_panel/page_1");
		_page_2 = bindGameObject("content_panel/page_2");
		_page_1.SetActive(true);
		_page_2.SetActive(false);
		_content_panel.SetActive(false);
		_object_load_page.SetActive(true);
		cs_main.getInstance.getCsWS.downloadActivityTwoPage(_panelGameObj, page1_name, page2_name);
		_isDowload = true;
		SetupActivity(kind);
	}

	/// <summary>
	/// Three-page variant: a first open binds only the page fields that are still null, showing
	/// page_1 and hiding the others.
	/// </summary>
	private void openActivity(int kind, string page1_name, string page2_name, string page3_name)
	{
		visible = true;
		if (_isDowload)
		{
			if (_page_1 == null)
			{
				_page_1 = bindGameObject("content_panel/page_1");
			}
			if (_page_1 != null && _page_2 != null && _page_3 != null)
			{
				_page_1.SetActive(true);
				_page_2.SetActive(false);
				_page_3.SetActive(false);
				GMethod.showMsg(_panelGameObj, delegate
				{
				});
			}
			return;
		}
		if (!addActivityPage(kind))
		{
			return;
		}
		if (_page_1 == null)
		{
			_page_1 = bindGameObject("content_panel/page_1");
			_page_1.SetActive(true);
		}
		if (_page_2 == null)
		{
			_page_2 = bindGameObject("content_panel/page_2");
			_page_2.SetActive(false);
		}
		if (_page_3 == null)
		{
			_page_3 = bindGameObject("content_panel/page_3");
			_page_3.SetActive(false);
		}
		_content_panel.SetActive(false);
		_object_load_page.SetActive(true);
		cs_main.getInstance.getCsWS.downloadActivityThreePage(_panelGameObj, page1_name, page2_name, page3_name);
		_isDowload = true;
		SetupActivity(kind);
	}

	private void SetupActivity(int kind)
	{
		switch (kind)
		{
		case 3:
			setupCoinbankIconsUI();
			break;
		}
	}

	private void goActivity()
	{
		if (_page_1 == null)
		{
			_page_1 = bindGameObject("content_panel/page_1");
		}
		_page_1.SetActive(false);
		_page_2.SetActive(true);
	}

	private void closeActivity()
	{
		// Reverses notifyEventTimeOut, so the go button works again the next time the panel opens.
		_btn_go.GetComponent<BoxCollider>().enabled = true;
		if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
		{
			_btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
		}
		visible = false;
	}

	/// <summary>
	/// The end is serverTime + remain and the start is serverTime - (604800 - remain), so the range
	/// is always 604800 seconds (seven days) wide. With serverTime 1000000 and remain 3600 the end
	/// is 1003600 and the start is 398800. The values are turned into DateTimes as seconds after
	/// 1970-01-01.
	/// </summary>
	private void calculateDate()
	{
		uint serverTime = cs_main.getInstance.ServerTime;
		uint num2 = serverTime - (uint)(604800 - _remainSecond);
		uint num3 = serverTime + (uint)_remainSecond;
		long ticks = new DateTime(1970, 1, 1, 0, 0, 0).Ticks;
		DateTime dateTime = new DateTime(num2 * 10000000L + ticks);
		DateTime dateTime2 = new DateTime(num3 * 10000000L + ticks);
		string text = $"{dateTime.Year}/{dateTime.Month}/{dateTime.Day}~{dateTime2.Year}/{dateTime2.Month}/{dateTime2.Day}";
		_activity_date.GetComponent<UILabel>().text = text;
	}

	private void DecRemainTime()
	{
		if (_remainSecond <= 0)
		{
			return;
		}
		_tempTime += Time.deltaTime;
		if (_tempTime >= 1f)
		{
			// The timer resets to zero instead of subtracting one second, so any time past a full
			// second is dropped.
			_tempTime = 0f;
			SetRemainTime(_remainSecond - 1);
		}
	}

	private void SetRemainTime(int newRemainTime)
	{
		// Values at or below zero clamp to zero, so the countdown never goes negative.
		if (newRemainTime > 0)
		{
			_remainSecond = newRemainTime;
		}
		else
		{
			_remainSecond = 0;
		}
		UpdateRemainTime();
	}

	private void UpdateRemainTime()
	{
		if (_remain_time != null)
		{
			if (_remainSecond > 0)
			{
				_remain_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(_remainSecond);
			}
			else
			{
				_remain_time.GetComponent<UILabel>().text = "QUEST ENDED";
			}
		}
		// DecRemainTime stops at zero, so this refresh happens once, when the countdown first hits
		// zero.
		if (_remainSecond == 0)
		{
			setBtnState();
		}
	}

	/// <summary>
	/// The paths below point into the newly built page_1, so this must run after addActivityPage
	/// succeeds.
	/// </summary>
	private void setupCoinbankIconsUI()
	{
		double num = 0.0;
		if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count > 1)
		{
			num = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
		}
		_button_enter = bindGameObject($"content_panel/page_1/button_enter");
		// The colours are read before setBtnState runs, so the saved values are the prefab's own
		// and not the greyed ones.
		_enterBgColor = _button_enter.transform.Find("Background").GetComponent<UISprite>().color;
		_enterLblColor = _button_enter.transform.Find("Label").GetComponent<UILabel>().color;
		_remain_time = bindGameObject($"content_panel/page_1/SpriteInfoBg/remain_time");
		_activity_date = bindGameObject($"content_panel/page_1/SpriteInfoBg/date_text");
		_lbl_name = bindLabel("content_panel/page_1/SpriteInfoBg/name_text");
		_lbl_max = bindLabel("content_panel/page_1/SpriteInfoBg/max_text");
		_lbl_youhave = bindLabel("content_panel/page_1/SpriteInfoBg/youhave");
		_lbl_coin = bindLabel("content_panel/page_1/SpriteInfoBg/coin");
		_lbl_coinText = bindLabel("content_panel/page_1/SpriteInfoBg/coin_text");
		_lbl_info = bindLabel("content_panel/page_1/SpriteInfoBg/info_text");
		_lbl_remainText = bindLabel("content_panel/page_1/SpriteInfoBg/remain_text");
		_lbl_slot = bindLabel("content_panel/page_1/SpriteInfoBg/slot_text");
		// Marks the labels as bound; showCoinbankIconsUI does nothing until this is set.
		_setup_complete = true;
		setLanguage();
		setBtnState();
		setCoin(num);
		calculateDate();
		showCoinbankIconsUI();
	}

	private void setLanguage()
	{
		string str = cs_xml_data.getInstance.getStr(7257);
		_lbl_name.text = str;
		str = cs_xml_data.getInstance.getStr(7258);
		_lbl_max.text = str;
		str = cs_xml_data.getInstance.getStr(7259);
		_lbl_youhave.text = str;
		str = cs_xml_data.getInstance.getStr(7260);
		_lbl_coinText.text = str;
		str = cs_xml_data.getInstance.getStr(7261);
		_lbl_info.text = str;
		str = cs_xml_data.getInstance.getStr(7262);
		_lbl_slot.text = str;
		str = cs_xml_data.getInstance.getStr(7263);
		_lbl_remainText.text = str;
	}

	private void setBtnState()
	{
		// The bank counts as enabled only when IsEnable equals 1.
		bool flag = ((cs_main.getInstance.getCsCBManager.IsEnable == 1) ? true : false);
		// A disabled bank and an expired countdown both grey out the button. Otherwise the
		// collider is turned back on and the original colours are restored.
		if (!flag || _remainSecond <= 0)
		{
			_button_enter.GetComponent<BoxCollider>().enabled = false;
			_button_enter.transform.Find("Background").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			_button_enter.transform.Find("Label").GetComponent<UILabel>()
				.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else
		{
			_button_enter.GetComponent<BoxCollider>().enabled = true;
			_button_enter.transform.Find("Background").GetComponent<UISprite>().color = _enterBgColor;
			_button_enter.transform.Find("Label").GetComponent<UILabel>()
				.color = _enterLblColor;
		}
		// The label text depends only on the enabled flag; an expired countdown greys the button
		// but keeps the enabled text.
		if (!flag)
		{
			string str = cs_xml_data.getInstance.getStr(142);
			_button_enter.transform.Find("Label").GetComponent<UILabel>().text = str;
		}
		else
		{
			string str2 = cs_xml_data.getInstance.getStr(7252);
			_button_enter.transform.Find("Label").GetComponent<UILabel>().text = str2;
		}
	}

	private void showCoinbankIconsUI()
	{
		if (_setup_complete)
		{
			UpdateRemainTime();
		}
	}

	private void setCoin(double _payMoney)
	{
		if (!(_lbl_coin == null))
		{
			// Adds a comma before every third digit from the right. For 1234567 (length 7) the
			// loop inserts at index 4, giving "1234,567", then at index 1, giving "1,234,567". The
			// loop stops above index 0, so no leading comma appears.
			string text = string.Empty + _payMoney;
			int length = text.Length;
			int num = 0;
			for (int num2 = length - 1; num2 > 0; num2--)
			{
				num++;
				if (num == 3)
				{
					text = text.Insert(num2, ",");
					num = 0;
				}
			}
			_lbl_coin.text = text;
		}
	}

	private void clearCoinBankIcons()
	{
		// Resets the manager's flag marking the activity UI as open.
		cs_main.getInstance.getCsCBManager.IsOpenActivityUI = false;
	}

	/// <summary>
	/// Returns true only for the enter button; it then posts a type 0 message carrying the current
	/// coin total from entry 1, or 0 if that entry is missing.
	/// </summary>
	private bool coinbankLimitOnClick(aNguiEvent e)
	{
		if (e.fromGameObj.Equals(_button_enter))
		{
			double num = 0.0;
			if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count > 1)
			{
				num = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
			}
			ArrayList arrayList = new ArrayList();
			arrayList.Add(1);
			arrayList.Add(7265);
			arrayList.Add(true);
			arrayList.Add(new object[1] { num });
			arrayList.Add(2);
			cs_main.getInstance.getCsMM.addMessage(0, arrayList);
			return true;
		}
		return false;
	}
}
