/*
 * Drives a lobby panel with a seven-day login strip and a prize wheel, in two modes picked by the
 * activity id the server sends: a daily-login mode with a free wheel, a pay wheel and a VIP list,
 * and a returning-player mode with one wheel and a curtain-style screen. Server data reaches
 * V_OnNguiBridge as numbered notifications, and the 1002 notification copies three reward rows
 * (row 0 the seven days, rows 1 and 2 eight wheel slots) before the Set* methods paint labels,
 * backgrounds and buttons. A spin is a round trip: the spin button sends client action 1, the 1003
 * reply starts Spin, the wheel's stop sends action 2, and the 1004 reply shows the reward. In
 * daily-login mode FreetoPay then chains Screendown, turnall or WaitScreenUp, Screenup and endd
 * through tween callbacks. The fields _status, _reward, _rectype and index carry state between
 * those callbacks, so nothing may reset them mid-chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;
using System.Linq;
using Holoville.HOTween;

public class cs_ngui_dailylogin : cs_ngui_base, IClosePurchaseFunc
{
	private const int CYCLE = 6;

	/// <summary>
	/// Reward tables from the 1002 notification, indexed [row, column]. The copy loops read row 0
	/// as the seven login days and rows 1 and 2 as the eight slots of the free and pay wheels.
	/// cType is the reward type (1, 5, 7 and 9 get their own text), nValue the amount, and nRec an
	/// extra id that types 5 and 7 resolve through other tables.
	/// </summary>
	private int[,] cType;
	private int[,] nValue;
	private int[,] nRec;

	/// <summary>
	/// Activity id of the last 1002 notification. Clicks, results and the reward text branch on it
	/// as 1 or 2, or through the DefDailyLogin constants.
	/// </summary>
	private int _activeType;
	/// <summary>
	/// Wheel slot index that Spin stores from the server's reward id. turnall later advances it
	/// around the pay wheel; after its eight steps it is back where it started.
	/// </summary>
	private int _reward;
	/// <summary>
	/// Number of turnall steps taken in the current reveal. It selects the last step at 7, and endd
	/// sets it back to 0.
	/// </summary>
	private int _num;
	/// <summary>
	/// 0-based column of today in row 0, so 0 is day1. Days with a lower index are drawn as done,
	/// and getReward and the coin animation read today's login reward from this column.
	/// </summary>
	private int _sumdays;
	/// <summary>
	/// Price tier from the server. In 1006, 400, 401 and 402 choose the price string and the
	/// product. The close button shows the ad only for 400.
	/// </summary>
	private uint _spCode;
	/// <summary>
	/// cType row used for the wheel reward in getReward and the coin animation. 1004 sets it to 1
	/// in daily-login mode and to _status in returning-player mode.
	/// </summary>
	private int _rectype;
	/// <summary>
	/// Display mode. SetDailyLoginStatus sets 0, 1 or 2, WaitScreenUp moves 0 to 1 and anything
	/// else to 2, and Setbackground sets 1 or 2. Screendown, the frame callbacks and the close
	/// buttons branch on it.
	/// </summary>
	private int _status;

	private int[] _fix_RewardValue = new int[7];
	private int[] _freespin_RewardValue = new int[8];
	/// <summary>
	/// Copy of the pay-wheel amounts (row 2). getRewardVIP reads its bonus figures from here rather
	/// than from nValue.
	/// </summary>
	private int[] _payspin_RewardValue = new int[8];

	private int[] _fix_RewardType = new int[7];
	private int[] _freespin_RewardType = new int[8];
	private int[] _payspin_RewardType = new int[8];

	private int[] _fix_RewardRec = new int[7];
	private int[] _freespin_RewardRec = new int[8];
	private int[] _payspin_RewardRec = new int[8];

	// ゲームオブジェクト類
	private GameObject _dailylogin, _oldPlayerReturn;
	private GameObject _btn_x, _btn_info, _btn_spin, _btn_spin_pay;
	private GameObject _obj_spin;
	private GameObject _turn_circle_obj, _get_reward_light;
	private GameObject _left_light;
	private GameObject _spin_sprite, _spined_sprite;
	private GameObject _date, _vip_list;
	private GameObject _grid;
	private GameObject _star_effect;
	private GameObject _wheelLight;
	// 廣告用部件
	private GameObject _panel_ad, _btn_x_ad, _btn_x_message, _btn_buy_ad;
	// 確認視窗
	private GameObject _panel_paycheck, _btn_paycheck_yes, _btn_paycheck_no;
	// ラベル類
	private UILabel _time_text, _pay_money, _time;
	// スクリーン用貼圖
	private UISprite _sprite_screen, _sprite_screen_word_vip, _sprite_screen_word_login;
	/// <summary>
	/// Eight pay-wheel slice objects, with their prefab positions recorded once in bindDailyLogin.
	/// Hidden states move slices back to those positions. turnall and the running states put them
	/// at the center.
	/// </summary>
	private GameObject[] _pay_wheel = new GameObject[8];
	private Vector3[] _pay_wheel_position = new Vector3 [8];
	// 貼圖文字名稱
	private List<GameObject> _VIPinfo = new List<GameObject>();
	private List<string> _spritename = new List<string>();
	private UILabel[] _label_fixreward = new UILabel[7];
	private UILabel[] _label_freespin_reward = new UILabel[8];
	/// <summary>
	/// These pay-wheel slots stay null until bindDailyLogin runs, so SetDailyWheelInfo and
	/// WaitScreenUp need that binding first.
	/// </summary>
	private UILabel[] _label_payspin_reward = new UILabel[8];
	private UISprite[] _sprite_fixreward = new UISprite[7];
	private UISprite[] _sprite_freespin_reward = new UISprite[8];
	private UISprite[] _sprite_payspin_reward = new UISprite[8];
	private UISprite[] _sprite_date_bg1 = new UISprite[7];
	private UISprite[] _sprite_date_bg2 = new UISprite[7];
	// flag
	private bool _openAD = true;
	/// <summary>
	/// Makes bindDailyLogin run only once, on the first daily-login 1002 notification.
	/// </summary>
	private bool _bindObject;
	/// <summary>
	/// Decides what the next 1006 price notification does: false only fills the price label, true
	/// starts a purchase. The pay spin button sets it, and the daily-login branch of 1002 clears it
	/// when payment is supported.
	/// </summary>
	private bool _turnpaywheel;
	/// <summary>
	/// True while the message panel shows time-out text. In daily-login mode, closing that message
	/// then closes the whole panel instead of starting the screen animation.
	/// </summary>
	private bool _timeout;
	/// <summary>
	/// Picks the outcome of ChangeSprtieEnd. False shows the ad and switches to the second wheel;
	/// true only hides the curtain screen.
	/// </summary>
	private bool _changeToOldPlayer;
	/// <summary>
	/// Lets the 60-second warning show once per opening. Every close path sets it back to false.
	/// </summary>
	private bool _openonce;
	/// <summary>
	/// Taken from args[0] of 1041. When false, the returning-player panel closes itself at once for
	/// statuses 2 and 6.
	/// </summary>
	private bool _openbyclick;
	/// <summary>
	/// Set when a 1003 spin arrives while a web view is open. The 1071 notification clears it and
	/// runs the held spin.
	/// </summary>
	private bool _flag_RotateWheelAfterWebViewClosed = false;
	/// <summary>
	/// Reward id kept from 1003 so that a spin postponed for a web view can run later.
	/// </summary>
	private int _gRewardID;
	/// <summary>
	/// Set by the close-purchase hook. Once set, closing the reward message or finishing the coin
	/// animation also hides the panel.
	/// </summary>
	private bool _flag_close_wheel = false;
	// spin時的按鈕為三個 spin spin(after spin) spin_pay 分別打開關閉
	private void Setbackground(bool isoldplayer)
	{
		// Switches between two looks for the wheel: window, right-hand backgrounds, spin label
		// keys and star animation prefixes. It sets _status to 1 for the first look and 2 for the
		// second. In returning-player mode getReward later uses that _status as the cType row, so
		// the look chosen here also chooses row 1 or row 2 for the reward text.
		if (!isoldplayer)
		{
			_status = 1;
			_title1.SetActive(true);
			_title2.SetActive(false);

			//--------------藍色------------
			_window.spriteName = "bg_l_b";
			_bg1.spriteName = "VW_ScreenBg1";
			_bg2.spriteName = "VW_ScreenBg1";

			_spin_sprite.GetComponent<UILocalize>().key = "43212";
			_spin_sprite.SetActive(false);
			_spined_sprite.GetComponent<UILocalize>().key = "43213";
			_effect1.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
			_effect2.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
			_effect3.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
		}
		else
		{
			_status = 2;
			_title1.SetActive(false);
			_title2.SetActive(true);

			//--------------黃色------------
			_window.spriteName = "bg_l_y";
			_bg1.spriteName = "VW_ScreenBg2";
			_bg2.spriteName = "VW_ScreenBg2";

			_spin_sprite.GetComponent<UILocalize>().key = "43214";
			_spin_sprite.SetActive(false);
			_spined_sprite.GetComponent<UILocalize>().key = "43215";
			_effect1.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
			_effect2.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
			_effect3.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
		};

		// The spin label is off while its UILocalize key changes and is turned back on here, so
		// NGUI's UILocalize applies the new key when it is enabled again.
		_spin_sprite.SetActive(true);
	}

	private UISprite _window;
	private UISprite _bg1;
	private UISprite _bg2;
	private GameObject _effect1;
	private GameObject _effect2;
	private GameObject _effect3;
	private GameObject _title1;
	private GameObject _title2;
	private UISprite _sprite_screen1;
	private UISprite _sprite_screen2;

	// message
	private GameObject _message;
	private GameObject _message_reward;
	private GameObject _message_timeout;
	GameObject _message_prize_distribution;

	// 按鈕
	private GameObject _btn_close;

	// reward轉盤
	private GameObject _screen;
	/// <summary>
	/// Remaining seconds of the event. The timer lowers it by one per tick, and the 1001
	/// notification shows it and checks it against 60.
	/// </summary>
	private int _times;

	/// <summary>
	/// Registers the panel with four observer sources so their notifications reach V_OnNguiBridge.
	/// It also stores the prefab name and order flags for the base class.
	/// </summary>
	public cs_ngui_dailylogin() : base(false, false, null)
	{
		_prefabName = "lobby/panel_dailylogin";
		_pixelPerfect = false;
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(CommonObs.Instance);
		attachObesrvCb(DailyLoginObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}

	protected override void V_Create()
	{
		// The timer is enabled and then stopped right away. Ticks only start when the 1000
		// notification or setRemainSec calls Start, and each tick runs onDecSec.
		daily_timer = new PELMEVOTimer();
		daily_timer.Elapsed += new ElapsedEventHandler(onDecSec);
		daily_timer.Interval = 1000; //設定間隔時間为1秒(1000毫秒); //设置计时时间
		daily_timer.Enabled = true; //启用定时器     
		daily_timer.Stop();         //停止定时器
		// 貼圖部份
		_window = (UISprite)bindSprite("background/window");
		_bg1 = (UISprite)bindSprite("background/right_bg1");
		_bg2 = (UISprite)bindSprite("background/right_bg2");
		_effect1 = (GameObject)bindGameObject("background/bg_effect1");
		_effect2 = (GameObject)bindGameObject("background/bg_effect2");
		_effect3 = (GameObject)bindGameObject("background/bg_effect3");
		_title1 = (GameObject)bindGameObject("OldPlayer/obj_title/title1");
		_title2 = (GameObject)bindGameObject("OldPlayer/obj_title/title2");

		// The prefab names days day1 to day7, so i + 1 turns the 0-based index into a child name;
		// i = 0 binds date/day1/sprite_reward and so on.
		for (int i = 0; i < 7; i++)
		{
			String dayfix = "day" + (i + 1);
			_sprite_fixreward[i] = (UISprite)bindSprite(String.Format("date/{0}/sprite_reward", dayfix));
			_label_fixreward[i] = (UILabel)bindLabel(String.Format("date/{0}/label_reward", dayfix));
			_sprite_date_bg1[i] = (UISprite)bindSprite(String.Format("date/{0}/bg_1", dayfix));
			_sprite_date_bg2[i] = (UISprite)bindSprite(String.Format("date/{0}/bg_2", dayfix));
		}
		// Free-wheel slices are named Free_Wheel_01 to Free_Wheel_08 under turn_circle_obj, in the
		// same order as row 1 columns 0 to 7.
		for (int i = 0; i < 8; i++)
		{
			String wheelfix = "Free_Wheel_0" + (i + 1);
			_label_freespin_reward[i] = (UILabel)bindLabel(String.Format("panel_circle/turn_circle_obj/{0}/Number", wheelfix));
			_sprite_freespin_reward[i] = (UISprite)bindSprite(String.Format("panel_circle/turn_circle_obj/{0}/Sprite", wheelfix));
		}
		_turn_circle_obj = (GameObject)bindGameObject("panel_circle/turn_circle_obj");
		_wheelLight = (GameObject)bindGameObject("panel_circle/Wheel_Light");
		_date = (GameObject)bindGameObject("date");
		_star_effect = (GameObject)bindGameObject("panel_circle/Star_effect");
		_btn_spin = (GameObject)bindGameObject("panel_circle/button_spin");
		_obj_spin = (GameObject)bindGameObject("panel_circle/obj_spin");
		_get_reward_light = (GameObject)bindGameObject("panel_circle/GetRewardLight");
		_dailylogin = (GameObject)bindGameObject("DailyLogin");
		_oldPlayerReturn = (GameObject)bindGameObject("OldPlayer");
		_left_light = (GameObject)bindGameObject("left_background");
		_time = (UILabel)bindLabel("label_time");
		_time_text = (UILabel)bindLabel("label_timetext");
		_time_text.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9109);
		_btn_x = bindGameObject("button_x");
		_btn_info = bindGameObject("button_info");

		// These point at the returning-player ad for now. bindDailyLogin binds _panel_ad and
		// _btn_buy_ad again to the daily-login ad, so the buy handler sees whichever binding ran
		// last.
		_panel_ad = (GameObject)bindGameObject("OldPlayer/Panel_Screen/AD");
		_btn_buy_ad = (GameObject)bindGameObject("OldPlayer/Panel_Screen/AD/btn_buy");

		_message = bindGameObject("Panel_Message");
		_message_reward = (GameObject)bindGameObject("Panel_Message/Reward");
		_message_timeout = (GameObject)bindGameObject("Panel_Message/TimeOut");
		_message_prize_distribution = (GameObject)bindGameObject("Panel_Message/PrizeDistribution");
		_btn_x_message = bindGameObject("Panel_Message/button_close");

		_screen = (GameObject)bindGameObject("OldPlayer/Panel_Screen");

		_spin_sprite = (GameObject)bindGameObject("panel_circle/button_spin/spin");
		_spined_sprite = (GameObject)bindGameObject("panel_circle/obj_spin/spin");

		_panel_paycheck = (GameObject)bindGameObject("Panel_PayCheck");
		_btn_paycheck_yes = (GameObject)bindGameObject("Panel_PayCheck/button_ok");
		_btn_paycheck_no = (GameObject)bindGameObject("Panel_PayCheck/button_no");

		_sprite_screen1 = (UISprite)bindSprite("OldPlayer/Panel_Screen/Sprite1");
		_sprite_screen2 = (UISprite)bindSprite("OldPlayer/Panel_Screen/Sprite2");
		// 初始設定
		_oldPlayerReturn.SetActive(true);
		// The panel starts in the returning-player layout, and bindDailyLogin swaps the two roots
		// later. It also starts hidden until a 1002 notification opens it.
		_dailylogin.SetActive(false);

		// The close-purchase hook is registered here and removed in V_Destroy.
		AddClosePurchaseFunc();

		setOrder(DefNguiOrder.WHEEL);
		visible = false;
	}

	/// <summary>
	/// Binds the objects only the daily-login layout needs: pay-wheel slices, price label, VIP list
	/// and screen animation sprites. It also makes DailyLogin the visible root instead of
	/// OldPlayer.
	/// </summary>
	protected void bindDailyLogin()
	{
		_bindObject = true;

		_oldPlayerReturn.SetActive(false);
		_dailylogin.SetActive(true);

		for (int i = 0; i < 8; i++)
		{
			String paywheelfix = "Pay_Wheel_0" + (i + 1);
			_label_payspin_reward[i] = (UILabel)bindLabel(String.Format("panel_circle/turn_circle_obj/{0}/Number", paywheelfix));
			_sprite_payspin_reward[i] = (UISprite)bindSprite(String.Format("panel_circle/turn_circle_obj/{0}/Sprite", paywheelfix));
			_pay_wheel[i] = bindGameObject(String.Format("panel_circle/turn_circle_obj/{0}", paywheelfix));
			// Positions are recorded here, before any state method moves a slice. Later resets
			// therefore return slices to their prefab layout even after turnall centered them.
			_pay_wheel_position[i] = _pay_wheel[i].transform.localPosition;
		}

		// DailyLogin
		_sprite_screen = (UISprite)bindSprite("DailyLogin/Panel_Screen/Screen");
		// 貼圖文字名稱
		_sprite_screen_word_vip = (UISprite)bindSprite("DailyLogin/Panel_Screen/Screen/VIP_bouns");
		_sprite_screen_word_login = (UISprite)bindSprite("DailyLogin/Panel_Screen/Screen/Daily_Login");

		_btn_spin_pay = (GameObject)bindGameObject("panel_circle/button_spin_pay");

		_pay_money = (UILabel)bindLabel("panel_circle/button_spin_pay/money");

		_vip_list = (GameObject)bindGameObject("DailyLogin/obj_vip_list");
		_grid = (GameObject)bindGameObject("DailyLogin/obj_vip_list/obj_scroll_view/grid");

		// Six frames, one for each of the six forward steps of Screendown and the six backward
		// steps of Screenup. index therefore goes from 0 up to 6 and back to 0 in one animation.
		_spritename = new List<string>() { "VipScreen01", "VipScreen02", "VipScreen03", "VipScreen04", "VipScreen05", "VipScreen06" };

		// 廣告部件
		_panel_ad = (GameObject)bindGameObject("DailyLogin/Panel_AD");
		// The close button of the daily-login ad closes the panel in the same way as the main
		// close button.
		_btn_x_ad = bindGameObject("DailyLogin/Panel_AD/btn_x");
		_btn_buy_ad = (GameObject)bindGameObject("DailyLogin/Panel_AD/btn_buy");
	}

	/// <summary>
	/// Routes button clicks. Each matched button returns true except the info button, which returns
	/// false after opening the prize-distribution message.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// 關閉按鈕
			if (e.fromGameObj.Equals(_btn_x))
			{
				// The ad interrupts only the first close, and only in daily-login mode while
				// _status is 1 with price tier 400. Clearing _openAD lets the next click close the
				// panel. 1002 sets _openAD back to true when it reopens a hidden panel.
				if (_status == 1 && _openAD && _activeType == 1 && _spCode == 400)
				{
					_panel_ad.SetActive(true);
					_openAD = false;
				}
				else
				{
					visible = false;
					_openonce = false;
					// Every close path hides the panel, clears _openonce so the next opening can
					// warn again, and sends 1048 with no arguments on the common subject.
					CommonSubject.Instance.SubjectNotify(1048, null);
				}
				return true;
			}
			// DailyLogin說明
			if (e.fromGameObj.Equals(_btn_info))
			{
				MsgPrizeDistribution(true);
				return false;
			}
			// 廣告關閉按鈕
			if (e.fromGameObj.Equals(_btn_x_ad))
			{
				visible = false;
				_openonce = false;
				CommonSubject.Instance.SubjectNotify(1048, null);
				return true;
			}
			// message關閉按鈕
			if (e.fromGameObj.Equals(_btn_x_message))
			{
				// In daily-login mode the outcome depends on state, checked in this order: _status
				// 2 or a shown time-out closes the panel, and an open prize-distribution message
				// only hides itself. Otherwise a reward message was open, so FreetoPay starts the
				// screen animation. Outside daily-login mode the button always closes the panel.
				if (_activeType == 1)
				{
					if (_status == 2)
					{
						visible = false;
						_openonce = false;
						CommonSubject.Instance.SubjectNotify(1048, null);
					}
					else if (_timeout)
					{
						visible = false;
						_openonce = false;
						CommonSubject.Instance.SubjectNotify(1048, null);
					}
					else if (_message_prize_distribution.activeSelf)
					{
						MsgPrizeDistribution(false);
					}
					else
					{
						FreetoPay();
						_message.SetActive(false);
						// When the close-purchase hook has fired, the panel closes right after the
						// animation has been started.
						if (_flag_close_wheel == true)
						{
							_flag_close_wheel = true;
							visible = false;
							_openonce = false;
							CommonSubject.Instance.SubjectNotify(1048, null);
						}
					}
				}
				else
				{
					visible = false;
					_openonce = false;
					CommonSubject.Instance.SubjectNotify(1048, null);
				}
				return true;
			}
			// 廣告->購買鈕
			if (e.fromGameObj.Equals(_btn_buy_ad))
			{
				// DailyLogin路線
				if (_activeType == 1)
				{
					// In daily-login mode the buy button only dismisses the ad.
					_panel_ad.SetActive(false);
				}
				// OldPlayerReturn路線
				else
				{
					_panel_ad.SetActive(false);
					// Restarts the curtain frames at 0 with _changeToOldPlayer true, so
					// ChangeSprtieEnd hides the screen instead of showing the ad again. Action 5
					// is then sent for the current activity.
					index = 0;
					_changeToOldPlayer = true;
					_spritename = new List<string>() { "ani_curtains_10", "ani_curtains_11", "ani_curtains_12", "ani_curtains_13", "ani_curtains_14" };
					ChangeSprtie();
					cs_net_sender.getInstance.sendClientAction(50u, _activeType, 5);
				}

				return true;
			}
			// 轉輪->Free->Spin鈕
			if (e.fromGameObj.Equals(_btn_spin))
			{
				// Infomation
				cs_net_sender.getInstance.sendClientAction(50u, _activeType, 1);
				// The wheel does not turn on this click. Action 1 is sent, and the turn starts
				// only when the server answers with 1003.
				return true;
			}
			// 轉輪->Pay->Spin鈕
			if (e.fromGameObj.Equals(_btn_spin_pay))
			{
				// 檢查是否支援,不支援就不連線
				bool isSupport = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
				// When payment is unsupported the click returns before any state changes, so
				// _turnpaywheel stays false.
				if (isSupport == false)
					return true;

				// Makes the next 1006 notification start a purchase instead of updating the price
				// label.
				_turnpaywheel = true;
				// Infomation
				cs_net_sender.getInstance.sendClientAction(50u, _activeType, 1);
				return true;
			}
			// 確認中視窗->Yes
			if (e.fromGameObj.Equals(_btn_paycheck_yes))
			{
				// Confirming resumes the pending purchase through the IAP object's BuyingPurchase.
				cs_main.getInstance.getCsIAP.BuyingPurchase.onStart();
				_panel_paycheck.SetActive(false);
				return true;
			}
			// 確認中視窗->No
			if (e.fromGameObj.Equals(_btn_paycheck_no))
			{
				// Declining cancels the pending purchase; either answer hides the confirm window.
				cs_main.getInstance.getCsIAP.cancelPurchaseProduct();
				_panel_paycheck.SetActive(false);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Handles the common subject (open requests, web view closed) and the daily-login subject
	/// (timer, panel data, spin result, reward result, prices, purchase confirm). Arguments come in
	/// an ArrayList and are cast by position, so a sender that changes their order or types makes
	/// these casts throw InvalidCastException.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// Notification kinds not listed in either switch are ignored.
		if (suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch (notify_kind)
			{
				case 1041:
					// args[0] is read even when the count check fails, so every 1041 must carry
					// the bool first. Game index 5 asks for daily-login data and 15 shows the
					// panel object and asks for returning-player data, both with action 0; other
					// values are only logged.
					if (args.Count == 2)
					{
						int gameIdx = (int)args[1];
						switch (gameIdx)
						{
							// 1:DailyLogin->DailyLogin			2:DailyLogin->OldPlayer
							// 3:OldPlayer->OldPlayer			4:OldPlayer->DailyLogin
							case 5:
								cs_net_sender.getInstance.sendClientAction(50u, DefDailyLogin.ActivityID_DailyLogin, 0);
								break;
							case 15:
								panelGameObj.SetActive(true);
								cs_net_sender.getInstance.sendClientAction(50u, DefDailyLogin.ActivityID_OldPlayerComeBack, 0);
								break;
							default:
								Debug.LogError(string.Format("[Wheel DayLogin] Unknow activityID({0}) from server ! ", gameIdx.ToString()));
								break;
						}
					}
					// NGUI開啟方式
					_openbyclick = (bool)args[0];
					break;
				case 1071:
					if (GameConfig.DEBUG) Debug.Log("[Wheel DayLogin Purchase ] get message from NotifyKind_Webview_Closed");
					// Runs the spin that 1003 postponed because a web view was open, then clears
					// the flag so a later 1071 does nothing.
					if (_flag_RotateWheelAfterWebViewClosed)
					{
						_flag_RotateWheelAfterWebViewClosed = false;
						Spin(_gRewardID);
					}
					break;
				default:
					break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.DAILYLOGIN)
		{
			switch (notify_kind)
			{
				case 1000:
					// Starts the one-second countdown and stores its starting seconds.
					daily_timer.Start();
					_times = (int)args[0];
					break;
				case 1001:
					if (visible)
					{
						_time.text = GMethod.getTimeFromSec(_times);
						// Updates only while shown. At 60 or fewer seconds the time-out message
						// opens once per opening: a refresh at 61 does nothing and one at 60 opens
						// it. _openonce blocks repeats until the panel closes.
						if (_times <= 60 && _openonce == false)
						{
							_openonce = true;
							_message.SetActive(true);
							_timeout = true;
							_message_timeout.SetActive(true);
							_message_reward.SetActive(false);
							_message_prize_distribution.SetActive(false);
							bindLabel("Panel_Message/TimeOut/label").text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9096);
						}
					}
					break;
				// Parameter 1 : lLoginSumDay,
				// Parameter 2 : nType,
				// Parameter 3 : nStatus,
				// Parameter 4 : nResult,
				// Parameter 5 : nStep,
				// Parameter 6 : lDividend,
				// Parameter 7 : lGameCode, 
				// Parameter 8 : nArrTypeArr, 
				// Parameter 9 : nArrValueArr, 
				// Parameter 10 : nArrRecArr
				case 1002:
					// The ten arguments are cast in the order of the list above. args[6] must be a
					// uint and args[7] to args[9] int[,] arrays, or the casts throw.
					_sumdays = (int)args[0];
					_activeType = (int)args[1];
					int loginStatus = (int)args[2];
					int resultID = (int)args[3];
					int loginStep = (int)args[4];
					int loginDividend = (int)args[5];
					_spCode = (uint)args[6];
					cType = (int[,])args[7];
					nValue = (int[,])args[8];
					nRec = (int[,])args[9];

					// Opening the panel here is what makes the close-button ad available again.
					if (visible == false)
					{
						_openAD = true;
						visible = true;
					}

					//----------------------------------------------面板冊頁處理-----------------------------------------------------
					switch (_activeType)
					{
						// 日獎勵面板
						case DefDailyLogin.ActivityID_DailyLogin:
							// 檢查是否已經取過付費物件
							if (_bindObject == false)
							{
								// The pay-wheel objects must exist before SetDailyWheelInfo and
								// SetDailyLoginStatus touch them, so binding happens on the first
								// daily-login data.
								bindDailyLogin();
							}
							// When payment works, this asks for the price with action 4 and first
							// clears _turnpaywheel, so the 1006 reply only fills the price label.
							bool isSupport = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
							if (isSupport)
							{
								_turnpaywheel = false;
								cs_net_sender.getInstance.sendClientAction(50u, DefDailyLogin.ActivityID_DailyLogin, 4);
							}

							// Rows 1 and 2 both need at least eight columns and row 0 at least
							// seven, or these copies throw IndexOutOfRangeException.
							for (int i = 0; i < 7; i++)
							{
								_fix_RewardType[i] = cType[0, i];
								_fix_RewardValue[i] = nValue[0, i];
							}

							for (int i = 0; i < 8; i++)
							{
								_freespin_RewardType[i] = cType[1, i];
								_freespin_RewardValue[i] = nValue[1, i];
								_payspin_RewardType[i] = cType[2, i];
								_payspin_RewardValue[i] = nValue[2, i];
							}
							// 超過6天付款金額
							if (_sumdays >= 6 && loginStatus == 4)
							{
								// Runs from day index 6 (the seventh day) with status 4. The event
								// is treated as over: the time-out message opens with the end
								// text, and the countdown labels are hidden and replaced by the
								// end label.
								_panel_paycheck.SetActive(false);
								_message.SetActive(true);
								_timeout = true;
								_message_timeout.SetActive(true);
								_message_reward.SetActive(false);
								_message_prize_distribution.SetActive(false);
								bindLabel("Panel_Message/TimeOut/label").text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9095);
								bindGameObject("label_time").SetActive(false);
								bindGameObject("label_timetext").SetActive(false);
								bindLabel("label_end").text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9094);
							}
							// 保持讀秒顯示
							else
							{
								// The countdown labels are shown again here because an earlier
								// notification may have hidden them.
								bindGameObject("label_time").SetActive(true);
								bindGameObject("label_timetext").SetActive(true);
								bindLabel("label_end").text = " ";
							}

							// Order matters. SetFixRewardInfo reads _sumdays and _activeType set
							// above, SetDailyWheelInfo needs the labels bound by bindDailyLogin,
							// and SetDailyLoginStatus sets _status, which later clicks and
							// animations read.
							SetFixRewardInfo(loginStatus);
							SetDailyWheelInfo();
							SetDailyLoginStatus(loginStatus);
							initvip();
							break;

						// 回歸獎勵面板
						case DefDailyLogin.ActivityID_OldPlayerComeBack:
							// An opening not caused by a click closes at once for statuses 2 and
							// 6, the states in which SetOldPlayerStatus hides the spin button.
							if (_openbyclick == false && (loginStatus == 2 || loginStatus == 6))
							{
								visible = false;
								CommonSubject.Instance.SubjectNotify(1048, null);
								return;
							}

							for (int i = 0; i < 7; i++)
							{
								_fix_RewardType[i] = cType[0, i];
								_fix_RewardValue[i] = nValue[0, i];
								// Rec values are copied only for type 7 cells; other cells keep
								// whatever an earlier notification left in these arrays.
								if (cType[0, i] == 7)
								{
									_fix_RewardRec[i] = nRec[0, i];
								}
							}

							for (int i = 0; i < 8; i++)
							{
								_freespin_RewardType[i] = cType[1, i];
								_freespin_RewardValue[i] = nValue[1, i];
								if (cType[1, i] == 7)
								{
									_freespin_RewardRec[i] = nRec[1, i];
								}

								_payspin_RewardType[i] = cType[2, i];
								_payspin_RewardValue[i] = nValue[2, i];
								if (cType[2, i] == 7)
								{
									_payspin_RewardRec[i] = nRec[2, i];
								}
							}

							SetFixRewardInfo(loginStatus);
							SetOldPlayerStatus(loginStatus);

							// 顯示獎勵
							if (loginStatus == 3)
							{
								// 背景還原
								Setbackground(false);
								SetWheelInfo(false);
								// 關閉ADview, 內容透過GameData更改
								index = 0;
								// Status 3 gets no case in SetOldPlayerStatus and is painted here.
								// The first look and row 1 are set, the ten curtain frames 00 to
								// 09 are loaded with index at 0, and _changeToOldPlayer false
								// makes ChangeSprtieEnd show the ad and switch to row 2 after the
								// last frame.
								_changeToOldPlayer = false;
								_screen.SetActive(true);
								_spritename = new List<string>() { "ani_curtains_00", "ani_curtains_01", "ani_curtains_02", "ani_curtains_03", "ani_curtains_04", "ani_curtains_05", "ani_curtains_06", "ani_curtains_07", "ani_curtains_08", "ani_curtains_09" };
								// A one-second tween of the reward light; its completion starts
								// the curtain frames.
								HOTween.To(_get_reward_light.transform, 1.0f, new TweenParms()
									.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
									.OnComplete(ChangeSprtie));
							}
							break;

						default:
							// An activity id that neither case handles closes the panel with the
							// usual 1048 notification.
							visible = false;
							CommonSubject.Instance.SubjectNotify(1048, null);
							break;
					}
					break;
				case 1003:
					// In daily-login mode the VIP list is rebuilt when a spin result arrives.
					if (_activeType == 1)
					{
						initvip();
					}
					_gRewardID = (int)args[0];
					// With a web view open, the spin waits in _gRewardID until 1071 reports the
					// view closed.
					if (cs_main.getInstance.getCsWS.WebViewExist())
					{
						_flag_RotateWheelAfterWebViewClosed = true;
						return;
					}
					Spin(_gRewardID);
					break;
				// 客戶端進行隨機運算結果
				// Parameter 1 : lGainDividend,
				// Parameter 2 : bIndex,
				// Parameter 3 : lGainDividend_P,
				// Parameter 4 : bIndex_P,
				// Parameter 5 : lUserMoney
				case 1004:
					if (_activeType == 1)
					{
						// A second argument of 0 selects row 1 for the won slot and runs the coin
						// animation coroutine. Any other value shows the row 2 reward through
						// getRewardVIP when a three-second tween of the reward light completes.
						if ((int)args[1] == 0)
						{
							_rectype = 1;

							// 金幣飛行動畫，飛完再結算動畫
							CoroutineV2.Single(PlayFlyCoinAndAddMoneyAnime()).Start(null);
						}
						else
						{
							HOTween.To(_get_reward_light.transform, 3.0f, new TweenParms()
							.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
							.OnComplete(getRewardVIP));
						}
					}
					else if (_activeType == 2)
					{
						HOTween.To(_get_reward_light.transform, 3.0f, new TweenParms()
								.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
								.OnComplete(getReward));
						// _rectype takes _status, which Setbackground left at 1 or 2, so getReward
						// reads the row that is on screen. It is set before the three-second tween
						// completes, so getReward sees it.
						_rectype = _status;
					}
					break;
				// 付款金額更新
				case 1006:
					// _spCode 400, 401 and 402 choose price index 0, 1 or 2 and the matching
					// product. Any other code leaves index 0 and product code 0.
					int checkIndex1 = 0;
					int gameCode = 0;
					switch (_spCode)
					{
						case 400:
							checkIndex1 = 0;
							gameCode = DefPay.DAILYLOGIN_S1;
							break;
						case 401:
							checkIndex1 = 1;
							gameCode = DefPay.DAILYLOGIN_S2;
							break;
						case 402:
							checkIndex1 = 2;
							gameCode = DefPay.DAILYLOGIN_S3;
							break;
						default:
							break;
					}
					// args must hold at least checkIndex1 + 1 strings, for example three for tier
					// 402.
					if (_turnpaywheel == false)
					{
						_pay_money.text = (string)args[checkIndex1];
					}
					// S1 = 15025, S2 = 15050, S3 = 15100
					// IN = -1
					else
					{
						cs_main.getInstance.getCsIAP.Purchase(gameCode, -1);
					}
					break;
				// 顯示重新確定購買視窗
				case 1007:
					// Opens the confirm window; the yes and no buttons resume or cancel the
					// pending purchase.
					_panel_paycheck.SetActive(true);
					break;
			}
		}
	}

	/// <summary>
	/// Keeps the panel object's active state in step with visibility.
	/// </summary>
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>
	/// Removes the close-purchase hook so cs_main no longer holds this panel.
	/// </summary>
	protected override void V_Destroy()
	{
		RemoveClosePurchaseFunc();
	}

	/// <summary>
	/// Fills the reward message in returning-player mode with two lines: today's login reward (row
	/// 0, column _sumdays) and the wheel reward (row _rectype, column _reward). Types 7 and 5
	/// replace the default name-plus-amount text with templates, and type 7 keeps the default when
	/// its bet id is not in the table. _sumdays and _rectype must lie inside the arrays or the
	/// reads throw IndexOutOfRangeException.
	/// </summary>
	private void getReward()
	{
		_message.SetActive(true);
		_message_reward.SetActive(true);
		_message_timeout.SetActive(false);
		_message_prize_distribution.SetActive(false);
		_timeout = false;

		UILabel label1 = bindLabel("Panel_Message/Reward/label_top");
		label1.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9101);
		cs_wheelreward_xml res1 = cs_xml_data.getInstance.getWheelReward(cType[0, _sumdays]);
		String name1 = cs_xml_data.getInstance.getStr(res1.name);
		String image_name1 = res1.image_name;
		String content1 = name1 + GMethod.conversionCash(nValue[0, _sumdays], 2);
		if (cType[0, _sumdays] == 7)
		{
			// GMethod derives both the scratch id and the bet id from the same nRec handle id. The
			// bet settings for that scratch id are fetched as a dictionary keyed by bet id.
			int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[0, _sumdays]);
			int betID = GMethod.getScratchBetIDFromHandleID(nRec[0, _sumdays]);
			Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);
			cs_scratch_data_xml scratch_data = cs_xml_data.getInstance.getScratchData(_scratch_ID);
			if (betDatas.ContainsKey(betID))
			{
				cs_bet_setting_data_xml currentNetBet = betDatas[betID];
				content1 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratch_data.getNameId))
																			.Replace("%S2", GMethod.conversionCash(currentNetBet.bet, 2))
																			.Replace("%S3", nValue[0, _sumdays].ToString());
			}
		}
		else if (cType[0, _sumdays] == 5)
		{
			string item = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[0, _sumdays]).name_id);
			content1 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9110).Replace("%S1", item).Replace("%S2", nValue[0, _sumdays].ToString());
		}


		label1 = bindLabel("Panel_Message/Reward/label1");
		label1.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9102);
		label1 = bindLabel("Panel_Message/Reward/label1-1");
		label1.text = content1;

		// The second line uses the wheel row chosen in 1004. With _rectype 2 and _reward 4 it
		// reads cType[2, 4].
		cs_wheelreward_xml res2 = cs_xml_data.getInstance.getWheelReward(cType[_rectype, _reward]);
		String name2 = cs_xml_data.getInstance.getStr(res2.name);
		String image_name2 = res2.image_name;
		String content2 = name2 + GMethod.conversionCash(nValue[_rectype, _reward], 2);
		// Type7 有另外碼表得取
		if (cType[_rectype, _reward] == 7)
		{
			int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[_rectype, _reward]);
			int betID = GMethod.getScratchBetIDFromHandleID(nRec[_rectype, _reward]);
			Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);
			cs_scratch_data_xml scratch_data = cs_xml_data.getInstance.getScratchData(_scratch_ID);
			if (betDatas.ContainsKey(betID))
			{
				cs_bet_setting_data_xml currentNetBet = betDatas[betID];
				content2 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratch_data.getNameId))
																			.Replace("%S2", GMethod.conversionCash(currentNetBet.bet, 2))
																			.Replace("%S3", nValue[_rectype, _reward].ToString());
			}
		}
		// Type5 有另外碼表得取
		else if (cType[_rectype, _reward] == 5)
		{
			string item = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[_rectype, _reward]).name_id);
			content2 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9110).Replace("%S1", item).Replace("%S2", nValue[_rectype, _reward].ToString());
		}
		label1 = bindLabel("Panel_Message/Reward/label2");
		label1.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9103);
		label1 = bindLabel("Panel_Message/Reward/label2-1");
		label1.text = content2;
		bindSprite("Panel_Message/Reward/sprite").spriteName = "vw_gift";
	}

	/// <summary>
	/// Shows only the pay-wheel reward (row 2, column _reward) and blanks the second line. Types 1
	/// and 9 use a template split on '%' into at least four pieces, with S1, S2 and S3 replaced by
	/// the base amount, the VIP display string and the amount with the VIP factor added. Other
	/// types use the same name, scratch and item-card text as getReward.
	/// </summary>
	private void getRewardVIP()
	{
		_message.SetActive(true);
		_message_reward.SetActive(true);
		_message_timeout.SetActive(false);
		_message_prize_distribution.SetActive(false);
		_timeout = false;

		UILabel label1 = bindLabel("Panel_Message/Reward/label_top");
		label1.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9103);
		cs_wheelreward_xml res1 = cs_xml_data.getInstance.getWheelReward(cType[2, _reward]);
		// Type1 有個人升等獎勵特殊碼表
		if (cType[2, _reward] == 1 || cType[2, _reward] == 9)
		{
			string name1 = cs_xml_data.getInstance.getStr(res1.name);
			String image_name1 = res1.image_name;
			String content1 = name1 + GMethod.conversionCash(nValue[2, _reward], 2);

			int vipp_level = cs_player_self_data.getInstance.vip_level;
			cs_vip_factor_data_xml vipData = cs_xml_data.getInstance.getVipData(vipp_level);
			string vipStr = vipData.getDisplayStringFromType(1u);
			int vipFactor = vipData.getFromType(1u);
			long bonusUpgrade = 0;
			// The bonus is computed from the copied row 2 amount. A zero or negative amount leaves
			// it at 0.
			long moneyFromType5 = _payspin_RewardValue[_reward];
			if (moneyFromType5 > 0)
			{
				// Long arithmetic divides before it multiplies, so the factor applies to whole
				// hundreds only: 250 with factor 20 gives 250 + (250 / 100) * 20 = 250 + 40 = 290.
				bonusUpgrade = moneyFromType5 + moneyFromType5 / 100 * vipFactor;
			}

			// A template with fewer than three '%' signs gives fewer than four pieces, and
			// strMeg[3] then throws IndexOutOfRangeException.
			string[] strMeg = cs_xml_data.getInstance.getStr(DefNgui.STRING_9093).Split('%');
			if (cType[2, _reward] == 9)
			{
				// Type 9 amounts are scaled by 10000, as in SetDailyWheelInfo. Amount 3 with
				// factor 20 gives 30000, then 30000 + 300 * 20 = 36000.
				long valueFromType1 = _payspin_RewardValue[_reward] * 10000L;
				long totalValueFromType1 = valueFromType1 + valueFromType1 / 100 * vipFactor;
				label1 = bindLabel("Panel_Message/Reward/label1");
				label1.text = strMeg[0] + strMeg[1].Replace("S1", valueFromType1.ToString());
				label1 = bindLabel("Panel_Message/Reward/label1-1");
				label1.text = strMeg[2].Replace("S2", vipStr) + strMeg[3].Replace("S3", totalValueFromType1.ToString());
			}
			else
			{
				label1 = bindLabel("Panel_Message/Reward/label1");
				label1.text = strMeg[0] + strMeg[1].Replace("S1", _payspin_RewardValue[_reward].ToString());
				label1 = bindLabel("Panel_Message/Reward/label1-1");
				label1.text = strMeg[2].Replace("S2", vipStr) + strMeg[3].Replace("S3", bonusUpgrade.ToString());
			}
		}
		else
		{
			string name1 = cs_xml_data.getInstance.getStr(res1.name);
			String image_name1 = res1.image_name;
			String content1 = name1 + GMethod.conversionCash(nValue[2, _reward], 2);

			// Type7 有另外碼表得取
			if (cType[2, _reward] == 7)
			{
				int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[2, _reward]);
				int betID = GMethod.getScratchBetIDFromHandleID(nRec[2, _reward]);
				Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);
				cs_scratch_data_xml scratch_data = cs_xml_data.getInstance.getScratchData(_scratch_ID);
				if (betDatas.ContainsKey(betID))
				{
					cs_bet_setting_data_xml currentNetBet = betDatas[betID];
					content1 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratch_data.getNameId))
																				.Replace("%S2", GMethod.conversionCash(currentNetBet.bet, 2))
																				.Replace("%S3", nValue[2, _reward].ToString());
				}
			}
			// Type5 有另外碼表得取
			else if (cType[2, _reward] == 5)
			{
				string item = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[2, _reward]).name_id);
				content1 = cs_xml_data.getInstance.getStr(DefNgui.STRING_9110).Replace("%S1", item).Replace("%S2", nValue[2, _reward].ToString());
			}

			label1 = bindLabel("Panel_Message/Reward/label1");
			label1.text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9103);
			label1 = bindLabel("Panel_Message/Reward/label1-1");
			label1.text = content1;
		}

		label1 = bindLabel("Panel_Message/Reward/label2");
		label1.text = " ";
		label1 = bindLabel("Panel_Message/Reward/label2-1");
		label1.text = " ";
	}

	/// <summary>
	/// Rebuilds the VIP list each call. It destroys the rows of the last build, puts the scroll
	/// view back at its top position and clip offset, then adds one row for each level from the
	/// player's level up to the maximum, inclusive. Level 3 with maximum 10 gives eight rows, num 0
	/// to 7.
	/// </summary>
	private void initvip()
	{
		for (int i = 0; i < _VIPinfo.Count; i++)
		{
			UnityEngine.Object.Destroy(_VIPinfo[i]);
		}
		_VIPinfo.Clear();
		GameObject _VIP_List = (GameObject)bindGameObject("DailyLogin/obj_vip_list/obj_scroll_view");

		_VIP_List.transform.localPosition = new Vector3(-15f, -5.0F, 0.0F);
		_VIP_List.GetComponent<UIPanel>().clipOffset = new Vector2(0.0F, -10.0F);

		// If the player's level is above the maximum, the loop does not run and the list stays
		// empty.
		int now_vip = cs_player_self_data.getInstance.vip_level;
		int vip_max = cs_main.getInstance.getVipMaxLv;
		for (int i = now_vip; i <= vip_max; i++)
		{
			int num = i - now_vip;
			Setvip(num, i);
		}
	}

	/// <summary>
	/// Creates one row from the list prefab under the grid. The prefab's children are used by
	/// position: child 0 is the icon, child 1 the value text, and child 2 or 3 marks the current
	/// level (num 0) or a higher one.
	/// </summary>
	private void Setvip(int num, int now_vip_level)
	{
		GameObject tmpldp;
		UnityEngine.Object objLst = ResourcesBundleLoader.Load("_prefab/ngui/lobby/list_dailylogin_vipinfo", typeof(GameObject));
		GameObject objLstListItem = objLst as GameObject;
		//Create Botton
		tmpldp = (GameObject)GameObject.Instantiate(objLstListItem);
		_VIPinfo.Add(tmpldp);
		tmpldp.transform.parent = _grid.transform;
		// Rows stack downward 85 units apart from y 30: num 0 at 30, num 1 at -55, num 2 at -140.
		tmpldp.transform.localPosition = new Vector3(0.0f, 30.0f + (float)num * -85.0f, 0.0f);
		tmpldp.transform.localScale = Vector3.one;

		// Setting                
		UISprite sp_icon = tmpldp.transform.GetChild(0).GetComponent<UISprite>();
		UILabel lb_value = tmpldp.transform.GetChild(1).GetComponent<UILabel>();
		if (num == 0)
		{
			tmpldp.transform.GetChild(2).gameObject.SetActive(true);
			tmpldp.transform.GetChild(3).gameObject.SetActive(false);
		}
		else
		{
			tmpldp.transform.GetChild(2).gameObject.SetActive(false);
			tmpldp.transform.GetChild(3).gameObject.SetActive(true);
		}
		sp_icon.spriteName = DefVIP.IconName(now_vip_level);
		cs_vip_factor_data_xml vipData = cs_xml_data.getInstance.getVipData(now_vip_level);
		lb_value.text = vipData.getDisplayStringFromType(1u);
	}
	/// <summary>
	/// Maps the server's daily-login status to the panel state and to _status. Statuses 0 and 1
	/// give _status 0: date strip, free spin button, pay slices hidden at their layout positions.
	/// Statuses 2 and 3 give _status 1: VIP list, pay spin button, slices centered and shown.
	/// Status 4 gives _status 2: date strip and the spun indicator with no spin button. Any other
	/// status only hides the overlays below and leaves _status as it was.
	/// </summary>
	private void SetDailyLoginStatus(int LoginStatus)
	{
		_get_reward_light.SetActive(false);
		_panel_paycheck.SetActive(false);
		_panel_ad.SetActive(false);
		_message.SetActive(false);
		_sprite_screen.gameObject.SetActive(false);
		switch (LoginStatus)
		{
			// 預設模式 擁有 日期 
			case 0:
				_status = 0;
				_date.SetActive(true);
				_vip_list.SetActive(false);
				_star_effect.SetActive(false);
				_btn_spin.SetActive(true);
				_btn_spin_pay.SetActive(false);
				_obj_spin.SetActive(false);
				_btn_x.SetActive(true);
				_btn_info.SetActive(true);
				// _left_light must have at least 21 children, each with a TweenScale. Each is
				// rewound and disabled so the lights stay in their start state.
				for (int i = 0; i < 21; i++)
				{
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
				}
				// Slices go back to the positions recorded in bindDailyLogin and are hidden, ready
				// for turnall to reveal them.
				for (int i = 0; i < 8; i++)
				{
					_pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
					_pay_wheel[i].SetActive(false);
				}
				break;

			// 預設模式 擁有 整點獎勵
			case 1:
				_status = 0;
				_date.SetActive(true);
				_vip_list.SetActive(false);
				_star_effect.SetActive(false);
				_btn_spin.SetActive(true);
				_btn_spin_pay.SetActive(false);
				_obj_spin.SetActive(false);
				_btn_x.SetActive(true);
				_btn_info.SetActive(true);
				for (int i = 0; i < 21; i++)
				{
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
				}
				for (int i = 0; i < 8; i++)
				{
					_pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
					_pay_wheel[i].SetActive(false);
				}
				break;

			// RunTime 模式
			case 2:
				_status = 1;
				_date.SetActive(false);
				_vip_list.SetActive(true);
				_star_effect.SetActive(true);
				_star_effect.GetComponent<UIPlayTween>().Play(true);
				_left_light.GetComponent<UIPlayTween>().Play(true);
				_btn_spin.SetActive(false);
				_btn_spin_pay.SetActive(true);
				_obj_spin.SetActive(false);
				_btn_x.SetActive(true);
				_btn_info.SetActive(true);
				// In the running states the pay wheel shows at once: every slice is centered and
				// active without the turnall reveal.
				for (int i = 0; i < 8; i++)
				{
					_pay_wheel[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					_pay_wheel[i].SetActive(true);
				}
				break;

			// RunTime 模式
			case 3:
				_status = 1;
				_date.SetActive(false);
				_vip_list.SetActive(true);
				_star_effect.SetActive(true);
				_star_effect.GetComponent<UIPlayTween>().Play(true);
				_left_light.GetComponent<UIPlayTween>().Play(true);
				_btn_spin.SetActive(false);
				_btn_spin_pay.SetActive(true);
				_obj_spin.SetActive(false);
				_btn_x.SetActive(true);
				_btn_info.SetActive(true);
				for (int i = 0; i < 8; i++)
				{
					_pay_wheel[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					_pay_wheel[i].SetActive(true);
				}
				break;

			// 回歸前 付費channel後
			case 4:
				_status = 2;
				_date.SetActive(true);
				_vip_list.SetActive(false);
				_star_effect.SetActive(false);
				_btn_spin.SetActive(false);
				_btn_spin_pay.SetActive(false);
				_obj_spin.SetActive(true);
				_btn_x.SetActive(true);
				_btn_info.SetActive(true);
				for (int i = 0; i < 21; i++)
				{
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
				}
				for (int i = 0; i < 8; i++)
				{
					_pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
					_pay_wheel[i].SetActive(false);
				}
				break;
		}
	}

	/// <summary>
	/// Statuses 0, 1 and 2 use row 1 and the first look; 4, 5 and 6 use row 2 and the second look.
	/// Statuses 2 and 6 show the spun indicator instead of the spin button. Status 3 and any other
	/// value only get the common part above; the 1002 handler paints status 3 itself.
	/// </summary>
	private void SetOldPlayerStatus(int LoginStatus)
	{
		// 關閉ADview, 隨著狀態以下替換
		_panel_paycheck.SetActive(false);
		_get_reward_light.SetActive(false);
		_message.SetActive(false);
		_panel_ad.SetActive(false);
		_screen.SetActive(false);

		// 預設常開貼圖
		_date.SetActive(true);
		_btn_x.SetActive(true);
		_btn_info.SetActive(true);

		// Setbackground called in these cases also sets _status, which the close button and the
		// 1004 result read.
		switch (LoginStatus)
		{
			// 預設
			case 0:
			case 1:
				SetWheelInfo(false);
				Setbackground(false);
				_star_effect.SetActive(true);
				_star_effect.GetComponent<UIPlayTween>().Play(true);
				_btn_spin.SetActive(true);
				_obj_spin.SetActive(false);
				break;
			// 醒目 restore前
			case 2:
				SetWheelInfo(false);
				Setbackground(false);
				_star_effect.SetActive(false);
				_btn_spin.SetActive(false);
				_obj_spin.SetActive(true);
				break;

			// 預設
			case 4:
			case 5:
				SetWheelInfo(true);
				Setbackground(true);
				_star_effect.SetActive(true);
				_star_effect.GetComponent<UIPlayTween>().Play(true);
				_btn_spin.SetActive(true);
				_obj_spin.SetActive(false);
				break;

			// 醒目 restore前
			case 6:
				SetWheelInfo(true);
				Setbackground(true);
				_star_effect.SetActive(false);
				_btn_spin.SetActive(false);
				_obj_spin.SetActive(true);
				break;
		}

	}

	/// <summary>
	/// Paints the seven day cells from row 0. It sets each day's text and icon, the highlight on
	/// today, a background variant by position and progress, and a tick for finished days.
	/// </summary>
	private void SetFixRewardInfo(int Login)
	{
		for (int i = 0; i < 7; i++)
		{
			cs_wheelreward_xml res = cs_xml_data.getInstance.getWheelReward(cType[0, i]);
			String name = cs_xml_data.getInstance.getStr(res.name);
			String image_name = res.image_name;
			// Default text is name, line break, cash. Type 1 shows cash only, and type 5 puts the
			// count into the name's %S1. Type 7 adds a bet line when the bet id is found and
			// otherwise keeps the default.
			String content = name + "\n" + GMethod.conversionCash(nValue[0, i], 2);

			// Type1 Gold
			if (cType[0, i] == 1)
			{
				content = GMethod.conversionCash(nValue[0, i], 2);
			}
			// Type5 Item Card
			else if (cType[0, i] == 5)
			{
				content = name.Replace("%S1", nValue[0, i].ToString());
			}
			// Type7 Scratch
			else if (cType[0, i] == 7)
			{
				int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[0, i]);
				int betID = GMethod.getScratchBetIDFromHandleID(nRec[0, i]);
				Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);

				if (betDatas.ContainsKey(betID))
				{
					cs_bet_setting_data_xml currentNetBet = betDatas[betID];
					content = name.Replace("%S1", nValue[0, i].ToString()) + "\n" + cs_xml_data.getInstance.getStr(DefNgui.STRING_9107).Replace("%S1", GMethod.conversionCash(currentNetBet.bet, 2));
				}
			}

			_label_fixreward[i].text = content;
			_sprite_fixreward[i].spriteName = image_name;

			String dayfix = "day" + (i + 1);
			// Only today's cell (index _sumdays) gets both light overlays; every other day has
			// them turned off, so a previous highlight does not linger.
			if (i == _sumdays)
			{
				bindGameObject(String.Format("date/{0}/bg_1_light", dayfix)).SetActive(true);
				bindGameObject(String.Format("date/{0}/bg_2_light", dayfix)).SetActive(true);
			}
			else
			{
				bindGameObject(String.Format("date/{0}/bg_1_light", dayfix)).SetActive(false);
				bindGameObject(String.Format("date/{0}/bg_2_light", dayfix)).SetActive(false);
			}

			// Days up to today use the _P backgrounds and later days the _B ones. The first day
			// uses variant 03, the last 01 and the rest 02. With _sumdays 2, days 1 and 2 are
			// ticked, day 3 is lit with a tick that depends on the status, and days 4 to 7 are
			// plain.
			if (i <= _sumdays)
			{
				if (i == 0)
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg03_P";
					_sprite_date_bg2[i].spriteName = "DW_DayBg03_P";
				}
				else if (i == 6)
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg01_P";
					_sprite_date_bg2[i].spriteName = "DW_DayBg01_P";
				}
				else
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg02_P";
					_sprite_date_bg2[i].spriteName = "DW_DayBg02_P";
				}

				// Today's tick depends on the mode: daily login ticks at status 2 or higher, and
				// returning player only at 2 or 6. Any other activity id leaves the tick as it
				// was.
				if (i == _sumdays)
				{
					switch (_activeType)
					{
						// 日獎勵面板
						case DefDailyLogin.ActivityID_DailyLogin:
							if (Login >= 2)
							{
								bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(true);
							}
							else
							{
								bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(false);
							}
							break;
						// 回歸獎勵面板
						case DefDailyLogin.ActivityID_OldPlayerComeBack:
							if (Login == 2 || Login == 6)
							{
								bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(true);
							}
							else
							{
								bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(false);
							}
							break;
					}
				}
				else
				{
					// Days before today always show a tick.
					bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(true);
				}
			}
			else
			{
				if (i == 0)
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg03_B";
					_sprite_date_bg2[i].spriteName = "DW_DayBg03_B";
				}
				else if (i == 6)
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg01_B";
					_sprite_date_bg2[i].spriteName = "DW_DayBg01_B";
				}
				else
				{
					_sprite_date_bg1[i].spriteName = "DW_DayBg02_B";
					_sprite_date_bg2[i].spriteName = "DW_DayBg02_B";
				}

				bindGameObject(String.Format("date/{0}/tick", dayfix)).SetActive(false);
			}
		}
	}

	/// <summary>
	/// Writes one reward row onto the free-wheel labels, which is the only wheel the
	/// returning-player layout shows. Unlike SetDailyWheelInfo, type 9 gets no special text here
	/// and falls back to name plus amount.
	/// </summary>
	private void SetWheelInfo(bool isoldplayer)
	{
		for (int i = 0; i < 8; i++)
		{
			string name = string.Empty;
			string image_name = string.Empty;
			string content = string.Empty;
			// false selects row 1 and true selects row 2, matching the look set by Setbackground.
			int rewardType = isoldplayer == false ? 1 : 2;

			cs_wheelreward_xml reward = cs_xml_data.getInstance.getWheelReward(cType[rewardType, i]);
			name = cs_xml_data.getInstance.getStr(reward.name);
			image_name = reward.image_name;
			content = name + GMethod.conversionCash(nValue[rewardType, i], 2);

			// Type1 Gold
			if (cType[rewardType, i] == 1)
			{
				content = GMethod.conversionCash(nValue[rewardType, i], 2);
			}
			// Type5 Item Card
			else if (cType[rewardType, i] == 5)
			{
				content = name.Replace("%S1", nValue[rewardType, i].ToString());
			}
			// Type7 Scratch
			else if (cType[rewardType, i] == 7)
			{
				int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[rewardType, i]);
				int betID = GMethod.getScratchBetIDFromHandleID(nRec[rewardType, i]);
				Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);

				if (betDatas.ContainsKey(betID))
				{
					cs_bet_setting_data_xml currentNetBet = betDatas[betID];
					content = name.Replace("%S1", nValue[rewardType, i].ToString()) + "\n" + cs_xml_data.getInstance.getStr(DefNgui.STRING_9107).Replace("%S1", GMethod.conversionCash(currentNetBet.bet, 2));
				}
			}

			_label_freespin_reward[i].text = content;
			_sprite_freespin_reward[i].spriteName = image_name;
		}
	}

	/// <summary>
	/// Paints both daily-login wheels: row 1 onto the free-wheel labels and row 2 onto the
	/// pay-wheel labels. Types are handled as in SetWheelInfo, plus type 9.
	/// </summary>
	private void SetDailyWheelInfo()
	{
		string name = string.Empty;
		string image_name = string.Empty;
		string content = string.Empty;

		for (int i = 1; i < 3; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				cs_wheelreward_xml reward = cs_xml_data.getInstance.getWheelReward(cType[i, j]);
				name = cs_xml_data.getInstance.getStr(reward.name);
				image_name = reward.image_name;
				content = name + GMethod.conversionCash(nValue[i, j], 2);

				// Type1 GOLD
				if (cType[i, j] == 1)
				{
					content = GMethod.conversionCash(nValue[i, j], 2);
				}
				// Type5 Item Card
				else if (cType[i, j] == 5)
				{
					content = name.Replace("%S1", nValue[i, j].ToString());
				}
				// Type7 Scratch
				else if (cType[i, j] == 7)
				{
					int _scratch_ID = GMethod.getScratchIDFromHandleID(nRec[i, j]);
					int betID = GMethod.getScratchBetIDFromHandleID(nRec[i, j]);
					Dictionary<int, cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, _scratch_ID);

					if (betDatas.ContainsKey(betID))
					{
						cs_bet_setting_data_xml currentNetBet = betDatas[betID];
						content = name.Replace("%S1", nValue[i, j].ToString()) + "\n" + cs_xml_data.getInstance.getStr(DefNgui.STRING_9107).Replace("%S1", GMethod.conversionCash(currentNetBet.bet, 2));
					}
				}
				// Type9 VIPUpgrade
				else if (cType[i, j] == 9)
				{
					// Type 9 amounts are shown scaled by 10000, so an amount of 3 is passed to
					// conversionCash as 30000, the same scale getRewardVIP uses.
					content = GMethod.conversionCash((double)nValue[i, j] * 10000, 2);
				}

				switch (i)
				{
					case 1:
						_label_freespin_reward[j].text = content;
						_sprite_freespin_reward[j].spriteName = image_name;
						break;
					case 2:
						_label_payspin_reward[j].text = content;
						_sprite_payspin_reward[j].spriteName = image_name;
						break;
				}
			}
		}
	}
	/// <summary>
	/// Timer behind the countdown. V_Create replaces this instance and sets it up before any
	/// notification can start it.
	/// </summary>
	private PELMEVOTimer daily_timer = new PELMEVOTimer();
	/// <summary>
	/// Restarts the one-second timer and stores the remaining seconds. onDecSec calls back into
	/// here after each decrement, so every tick restarts the timer with a fresh interval.
	/// </summary>
	public void setRemainSec(int sec)
	{
		daily_timer.Stop();
		daily_timer.Interval = 1000; //设定间隔时间为1秒(1000毫秒); //设置计时时间 
		daily_timer.Start();
		_times = sec;
		// At 0 or below it calls onDecSec, which changes nothing, so the count stays at 0.
		if (_times <= 0)
		{
			onDecSec(null, null);
		}
	}

	/// <summary>
	/// 倒數計時
	/// </summary>
	public void onDecSec(object source, ElapsedEventArgs e)
	{
		// Each tick lowers _times by one and restarts the timer through setRemainSec. The label
		// changes only when a 1001 notification reads _times.
		if (_times > 0)
		{
			_times -= 1;
			setRemainSec(_times);
		}
		else
		{
		}
	}

	/// <summary>
	/// Locks the panel during the turn by hiding the close, info and spin buttons. It stores the
	/// slot in _reward and tweens the wheel's z angle with ease-out, then end runs on completion.
	/// </summary>
	private void Spin(int reward_id)
	{
		_star_effect.SetActive(false);
		_wheelLight.GetComponent<UIPlayTween>().Play(true);
		_btn_x.SetActive(false);
		_btn_info.SetActive(false);
		_btn_spin.SetActive(false);
		// The pay spin button is bound only by bindDailyLogin, so in returning-player mode it is
		// still null.
		if(_btn_spin_pay != null)
		{
			_btn_spin_pay.SetActive(false);
		}
		_obj_spin.SetActive(true);
		_reward = reward_id;

		// Duration is a random whole 1 to 7 seconds (integer Random.Range excludes 8) plus the
		// slot angle's fraction of a turn. The target is six full turns (2160) plus that angle.
		// For an angle of 90 and a roll of 3 the wheel turns to 2250 degrees in 3.25 seconds.
		float sec = UnityEngine.Random.Range(1, 8) * 1.0f + 1.0f * (cs_rank_def.RANK_BONUS_ANGLE[_reward] / 360f); //總秒數
		float degree = 2160.0f + cs_rank_def.RANK_BONUS_ANGLE[_reward];
		HOTween.To(_turn_circle_obj.transform, sec, new TweenParms()
				.Prop("eulerAngles", new Vector3(0.0f, 0.0f, degree))
				.Ease(EaseType.EaseOutQuad)
				.OnComplete(end));
	}

	/// <summary>
	/// Rewinds and stops the alpha and scale tweens on the first 15 wheel-light children and shows
	/// the reward light. It then sends action 2; the 1004 reply carries the flow on.
	/// </summary>
	private void end()
	{
		for (int i = 0; i < 15; i++)
		{
			_wheelLight.transform.GetChild(i).GetComponent<TweenAlpha>().ResetToBeginning();
			_wheelLight.transform.GetChild(i).GetComponent<TweenAlpha>().enabled = false;
			_wheelLight.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
			_wheelLight.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
		}
		_get_reward_light.SetActive(true);
		cs_net_sender.getInstance.sendClientAction(50u, _activeType, 2);
	}

	/// <summary>
	/// Removes the reward light and starts the screen animation chain. It is reached from closing a
	/// daily-login reward message and from the end of the coin animation.
	/// </summary>
	private void FreetoPay()
	{
		_get_reward_light.SetActive(false);
		Screendown();
	}

	/// <summary>
	/// Reveals the pay-wheel slices one at a time, starting at the won slot. Each call shows slice
	/// _reward, plays its tween and moves it to the center in 0.15 seconds, chaining itself until
	/// the step with _num 7, which hands over to WaitScreenUp.
	/// </summary>
	private void turnall()
	{
		_pay_wheel[_reward].SetActive(true);
		_pay_wheel[_reward].GetComponent<UIPlayTween>().Play(true);
		// At this point _num holds the steps already taken, so calls with _num 0 to 6 chain
		// turnall and the eighth call, with _num 7, chains WaitScreenUp.
		if (_num < 7)
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.15f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(turnall));
		}
		else
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.15f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(WaitScreenUp));
		}

		_reward++;
		_num++;
		// _reward wraps from 7 to 0, so eight calls visit every slice and leave _reward where it
		// began. Starting at 5, it shows 5, 6, 7, 0, 1, 2, 3, 4.
		if (_reward > 7)
		{
			_reward = 0;
		}
	}

	/// <summary>
	/// Last step of the screen chain: it brings back the close and info buttons, hides the screen
	/// and resets the turnall counter for the next reveal.
	/// </summary>
	private void endd()
	{
		_btn_x.SetActive(true);
		_btn_info.SetActive(true);
		_sprite_screen.gameObject.SetActive(false);
		_num = 0;
	}

	/// <summary>
	/// Plays the screen frames forward, then continues according to _status.
	/// </summary>
	private void Screendown()
	{
		var sequence = new Sequence(new SequenceParms());
		_sprite_screen.gameObject.SetActive(true);

		// Each tween targets the current position, so it only waits 0.1 seconds; ChangeSprtieDelay
		// then advances one frame. Six steps show frames 0 to 5.
		for (int i = 1; i < 7; i++)
		{
			sequence.Append(HOTween.To(_sprite_screen.transform, 0.1f, new TweenParms()
						.Prop("localPosition", _sprite_screen.transform.localPosition)
						.Ease(EaseType.Linear)));
			sequence.AppendCallback(ChangeSprtieDelay);
		}

		// 付費模式
		if (_status == 0)
		{
			// 等待
			sequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms()
					.Prop("localPosition", _sprite_screen.transform.localPosition)));
			//動畫
			sequence.AppendCallback(turnall);
		}
		// 免費模式
		else
		{
			// 等待
			sequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms()
					.Prop("localPosition", _sprite_screen.transform.localPosition)));
			// 分頁 WaitScreenUp
			sequence.AppendCallback(WaitScreenUp);
		}
		// After a 0.2-second wait, _status 0 goes on to turnall to reveal the pay wheel, and any
		// other status goes straight to WaitScreenUp.
		sequence.Play();
	}

	/// <summary>
	/// Changes the layout while the screen covers the wheel.
	/// </summary>
	private void WaitScreenUp()
	{

		// From status 0 it opens the VIP list and pay spin button and sets _status to 1. From any
		// other status it returns to the date strip with the spun indicator, copies the free-wheel
		// texts and icons onto the pay slices and sets _status to 2. Screenup reads the new
		// _status to choose the word overlay.
		if (_status == 0)
		{
			// 關閉左測特效
			_date.SetActive(false);
			_vip_list.SetActive(true);
			_star_effect.SetActive(true);
			if(bindGameObject("panel_circle/White_exf").GetComponent<UIPlayTween>() != null)
			{
				bindGameObject("panel_circle/White_exf").GetComponent<UIPlayTween>().Play(true);
			}
			if(_star_effect.GetComponent<UIPlayTween>() != null)
			{
				_star_effect.GetComponent<UIPlayTween>().Play(true);
			}
			if(_left_light.GetComponent<UIPlayTween>() != null)
			{
				_left_light.GetComponent<UIPlayTween>().Play(true);
			}
			_btn_spin.SetActive(false);
			_btn_spin_pay.SetActive(true);
			_obj_spin.SetActive(false);
			_status = 1;
		}
		else
		{
			_date.SetActive(true);
			_vip_list.SetActive(false);
			_star_effect.SetActive(false);
			_btn_spin.SetActive(false);
			_btn_spin_pay.SetActive(false);
			_obj_spin.SetActive(true);
			for (int i = 0; i < 21; i++)
			{
				if (_left_light.transform.GetChild(i).GetComponent<TweenScale>() != null)
				{
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
					_left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
				}
			}

			// The pay slices take the free wheel's texts and icons.
			for (int i = 0; i < 8; i++)
			{
				_label_payspin_reward[i].text = _label_freespin_reward[i].text;
				_sprite_payspin_reward[i].spriteName = _sprite_freespin_reward[i].spriteName;
			}
			_status = 2;
		}

		// Waits 1.5 seconds with the screen down (the tween targets the current position), then
		// raises it.
		HOTween.To(_sprite_screen.transform, 1.5f, new TweenParms()
			.Prop("localPosition", _sprite_screen.transform.localPosition)
			.OnComplete(Screenup));
	}

	/// <summary>
	/// Plays the same frames backward with ChangeSprtieDelay2: six 0.1-second waits, then a
	/// 0.2-second wait before endd. index goes from 6 back to 0.
	/// </summary>
	private void Screenup()
	{
		var sequence = new Sequence(new SequenceParms());
		_sprite_screen.gameObject.SetActive(true);

		for (int i = 1; i < 7; i++)
		{
			sequence.Append(HOTween.To(_sprite_screen.transform, 0.1f, new TweenParms()
						.Prop("localPosition", _sprite_screen.transform.localPosition)
						.Ease(EaseType.Linear)));
			sequence.AppendCallback(ChangeSprtieDelay2);
		}

		sequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms()
					.Prop("localPosition", _sprite_screen.transform.localPosition)));
		sequence.AppendCallback(endd);

		sequence.Play();
	}

	/// <summary>
	/// Shows frame index and then increments it, so the six calls from Screendown show frames 0 to
	/// 5 and leave index at 6. The word overlay fills over the last three steps: after the
	/// increment, 4 gives 0.2, 5 gives 0.8, 6 gives 1.0 and earlier steps 0. _status 0 shows the
	/// VIP word and any other status the login word.
	/// </summary>
	private void ChangeSprtieDelay()
	{
		_sprite_screen.spriteName = _spritename[index++];
		if (_status == 0)
		{
			_sprite_screen_word_vip.gameObject.SetActive(true);
			_sprite_screen_word_login.gameObject.SetActive(false);

			switch (index)
			{
				case 4:
					_sprite_screen_word_vip.fillAmount = 0.20f;
					break;
				case 5:
					_sprite_screen_word_vip.fillAmount = 0.80f;
					break;
				case 6:
					_sprite_screen_word_vip.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_vip.fillAmount = 0.00f;
					break;
			}

		}
		else
		{
			_sprite_screen_word_vip.gameObject.SetActive(false);
			_sprite_screen_word_login.gameObject.SetActive(true);

			switch (index)
			{
				case 4:
					_sprite_screen_word_login.fillAmount = 0.20f;
					break;
				case 5:
					_sprite_screen_word_login.fillAmount = 0.80f;
					break;
				case 6:
					_sprite_screen_word_login.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_login.fillAmount = 0.00f;
					break;
			}
		}
	}

	/// <summary>
	/// Steps backward, decrementing before it reads, so from 6 it shows frames 5 to 0 and leaves
	/// index at 0, ready for the next Screendown.
	/// </summary>
	private void ChangeSprtieDelay2()
	{
		_sprite_screen.spriteName = _spritename[index -= 1];
		// It tests _status 1 because WaitScreenUp has already moved 0 to 1. The fill goes 1.0 at
		// index 5, 0.8 at 4 and 0.2 at 3, then 0. Which word is visible is left as
		// ChangeSprtieDelay set it.
		if (_status == 1)
		{
			switch (index)
			{
				case 3:
					_sprite_screen_word_vip.fillAmount = 0.20f;
					break;
				case 4:
					_sprite_screen_word_vip.fillAmount = 0.80f;
					break;
				case 5:
					_sprite_screen_word_vip.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_vip.fillAmount = 0.00f;
					break;
			}

		}
		else
		{
			switch (index)
			{
				case 3:
					_sprite_screen_word_login.fillAmount = 0.20f;
					break;
				case 4:
					_sprite_screen_word_login.fillAmount = 0.80f;
					break;
				case 5:
					_sprite_screen_word_login.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_login.fillAmount = 0.00f;
					break;
			}
		}
	}

	/// <summary>
	/// Frame cursor into _spritename, shared by the screen chain and the curtain animation. The
	/// curtain paths set it to 0 before starting, and a full Screendown plus Screenup returns it to
	/// 0.
	/// </summary>
	private int index;
	private int index2;
	private void ChangeSprtieDelay3()
	{
		_sprite_screen.spriteName = _spritename[index++];
		if (_status == 0)
		{
			_sprite_screen_word_vip.gameObject.SetActive(true);
			_sprite_screen_word_login.gameObject.SetActive(false);

			switch (index)
			{
				case 4:
					_sprite_screen_word_vip.fillAmount = 0.20f;
					break;
				case 5:
					_sprite_screen_word_vip.fillAmount = 0.80f;
					break;
				case 6:
					_sprite_screen_word_vip.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_vip.fillAmount = 0.00f;
					break;
			}
		}
		else
		{
			_sprite_screen_word_vip.gameObject.SetActive(false);
			_sprite_screen_word_login.gameObject.SetActive(true);

			switch (index)
			{
				case 4:
					_sprite_screen_word_login.fillAmount = 0.20f;
					break;
				case 5:
					_sprite_screen_word_login.fillAmount = 0.80f;
					break;
				case 6:
					_sprite_screen_word_login.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_login.fillAmount = 0.00f;
					break;
			}
		}
		if (index2++ < 5)
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.1f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(ChangeSprtieDelay3));
		}
		else if (_status == 0)
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(turnall));
		}
		else
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms()
				.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
				.Ease(EaseType.Linear)
				.OnComplete(WaitScreenUp));
		}
	}
	private void ChangeSprtieDelay4()
	{
		_sprite_screen.spriteName = _spritename[index -= 1];
		if (_status == 1)
		{
			switch (index)
			{
				case 3:
					_sprite_screen_word_vip.fillAmount = 0.20f;
					break;
				case 4:
					_sprite_screen_word_vip.fillAmount = 0.80f;
					break;
				case 5:
					_sprite_screen_word_vip.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_vip.fillAmount = 0.00f;
					break;
			}
		}
		else
		{
			switch (index)
			{
				case 3:
					_sprite_screen_word_login.fillAmount = 0.20f;
					break;
				case 4:
					_sprite_screen_word_login.fillAmount = 0.80f;
					break;
				case 5:
					_sprite_screen_word_login.fillAmount = 1.00f;
					break;
				default:
					_sprite_screen_word_login.fillAmount = 0.00f;
					break;
			}
		}
		if (index2++ < 5)
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.1f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(ChangeSprtieDelay4));
		}
		else
		{
			HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(endd));
		}
	}

	/// <summary>
	/// Shows frame index on both returning-player screen sprites and steps to the next frame every
	/// 0.1 seconds. On the last frame it calls ChangeSprtieEnd instead. The ten-frame list takes
	/// about one second and the five-frame list about half that.
	/// </summary>
	private void ChangeSprtie()
	{
		_sprite_screen1.spriteName = _spritename[index];
		_sprite_screen2.spriteName = _spritename[index];
		// An empty _spritename would throw on the first read above, so each caller fills the list
		// before calling.
		if (index < _spritename.Count - 1)
		{
			index++;
			HOTween.To(_screen.transform, 0.1f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(ChangeSprtie));
		}
		else
		{
			HOTween.To(_screen.transform, 0.1f, new TweenParms()
			.Prop("localPosition", new Vector3(0.0f, 0.0f, 0.0f))
			.Ease(EaseType.Linear)
			.OnComplete(ChangeSprtieEnd));
		}
	}
	/// <summary>
	/// Ends the curtain animation. Set up by the status 3 path, it shows the ad with its text and
	/// switches the wheel to row 2 with the second look. Set up by the ad buy path, it only hides
	/// the curtain screen.
	/// </summary>
	private void ChangeSprtieEnd()
	{
		// 廣告
		if (_changeToOldPlayer == false)
		{
			_panel_ad.SetActive(true);
			// Literal \n sequences in the localized text are removed and #n markers become line
			// breaks.
			bindLabel("OldPlayer/Panel_Screen/AD/Label").text = cs_xml_data.getInstance.getStr(DefNgui.STRING_9100).Replace("\\n", string.Empty).Replace("#n", "\n");
			SetWheelInfo(true);
			Setbackground(true);
		}
		else
		{
			// Hiding the curtain screen shows the wheel that ChangeSprtieEnd switched to row 2
			// after the earlier curtain run.
			_screen.SetActive(false);
		}
	}
    /// <summary>
    /// Collects the gold (type 1) from the won wheel cell and from today's login cell and plays a
    /// coin flight for each one that pays. It then adds the total to the money display, waits one
    /// second and starts FreetoPay.
    /// </summary>
    private IEnumerator PlayFlyCoinAndAddMoneyAnime() {
        double totalMoney = 0;
        // GetLength(_rectype) with _rectype 1 is the column count, so this checks _reward against
        // the wheel columns before reading the cell.
        if (_reward < cType.GetLength(_rectype) && (cType [_rectype, _reward] == 1)) {
            totalMoney += nValue [_rectype, _reward];
            PanelFlyCoinControl.ShowForReward (new Vector2 (183, 70));
        }
        if (_sumdays < cType.GetLength(1) && (cType [0, _sumdays] == 1)) {
            totalMoney += nValue [0, _sumdays];
            Vector2 loginRewardPos = Vector2.zero;
            // If today's day object is not found, the flight starts from the zero position.
            if (_date.transform.Find(string.Format("day{0}", _sumdays + 1))) {
                loginRewardPos = new Vector2 (_date.transform.localPosition.x, _date.transform.Find (string.Format ("day{0}", _sumdays + 1)).localPosition.y);
            }
            // Only the login flight is yielded on; the wheel flight starts without blocking the
            // coroutine.
            yield return PanelFlyCoinControl.ShowForReward (loginRewardPos);
        }
        if (totalMoney > 0)
        {
            // With amounts 500 (wheel) and 200 (login), both of type 1, the display animates a
            // gain of 700.
            GMethod.setAddMoneyAnime(_panelGameObj, totalMoney, 1, 10);
        }
        yield return new WaitForSeconds(1);
        FreetoPay();

        // When the close-purchase hook has fired, the panel closes right after the screen
        // animation starts.
        if (_flag_close_wheel == true)
        {
            _flag_close_wheel = true;
            visible = false;
            _openonce = false;
            CommonSubject.Instance.SubjectNotify(1048, null);
        }
    }

    /// <summary>
    /// 訊息視窗開關
    /// </summary>
    /// <param name="isShow"></param>
    private void MsgPrizeDistribution(bool isShow)
	{
		// Opening shows the prize-distribution page and hides the reward and time-out pages.
		// Closing hides the message panel and all three pages.
		_message.SetActive(isShow);
		_message_prize_distribution.SetActive(isShow);
		// 把剩下的關閉
		_message_reward.SetActive(false);
		_message_timeout.SetActive(false);
	}

	/// <summary>
	/// Close-purchase hook stored in cs_main. It only sets the flag; the panel closes at the next
	/// reward-message close or coin-animation end.
	/// </summary>
	private void SetCloseWheelFlag() {
		_flag_close_wheel = true;
	}

	/// <summary>
	/// Keyed by this panel, so one panel owns at most one hook.
	/// </summary>
	public void AddClosePurchaseFunc() {
		Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> closePurchase = cs_main.getInstance.closePurchases;

		// Dictionary.Add throws ArgumentException on a key already present, so a second
		// registration replaces the existing entry instead.
		if (closePurchase.ContainsKey(this)) {
			closePurchase[this] = SetCloseWheelFlag;
		}
		else {
			closePurchase.Add(this, SetCloseWheelFlag);
		}
	}

	/// <summary>
	/// Does nothing when no hook is registered for this panel.
	/// </summary>
	public void RemoveClosePurchaseFunc() {
		Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> closePurchase = cs_main.getInstance.closePurchases;

		if (closePurchase.ContainsKey(this)) {
			closePurchase.Remove(this);
		}
	}
}
