/*
 * Runs the lucky-box activity panel: it builds six reward slots and four level-page tabs, turns
 * server notifications into page, progress-bar, big-win button and countdown updates, and plays
 * the button and result-screenshot effects. Notifications arrive through V_OnNguiBridge; kind 1059
 * carries the player's box level, experience, big-win count and remaining seconds, which are
 * stored in fields and then pushed to the view. swithchPage loads the page's data into
 * _luckybox_data_xml, and setBigWinLabelInfo, checkBigWinBtnState and setBarProgress read it, so a
 * page must be selected before they run. FixedUpdate drives the per-second countdown through
 * onDecSec.
 */
using System.Collections;
using System.Collections.Generic;

using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using UnityEngine;

//幸運箱
public class cs_ngui_activity_luckybox : cs_ngui_base
{
	#region Property

	public bool IsOpen
	{
		get { return _isOpen; }
	}

	#endregion

	#region Variable

	/// <summary>
	/// Wraps one instantiated slot prefab, holding its amount label and icon sprite; create must
	/// run before updateContetn because it binds both children.
	/// </summary>
	private class BoxInfo
	{
		private GameObject _root;

		private UILabel _labInfo;
		private UISprite _spIcon;

		public BoxInfo()
		{ }

		public void create(GameObject go)
		{
			_root = go;

			_labInfo = go.transform.Find("label_info").gameObject.GetComponent<UILabel>();
			_spIcon = go.transform.Find("sprite_icon").gameObject.GetComponent<UISprite>();

			init();
		}

		private void init()
		{
			// Fills the slot with placeholder values until a page's data replaces them in
			// swithchPage.
			updateContetn(1000, "000");
		}

		public void updateContetn(long count, string iconID)
		{
			_labInfo.text = GMethod.conversionCashPoint(count, 3);
			_spIcon.spriteName = iconID;

			// Resizes the sprite to the new icon's native size, since icons can differ in
			// dimensions.
			_spIcon.MakePixelPerfect();
		}

		public void clear()
		{
			init();
		}
	}

	/// <summary>
	/// Component on "content/content" that swaps box atlases per level; show and the 1059 handler
	/// call it, and V_Destroy clears it.
	/// </summary>
	private cs_luckybox_manager _luckyboxManager;

	private GameObject _btnPage1;
	private GameObject _btnPage2;
	private GameObject _btnPage3;
	private GameObject _btnPage4;
	private GameObject _btnClose;
	private GameObject _btnBigwinGO;
	private UISprite _objOpenBoxAnim;

	private GameObject _bigwinGoShine;
	private GameObject _bigwinGoEffect;

	private GameObject _message;
	private GameObject _btnMessageClose;
	private GameObject _btnMessageShare;

	private GameObject _lights;
	private GameObject _remove;

	private GameObject _mask;
	private UILabel _labMask;

	private UILabel _labTime;

	private UISprite _spBoxLeft;
	private UISprite _spBoxRight;

	private UISprite _uiSpriteMultiLang;

	private UISprite _spBoxMax;

	private GameObject _curProgressLine;
	private UISprite _spCurProgress;

	private UILabel _labInfo;
	private UILabel _labCurProgress;
	private UILabel _labBigWinBtn;

	private GameObject _openBoxAnim;

	private const int PAGE_BOX_LEVEL_1 = 1;
	private const int PAGE_BOX_LEVEL_2 = 2;
	private const int PAGE_BOX_LEVEL_3 = 3;
	private const int PAGE_BOX_LEVEL_4 = 4;				// Max

	/// <summary>
	/// Same value as PAGE_BOX_LEVEL_4.
	/// </summary>
	private const int PAGE_BOX_LEVLE_MAX = 4;				// Max

	/// <summary>
	/// Number of reward slots per page; V_Create builds this many and swithchPage indexes data 0 to
	/// NUM_BOX-1.
	/// </summary>
	private const int NUM_BOX = 6;

	/// <summary>
	/// Tick count after which _updateTimer is reset in FixedUpdate, but only when the shown page is
	/// the player's level.
	/// </summary>
	private const int SEC_UPDATE_EXP_TIME = 3;

	/* Box data info */
	private int _curPage = -1;						//博物狀態 & 現在選則博物頁
	/// <summary>
	/// Player's current box level from the server, 1 to 4; comparing it with _curPage decides mask
	/// text, bar mode and whether the big-win button can be enabled.
	/// </summary>
	private int _playerBoxLv = PAGE_BOX_LEVEL_1;	//等級
	private double _playerExp;						//等級累積的總額

	private int _playerBigWinCount;					// 玩家當前BigWin次數(達成等級條件的配對次數)

	/// <summary>
	/// Keyed 0 to NUM_BOX-1 in left-to-right slot order, matching the indexes passed to getCount
	/// and getIcon.
	/// </summary>
	private Dictionary<int, BoxInfo> _boxInfoBuf = new Dictionary<int, BoxInfo>();

	/* Bg */
	private string _bgName = string.Empty;

	/* time out */
	private bool _isTimeOut;
	/// <summary>
	/// Seconds left in the activity; onDecSec decrements it once per timer tick.
	/// </summary>
	private int _remain_sec;

	/* Open? */
	private bool _isOpen = true;
	/// <summary>
	/// Created on the first FixedUpdate, not in the constructor.
	/// </summary>
	private GameTimerSimple _update_timer;

	private int _updateTimer;

	private cs_luckybox_data_xml _luckybox_data_xml;

	#endregion

	/// <summary>
	/// Registers with CommonObs.Instance so COMMON notifications reach V_OnNguiBridge.
	/// </summary>
	public cs_ngui_activity_luckybox()
		: base(false, false)
	{
		_prefabName = "activity/luckyBox/panel_activity_luckybox";
		_pixelPerfect = false;

		attachObesrvCb(CommonObs.Instance);
	}

	//Create時執行
	protected override void V_Create()
	{
		_remove = bindGameObject("remove");
		_remove.SetActive(true);

		// Fills the "remove" object with an animation; close deactivates it again.
		createBunnyGirlInCircle(_remove, 30);

		_btnPage1 = bindGameObject("content/button_boxLV1");
		_btnPage2 = bindGameObject("content/button_boxLV2");
		_btnPage3 = bindGameObject("content/button_boxLV3");
		_btnPage4 = bindGameObject("content/button_boxLV4");

		_btnClose = bindGameObject("content/button_x");
		_btnBigwinGO = bindGameObject("content/button_GO");

		_bigwinGoShine = bindGameObject("content/button_GO/background_shine");
		_objOpenBoxAnim = bindGameObject("content/button_GO/background_shine/openBoxAnim").GetComponent<UISprite>();
		_bigwinGoEffect = bindGameObject("content/button_GO/background_effect");

		_message = bindGameObject("content/panel_message");
		_message.SetActive(false);
		_btnMessageClose = bindGameObject("content/panel_message/button_close");
		_btnMessageShare = bindGameObject("content/panel_message/button_share");

		_lights = bindGameObject("content/info/lights");

		_labBigWinBtn = bindLabel("content/button_GO/label");

		_mask = bindGameObject("content/mask");
		_labMask = bindLabel("content/mask/label");

		_spBoxLeft = bindGameObject("content/info/notMaxPage/obj_box_left").GetComponent<UISprite>();
		_spBoxRight = bindGameObject("content/info/notMaxPage/obj_box_right").GetComponent<UISprite>();

		_spBoxMax = bindGameObject("content/info/maxPage/obj_box_max").GetComponent<UISprite>();

		_uiSpriteMultiLang = bindGameObject("content/info/notMaxPage/obj_bar_now").GetComponent<UISprite>();

		_labTime = bindLabel("content/info/time/label_time");
        
		_spCurProgress = bindGameObject("content/info/notMaxPage/obj_bar_now").GetComponent<UISprite>();
		_curProgressLine = bindGameObject("content/info/notMaxPage/obj_bar_now/obj_bar_now_line");

		_labInfo = bindLabel("content/info/notMaxPage/label_info");
		_labCurProgress = bindLabel("content/info/notMaxPage/label_bar_info");

		_openBoxAnim = bindGameObject("content/content/boxAnimation");

		_luckyboxManager = bindGameObject("content/content").GetComponent<cs_luckybox_manager>();
		if (_luckyboxManager == null)
			Debug.LogError("_luckyboxManager = null");

		_openBoxAnim.SetActive(false);

		GameObject labTitle = bindGameObject("content/sprite_background/label_title2");
		labTitle.SetActive(false);
		// The title's string Id is taken from the level 1 settings and assigned while the object
		// is inactive, then it is reactivated.
		labTitle.GetComponent<UIXmlString>().Id = cs_xml_data.getInstance.getLuckyBoxSetting(PAGE_BOX_LEVEL_1).TITLEID;
		labTitle.SetActive(true);

		string ResPath = "_prefab/ngui/activity/luckyBox/list_luckybox";
		GameObject res = ResourcesBundleLoader.Load(ResPath, typeof(GameObject)) as GameObject;
		if (res == null) Debug.LogError(string.Format("missing prefab: {0}", ResPath));

		GameObject listPanel = bindGameObject("content/content/anchor");
		float posX = -450.0f;

		// Slots are placed 180 units apart starting at x = -450, giving -450, -270, -90, 90, 270
		// and 450 for the six boxes.
		for (int i = 0; i < NUM_BOX; ++i)
		{
			GameObject boxGo = GameObject.Instantiate(res) as GameObject;
			boxGo.transform.parent = listPanel.transform;
			boxGo.transform.localPosition = new Vector3(posX , 48.5f, 0.0f);
			boxGo.transform.localScale = Vector3.one;
			posX += 180.0f;

			BoxInfo boxInfo = new BoxInfo();
			boxInfo.create(boxGo);
			_boxInfoBuf.Add(i, boxInfo);
		}

		setOrder(DefNguiOrder.ACTIVITY);
		// The panel starts hidden; it is first shown by a 1059 notification.
		visible = false;
	}

	public void FixedUpdate()
	{
		// timer is null
		if (_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			_update_timer.Init(1.0f);
		}

		// Each time the timer reports a timeout, and while _isTimeOut is false, the countdown
		// advances by one second through onDecSec.
		if ((_isTimeOut == false) && _update_timer.IsTimeOut())
		{
			if (visible)
			{
				var sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
				
				if (sceneName != "_Lobby")
				{
					// Counts ticks only while the panel is visible outside the "_Lobby" scene;
					// when the shown page differs from the player's level it keeps growing past
					// SEC_UPDATE_EXP_TIME.
					_updateTimer++;
					if (_updateTimer >= SEC_UPDATE_EXP_TIME)
					{
						if (_curPage == _playerBoxLv)
						{
							_updateTimer = 0;
						}
					}
				}
			}
			else
			{
				_updateTimer = 0;
			}

			onDecSec();
		}
	}

	//ngui事件
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btnClose))
			{
				// Log Cls
				cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.LuckyBoxClose);

				close();

				// Closing by the X button also fires discount trigger 6.
				DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_6);
				return true;
			}

			if (e.fromGameObj.Equals(_btnMessageClose))
			{
				closeMessage();
				return true;
			}

			if (e.fromGameObj.Equals(_btnMessageShare))
			{
				cs_game_social csGs = cs_main.getInstance.getCsGs;

				// Without a Facebook login, Share just closes the result.
				if (!csGs.isFacebookLogin())
				{
					closeMessage();
					return true;
				}

				if (csGs.checkPublishPermissions())
				{
					//fb上傳圖片
					csGs.postImageToSN();
					closeMessage();
				}
				else
				{
					// Without publish permission the result stays open so the player can press
					// Share again after logging in.
					csGs.LogInWithPublishPermissions();
				}
				return true;
			}

			if (e.fromGameObj.Equals(_btnBigwinGO))
			{
				// Pressing GO only reveals the box animation object; the result arrives later as
				// notification 1060.
				_openBoxAnim.gameObject.SetActive(true);

				return true;
			}

			if (e.fromGameObj.Equals(_btnPage1))
			{
				swithchPage(PAGE_BOX_LEVEL_1);
				return true;
			}

			if (e.fromGameObj.Equals(_btnPage2))
			{
				swithchPage(PAGE_BOX_LEVEL_2);
				return true;
			}

			if (e.fromGameObj.Equals(_btnPage3))
			{
				swithchPage(PAGE_BOX_LEVEL_3);
				return true;
			}

			if (e.fromGameObj.Equals(_btnPage4))
			{
				swithchPage(PAGE_BOX_LEVEL_4);
				return true;
			}
		}
		else if (e.evnetType == NguiEventType.onPress)
		{
			// e.value is true on press and false on release; the sprite swap and label shift in
			// setPress are undone on release only while the button stays enabled.
			if ((bool)e.value)
			{
				if (e.fromGameObj.Equals(_btnBigwinGO))
				{
					if(_btnBigwinGO.GetComponent<UIButton>().isEnabled)
					{
						setPress(_btnBigwinGO, true);

						callBtnGoEffect();
					}
				}
			}
			else
			{
				if (e.fromGameObj.Equals(_btnBigwinGO))
				{
					if(_btnBigwinGO.GetComponent<UIButton>().isEnabled)
					{
						setPress(_btnBigwinGO, false);
					}
				}
			}

			// Press events report their pressed state as the handled result, so a release returns
			// false.
			return (bool)e.value;
		}

		return true;
	}

	//收到事件時觸發
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.COMMON)
		{
			/* 幸運箱相關 */
			if (notify_kind == 1058)
			{
				// Kind 1058 asks the server for box data with action 67 and argument 0, unless the
				// panel is closed via _isOpen.
				if (_isOpen)
				{
					cs_net_sender.getInstance.sendClientAction(67u, 0, 0); // OpenLuckyBox = 67
				}
				else
				{
					close();
				}
			}
			else if (notify_kind == 1059)
			{
				// Data is applied only when the player asked to open the panel; the flag is
				// cleared after use, so unrequested updates are dropped.
				if (ActivityData.isUserToOpen == false)
				{
					return;
				}

				// Player User Lv
				int pageBoxLevel = (int)args[0];
				double playerExp = (double)args[1];

				_playerExp = playerExp;
				_playerBigWinCount = (int)args[2];

				// Server's remain second 
				uint remain_sec = (uint)args[3];

				// A level change moves the view to the new level's page, and the atlas is swapped
				// right away only if already visible; otherwise show triggers it.
				if (pageBoxLevel != _playerBoxLv)
				{
					// try dl and change box atlas
					_playerBoxLv = pageBoxLevel;

					//Cur page==play box
					swithchPage(pageBoxLevel);

					if (visible)
					{
						_luckyboxManager.dlAndChangeBoxAtlas(_playerBoxLv);
					}
				}

				if (visible == false)
				{
					show();
					swithchPage(_playerBoxLv);
				}

				// Runs after any swithchPage above, so _luckybox_data_xml matches the page being
				// shown.
				setBigWinLabelInfo(_playerBigWinCount, _luckybox_data_xml.getBigWinCount);
				setBarProgress(_playerExp);
				setRemainSec((int)remain_sec);

				// 取得資料後回復成false
				if (ActivityData.isUserToOpen)
				{
					ActivityData.isUserToOpen = false;
				}
			}
			else if (notify_kind == 1060)
			{
				// Shows the result text with its buttons hidden; takeScreenshot reveals them after
				// the image is posted.
				_message.SetActive(true);
				_btnMessageShare.SetActive(false);
				_btnMessageClose.SetActive(false);
				bindLabel("content/panel_message/label").text = (string)args[0];
				takeScreenshot();
			}
			else if (notify_kind == 1062)
			{
				if (GameConfig.DEBUG)
					Debug.LogWarning("NotifyKind_LuckyBoxBigWinOverCheck");

				// request data
				cs_net_sender.getInstance.sendClientAction(67u, 1, 0); // OpenLuckyBox = 67
			}
		}
	}

	//顯示時執行
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	//Destroy時執行
	protected override void V_Destroy()
	{
		_luckyboxManager.clear();
	}

	//關閉結果
	private void closeMessage()
	{
		_message.SetActive(false);
		// Also hides the box animation opened by the GO button.
		_openBoxAnim.gameObject.SetActive(false);
	}

	//執行截圖
	private void takeScreenshot()
	{
		// Timeline: wait 1.2 s, capture and post the screen, wait another 1 s, then show Share and
		// Close, so the buttons are not in the captured image.
		Sequence sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.AppendInterval(1.2f);
		sequence.AppendCallback(cbPostImage);
		sequence.AppendInterval(1f);
		sequence.AppendCallback(cbShowMessageBtn);
		sequence.Play();
	}

	//post圖片到FB
	private void cbPostImage()
	{
		cs_main.getInstance.getCsGs.screenPostImage();

		if (GameConfig.DEBUG)
			Debug.Log("截圖");
	}

	//顯示結果的按紐
	private void cbShowMessageBtn()
	{
		_btnMessageShare.SetActive(true);
		_btnMessageClose.SetActive(true);
	}

	//Big win按紐的特效
	private void callBtnGoEffect()
	{
		_bigwinGoEffect.SetActive(true);
		GameObject white_effect = bindGameObject("content/button_GO/background_effect/white");
		white_effect.SetActive(true);
		// Flash the white layer for 0.1 s, then start all three ring tweens together with
		// durations 0.1, 0.2 and 0.3 s, and hide the whole effect once the longest ring has had
		// 0.3 s.
		Sequence sequence = new Sequence(new SequenceParms().AutoKill(true));
		sequence.AppendInterval(0.1f);
		sequence.AppendCallback(cbHideGameObject, white_effect);
		sequence.AppendCallback(tweenScale, bindGameObject("content/button_GO/background_effect/background1"), 0.1f);
		sequence.AppendCallback(tweenScale, bindGameObject("content/button_GO/background_effect/background2"), 0.2f);
		sequence.AppendCallback(tweenScale, bindGameObject("content/button_GO/background_effect/background3"), 0.3f);
		sequence.AppendInterval(0.3f);
		sequence.AppendCallback(cbHideGameObject, _bigwinGoEffect);
		sequence.Play();
	}

	//Fade out Tween
	private void tweenScale(TweenEvent data)
	{
		// Parameters arrive as an object array of the target GameObject and the tween duration in
		// seconds, in that order.
		GameObject gameObject = (GameObject)((object[])data.parms)[0];
		float time = (float)((object[])data.parms)[1];

		gameObject.SetActive(true);
		gameObject.transform.localScale = Vector3.one;
		UISprite sprite = gameObject.GetComponent<UISprite>();
		sprite.alpha = 1.0f;

		TweenParms tp = new TweenParms();
		// Each ring grows from scale 1 to 1.15 while its alpha fades from 1 to 0 over the same
		// time, and deactivates when the scale tween completes.
		tp.Prop("localScale", new Vector3(1.15f, 1.15f, 1.15f));
		tp.Ease(EaseType.EaseOutCubic);
		tp.OnComplete(cbHideGameObject, gameObject);
		HOTween.To(gameObject.transform, time, tp);

		tp = new TweenParms();
		tp.Prop("alpha", 0f);
		tp.Ease(EaseType.Linear);
		HOTween.To(sprite, time, tp);
	}

	//隱藏GameObject
	private void cbHideGameObject(TweenEvent data)
	{
		GameObject gameObject = (GameObject)((object[])data.parms)[0];

		gameObject.SetActive(false);
	}

	//Tween設定按下狀態
	private void setPress(GameObject btn, bool isPress)
	{
		UIButton[] aryUiBtn = btn.GetComponents<UIButton>();
		// A null button or null tween target returns from the whole method, skipping any later
		// UIButton components.
		if (aryUiBtn.Length <= 0)
			return;

		int len = aryUiBtn.Length;
		for (int i = 0; i < len; ++i)
		{
			UIButton uiBtn = aryUiBtn[i];
			if (uiBtn == null)
				return;

			GameObject target = uiBtn.tweenTarget;
			if (target == null)
				return;

			if (target.name.Equals("background"))					// background_3 -> pressed
			{
				UISprite sprite = target.GetComponent<UISprite>();
				string oldSpriteName = sprite.spriteName;

				//去掉最後面的字元
				string newSpriteName = oldSpriteName.Substring(0, oldSpriteName.Length - 2);
				if (isPress == true)
					newSpriteName += "_3";
				else
					newSpriteName += "_2";

				if (GameConfig.DEBUG)
					Debug.Log(oldSpriteName + " / " + newSpriteName);

				sprite.spriteName = newSpriteName;
			}
			else if (target.name.Equals("label"))
			{
				// The label moves down 8 units on press and up 8 on release, so each press must be
				// paired with a release to keep its position.
				if (isPress == true)
					target.transform.localPosition -= new Vector3(0, 8, 0);
				else
					target.transform.localPosition += new Vector3(0, 8, 0);
			}
		}
	}

	private void setBackground()
	{
		ActivityDataXml actData = cs_xml_data.getInstance.getActDataFormID((int)ACT_EVT_ID_DEF.EVT_LUCKYBOX);

		if (actData != null)
		{
			int ver = cs_xml_data.getInstance.getVer("activity.xml");

			// The background path combines the activity's page name, the language suffix and the
			// activity.xml version as a query value; _bgName stays empty if the activity data is
			// missing, so show tries again next time.
			_bgName = string.Format("promotion_background/{0}_{1}.jpg?v{2}",
								   actData.getPageName1, 
								   GMethod.getLanguageFileNameWithSpecialCase(),
								   ver);

			cs_main.getInstance.getCsWS.showLuckyboxActivityBG(_panelGameObj, _bgName, _luckyboxManager, _playerBoxLv);
		}
	}

	//Tween動作結束，顯示幸運箱List
	private void show()
	{
		visible = true;

		// First show loads the background and passes the manager and level along; later shows play
		// the open animation and swap the box atlas when it ends.
		if (_bgName == string.Empty)
		{
			setBackground();
		}
		else
		{
			GMethod.showMsg(_panelGameObj, 
							delegate (HOTweenAnimEvent e) {
								_luckyboxManager.dlAndChangeBoxAtlas(_playerBoxLv);
							}, 
							null);
		}
	}

	//關閉幸運箱List
	public void close()
	{
		_updateTimer = 0;
		_remove.SetActive(false);
		// Plays the closing animation only when the content sits at y = 0, otherwise hides at
		// once.
		if (this.bindGameObject("content").gameObject.transform.localPosition.y == 0)
		{
			GMethod.hideMsg(_panelGameObj, 
							delegate (HOTweenAnimEvent e2) {
								hide();
							},
							null);
		}
		else
			hide();
	}

	//隱藏幸運箱List
	private void hide()
	{
		visible = false;
	}

	//切換頁面
	private void swithchPage(int page) // 1, 2, 3, 4
	{
		// Pages below 1 are ignored, so the initial _curPage of -1 is never applied.
		if (page < PAGE_BOX_LEVEL_1)
			return;

		_curPage = page;

		// Inactive tabs are parked at (1000, 1000) and the selected tab's Background and anchor
		// are brought back to the origin, leaving one tab highlighted.
		hideAllPage();

		string path = "content/button_boxLV" + _curPage.ToString() + "/Background";
		bindGameObject(path).transform.localPosition = Vector3.zero;

		path = "content/button_boxLV" + _curPage.ToString() + "/anchor";
		bindGameObject(path).transform.localPosition = Vector3.zero;

		_luckybox_data_xml = cs_xml_data.getInstance.getLuckyBox(_curPage);

		if (_luckybox_data_xml != null)
		{
			for (int i = 0; i < NUM_BOX; ++i)
			{
				BoxInfo boxInfo = _boxInfoBuf[i];
				boxInfo.updateContetn(_luckybox_data_xml.getCount(i), _luckybox_data_xml.getIcon(i));
			}

			checkMaskAndLight();

			setPageLevelUpInfo(_luckybox_data_xml.getTotalBetLimit, _luckybox_data_xml.getBigWinCount);
			setBigWinLabelInfo(_playerBigWinCount, _luckybox_data_xml.getBigWinCount);
			setBarProgress(_playerExp);

			// Pages 1 to 3 show the current and next box side by side; page 4 has no next level
			// and shows a single max box.
			if (_curPage < PAGE_BOX_LEVEL_4)
			{
				bindGameObject("content/info/maxPage").SetActive(false);
				bindGameObject("content/info/notMaxPage").SetActive(true);

				_spBoxLeft.spriteName = "luckybox_box_lv" + _curPage.ToString();
				_spBoxRight.spriteName = "luckybox_box_lv" + (_curPage + 1).ToString();
			}
			else
			{
				bindGameObject("content/info/maxPage").SetActive(true);
				bindGameObject("content/info/notMaxPage").SetActive(false);

				_spBoxMax.spriteName = "luckybox_box_lv" + PAGE_BOX_LEVEL_4.ToString();
				_spBoxMax.MakePixelPerfect();
			}

			_spBoxLeft.MakePixelPerfect();
			_spBoxRight.MakePixelPerfect();
		}
	}

	//隱藏所有頁面
	private void hideAllPage()
	{
		for (int i = 1; i <= 4; ++i)
		{
			string path = "content/button_boxLV" + i.ToString() + "/Background";
			bindGameObject(path).transform.localPosition = new Vector3(1000, 1000, 0);

			path = "content/button_boxLV" + i.ToString() + "/anchor";
			bindGameObject(path).transform.localPosition = new Vector3(1000, 1000, 0);
		}
	}

	//解鎖遮罩;啟用光
	private void checkMaskAndLight()
	{
		_mask.SetActive(true);
		_lights.SetActive(false);

		// Pages below the player's level show text 10206, pages above show 10207, and only the
		// player's own page drops the mask and turns on the lights.
		if (_playerBoxLv > _curPage)
		{
			_labMask.text = cs_xml_data.getInstance.getStr(10206).Replace("#n", "\n");
		}
		else if (_playerBoxLv < _curPage)
		{
			_labMask.text = cs_xml_data.getInstance.getStr(10207).Replace("#n", "\n");
		}
		else
		{
			_mask.SetActive(false);
			_lights.SetActive(true);
		}
	}

	//升級條件
	private void setPageLevelUpInfo(long betLimit, int bwCount)
	{
		_labInfo.text = formatString(10204,
									 GMethod.conversionCashPoint(betLimit, 3),
									 bwCount.ToString());

		// Page 4 also fills the max-page label with text 10205.
		if (_curPage == 4)
		{
			bindLabel("content/info/maxPage/label_info_max").text = formatString(10205,
																	GMethod.conversionCashPoint(betLimit, 3),
																	bwCount.ToString());
		}
	}

	//格式化語系字串
	private string formatString(int strID, string s1, string s2)
	{
		string str = cs_xml_data.getInstance.getStr(strID);
		str = str.Replace("#n", "\n");
		// After "#n" becomes a newline and trailing or leading NUL characters are trimmed, the
		// "%s1" and "%s2" placeholders are filled.
		str = str.Trim('\0');

		str = str.Replace("%s1", s1);
		str = str.Replace("%s2", s2);
		return str;
	}

	//大獎目前進度
	private void setBigWinLabelInfo(int cur, int max)
	{
		_labBigWinBtn.text = string.Format(GMethod.getLocalizeString("105405"), cur, max);

		checkBigWinBtnState(cur);
	}

	//檢查按鈕能不能按
	private void checkBigWinBtnState(int curCount)
	{
		// Starts disabled and dark; enabled with shine only on the player's own page once the
		// big-win count reaches the page requirement, for example 3 of 3.
		_btnBigwinGO.GetComponent<UIButton>().isEnabled = false;

		_bigwinGoShine.SetActive(false);
		_bigwinGoEffect.SetActive(false);

		// 目前頁面等級為玩家等級 -> 可打開 
		if (_curPage == _playerBoxLv)
		{
			int bwCount = _luckybox_data_xml.getBigWinCount;
			if (curCount >= bwCount)
			{
				_btnBigwinGO.GetComponent<UIButton>().isEnabled = true;
				_bigwinGoShine.SetActive(true);
			}
		}
	}

	//設定進度條
	private void setBarProgress(double cur)
	{
		// Level 4 has no next level to measure against, so the bar is left unchanged there.
		if (_curPage < PAGE_BOX_LEVEL_1 || _curPage >= PAGE_BOX_LEVEL_4)
			return;

		_curProgressLine.SetActive(false);

		double needPoint = _luckybox_data_xml.getNeedPoint;
		double nextNeedPoint = cs_xml_data.getInstance.getLuckyBox(_curPage + 1).getNeedPoint;
		// The bar spans this level's threshold to the next; with thresholds 1000 and 5000 and 3000
		// experience, cur becomes 2000 of 4000 and processing is 0.5.
		double count = nextNeedPoint - needPoint;
		cur -= needPoint;

		if (_playerBoxLv > _curPage)
		{
			_labCurProgress.text = string.Format("{0}/{0}", nextNeedPoint.ToString());
			_spCurProgress.fillAmount = 1.0f;
			_uiSpriteMultiLang.fillAmount = 1.0f;
		}
		else if (_playerBoxLv < _curPage)
		{
			_labCurProgress.text = "0 / " + count.ToString();
			_spCurProgress.fillAmount = 0.0f;
			_uiSpriteMultiLang.fillAmount = 0.0f;
		}
		else
		{
			_labCurProgress.text = string.Format("{0}/{1}", cur, count);
			double processing = cur / count;

			// Small nonzero progress is raised to 0.035 so it stays visible, and progress is
			// capped at 0.95, so the bar never looks full while still on the level.
			if(processing > 0 && processing < 0.035)
				processing = 0.035;

			if (processing > 0.95)
				processing = 0.95;

			_spCurProgress.fillAmount = (float)processing;
			_uiSpriteMultiLang.fillAmount = (float)processing;

			// Resize line.
			float lineYScale = 1.0f;
			// The marker line sits at width × processing, for example 200 on a 400-wide bar at
			// 0.5; a value of zero or below leaves it hidden.
			if (processing >= 0.035 && processing <= 0.99)
			{
				int width = _spCurProgress.gameObject.GetComponent<UIWidget>().width;

				_curProgressLine.SetActive(true);
				_curProgressLine.transform.localPosition = new Vector3((float)(width * processing), 1, 0);
			}

			if (processing >= 0.888)
			{
				// Near the end the line shrinks vertically; at 0.9 the scale is 1.5 - 0.01 × 14 =
				// 1.36, and at the 0.95 cap it is 0.66.
				lineYScale = (float)(1.5 - ((processing - 0.89) * 14));
			}

			_curProgressLine.transform.localScale = new Vector3(1.0f, lineYScale, 1.0f);
		}
	}

	//剩餘時間
	public void setRemainSec(int sec)
	{
		_remain_sec = sec;
		_isTimeOut = false;

		// 調整最前時間
		if (_remain_sec <= 0)
		{
			// The recursion with onDecSec stops quickly, because this side calls onDecSec only at
			// zero or below and onDecSec calls back only above zero.
			onDecSec();
		}

		_labTime.text = GMethod.getTimeFromSec(_remain_sec);
	}

	//Timer，需重呼叫1秒
	private void onDecSec()
	{
		if (_remain_sec > 0)
		{
			// 扣除當前秒數
			_remain_sec--;

			setRemainSec(_remain_sec);
		}
		else
		{
			// At zero the label shows text 9547 instead of a time.
			_labTime.text = cs_xml_data.getInstance.getStr(9547);
		}
	}
}
