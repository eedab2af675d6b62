/*
 * Shows a bonus-game info panel that slides in, waits for the slide to end, and then routes clicks
 * on its start, close, share or custom buttons to delegates the caller assigns. The constructor
 * picks the prefab path from the current bet's slot data. V_Create moves the number label under an
 * extra panel. SetInfoStyle must attach the caller's info box and button backgrounds before
 * SetStartInfo, SetEndInfo or SetCustomInfo switch which texts and backgrounds are active. The
 * click handler reads those active flags to choose its action, and isAnimFinish blocks all clicks
 * until onAnimFinish runs.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections.Generic;

public class cs_ngui_bonusGame_info : cs_ngui_base
{
	protected GameObject _buttonAnchor;
	protected GameObject _button;
	protected GameObject _buttonShare;
	protected GameObject _button_Start_Bg;
	protected GameObject _button_Close_Bg;
	protected GameObject _button_Share_Bg;
	/// <summary>
	/// Stays null unless SetInfoStyle gets a custom list, and the null checks below rely on that.
	/// Entry i pairs with entry i of _Text_Custom in SetCustomInfo.
	/// </summary>
	protected List<GameObject> _button_Custom_Bg;
	protected GameObject _Text_Start;
	protected GameObject _Text_Close;
	protected List<GameObject> _Text_Custom;
	protected GameObject _info;
	protected GameObject _role;
	protected UILabel _textLabel;
	protected UILabel _titleLabel;
	protected UILabel _numLabel;
	protected UIPanel _uipanel;
	protected TweenPosition[] _tps;
    public DelegatePlay delegatePlay;
    public DelegateClose delegateClose;
    public DelegateCostom delegateCostom;
	public DelegateStopSkipPlay delegateStopSkipPlay;
	public DelegateStopSkipEnd delegateStopSkipEnd;
	
	/// <summary>
	/// False from the start of the slide-in until onAnimFinish. While it is false, clicks return
	/// false and do nothing.
	/// </summary>
	protected bool isAnimFinish = false;
    protected bool isShowAnim = true;
    /// <summary>
    /// Set after the first visible show has checked the info box's mesh renderers, so that check
    /// runs once.
    /// </summary>
    protected bool isRenderQueueAdjusted = false;
	
	public cs_ngui_bonusGame_info(): base( false, false, null)
    {
		_prefabName = "bonusGame/panel_bonusGame_info";
        // The slot lookup is skipped without cs_main, which keeps the default path. Bonus game
        // type 2 selects the simplified prefab.
        if (cs_main.getInstance != null)
        {
            int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            int slotID = cs_xml_data.getInstance.getSlotID(betID);
            if (cs_xml_data.getInstance.getSlotData(slotID).getBonusGameType == 2)
            {
                _prefabName = "bonusGame/panel_SimplifyBonusGame_info";
            }
        }
		_pixelPerfect = false;
	}

    protected override void V_Create() 
    {
        _numLabel = _panelGameObj.transform.Find("NumLabel").GetComponent<UILabel>();
        _buttonAnchor = _panelGameObj.transform.Find("ButtonAnchor").gameObject;
        _button = _buttonAnchor.transform.Find("Button").gameObject;
        _buttonShare = _panelGameObj.transform.Find("ButtonShare").gameObject;
		_uipanel = _panelGameObj.GetComponent<UIPanel>();

        // Moves _numLabel under a new child with its own UIPanel. That panel is one depth above
        // this one and uses an explicit render queue, so the label draws in its own queue instead
        // of the main panel's.
        GameObject hackObj = new GameObject("sm2_ngui_hack");
        hackObj.transform.parent = _numLabel.transform.parent;
        hackObj.transform.localScale = Vector3.one;
        hackObj.layer = 30;
        UIPanel hackPanel = hackObj.AddComponent<UIPanel>();
        hackPanel.depth = _panelGameObj.GetComponent<UIPanel>().depth + 1;
        hackPanel.renderQueue = UIPanel.RenderQueue.Explicit;
        hackPanel.startingRenderQueue = _panelGameObj.GetComponent<UIPanel>().startingRenderQueue + (int)DefNguiOrder.BONUS_GAME_INFO * -1 + 100;
        _numLabel.transform.parent = hackObj.transform;
        _numLabel.fontSize = 64;
        _numLabel.transform.localScale = new Vector3(1f, 1f, 1f);
        _numLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        _numLabel.effectDistance = new Vector2(3f, 3f);

        setOrder(DefNguiOrder.BONUS_GAME_INFO);
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
		if (e.evnetType == NguiEventType.onClick)
        {
			if(!isAnimFinish)
				return false;
            // Share flow: without a login the panel just closes. With publish permission it posts
            // and closes. Otherwise it asks for a login with publish permission and leaves the
            // panel open.
            if (e.fromGameObj.Equals(_buttonShare))
            {
                cs_game_social social = cs_main.getInstance.getCsGs;
                if (!social.isFacebookLogin())
                {
                    clearBonusGameInfo();
                    return true;
                }
                if (social.checkPublishPermissions())
                {
                    social.postImageToSN();
                    clearBonusGameInfo();
                }
                else
                {
                    social.LogInWithPublishPermissions();
                }
                return true;
            }
			else if (_button_Start_Bg.activeSelf)
            {
				// The branches from here on pick the action by which background is active, not by
				// which object was clicked. Stop-skip-play runs before play, and neither delegate
				// is null-checked, so both must be assigned.
				visible = false;
				delegateStopSkipPlay();
                delegatePlay();
                return true;
            }
            else if (_button_Close_Bg.activeSelf)
            {
                clearBonusGameInfo();
                return true;
            }
            else if (_button_Custom_Bg != null)
            {
                // The first active custom background sets the index passed to delegateCostom,
                // which matches the i given to SetCustomInfo.
                for (int i = 0; i < _button_Custom_Bg.Count; i++)
                {
                    if (_button_Custom_Bg[i].activeSelf)
                    {
						visible = false;
                        delegateCostom(i);
                        return true;
                    }
                }
            }
        }
        return false;
    }

	protected override void V_postVisible(bool isVisible)
	{
        // With the animation turned off by IsShowInfoAnim(false), a show waits 0.1 s and then
        // calls onAnimFinish. No slide and no render queue check happen in this case.
        if (!isShowAnim)
        {
            if (isVisible)
            {
				Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms());
				sequence.AppendInterval(0.1f);
				sequence.AppendCallback(onAnimFinish);
				sequence.Play();
			}
			_panelGameObj.SetActive(isVisible);
			return;
        }
		if (isVisible && _info != null)
		{
            if (!isRenderQueueAdjusted)
            {
                // A mesh renderer under the info box whose queue is at or below the panel's
                // starting queue is re-queued through SM2AdjustRenderQueue. Renderers already
                // above that queue are left alone.
                MeshRenderer[] mrList = _info.GetComponentsInChildren<MeshRenderer>(true);
                if (mrList.Length > 0)
                {
                    for (int i = 0; i < mrList.Length; i++)
                    {
                        MeshRenderer mr = mrList[i];
                        if(mr.material.renderQueue <= _uipanel.startingRenderQueue)
                        {
                            Debug.LogWarning("auto adjust " + mr.gameObject.name + "'s renderer queue to " + 1);//取0會出現黑色背景
                            GMethod.SM2AdjustRenderQueue(mr.gameObject, DefNguiOrder.BONUS_GAME_INFO, 1);
                        }
                    }
                }
                isRenderQueueAdjusted = true;
            }
			#region 說明框彈回來的動作
            float _x = _panelGameObj.transform.localPosition.x;
            float _z = _panelGameObj.transform.localPosition.z;
			// The panel starts at y 1000, keeping x and z. It moves to -40 in 0.4 s, up to 50 in
			// 0.15 s and back to 0 in 0.2 s. That is 0.75 s in all before the last tween calls
			// onAnimFinish.
			_panelGameObj.transform.localPosition = new Vector3(_x, 1000f, _z);
			
			Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new SequenceParms());
			//先進去
			Tweener seq1 = HOTween.To(
				_panelGameObj.transform, 
				0.4f, 
				new TweenParms()
				.Prop("localPosition", new Vector3(_x, -40f, _z))
				.Ease(EaseType.Linear)
			);
			//再稍微拉出來
			Tweener seq2 = HOTween.To(
				_panelGameObj.transform,
				0.15f, 
				new TweenParms()
				.Prop("localPosition", new Vector3(_x, 50f, _z))
				.Ease(EaseType.Linear)
			);
			//再定位在正確的位子上
			Tweener seq3 = HOTween.To(
				_panelGameObj.transform,
				0.2f,
				new TweenParms()
				.Prop("localPosition", new Vector3(_x, 0f, _z))
				.Ease(EaseType.Linear)
				.OnComplete(onAnimFinish)
			);
			sequence.Append(seq1);
			sequence.Append(seq2);
			sequence.Append(seq3);
			sequence.Play();
			// Cleared right after Play. The completion callback fires only when the tweens end, so
			// clicks stay locked for the whole slide.
			isAnimFinish = false;
			#endregion
		}
		_panelGameObj.SetActive(isVisible);
	}
	
    protected override void V_Destroy()
    {
	}
	
	private void onAnimFinish()
	{
        // Share is active only after SetEndInfo, or after SetCustomInfo with showShare, so
        // screenPostImage runs only in those cases, after the panel has settled.
        if (_buttonShare.activeSelf)
        {
            cs_main.getInstance.getCsGs.screenPostImage();
        }
		isAnimFinish = true;
	}
    /// <summary>
    /// 設置說明框樣式
    /// </summary>
    /// <param name="NGUI_Info">說明框Transform</param>
    /// <param name="NGUI_Btn_Start_Bg">選擇型按鈕</param>
    /// <param name="NGUI_Btn_Close_Bg">關閉型按鈕</param>
    /// <param name="NGUI_Btn_Share_Bg">分享按鈕</param>
    /// <param name="NGUI_Btn_Custom_Bg">客製自訂義文字按鈕(可為null)</param>
    public virtual void SetInfoStyle(Transform NGUI_Info, Transform NGUI_Btn_Start_Bg, Transform NGUI_Btn_Close_Bg, Transform NGUI_Btn_Share_Bg, List<Transform> NGUI_Btn_Custom_Bg)
    {
        // All four transforms are required. If any is null, it logs, calls Debug.Break and returns
        // with no fields set.
        if (NGUI_Info == null || NGUI_Btn_Start_Bg == null || NGUI_Btn_Close_Bg == null || NGUI_Btn_Share_Bg == null)
        {
            Debug.LogError("說明框初始化失敗");
            Debug.Break();
            return;
        }
        _info = NGUI_Info.gameObject;
        _info.transform.parent = _panelGameObj.transform;
        // The info box goes under the panel at (0, 42, -10). The SM2AdjustRenderQueue calls below
        // pass 0 for the box, 1 for the start and close texts, 2 for custom texts, 5 for the three
        // button backgrounds and 1 for custom backgrounds.
        _info.transform.localPosition = new Vector3(0, 42, -10);
        _info.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_info, DefNguiOrder.BONUS_GAME_INFO, 0);

        _Text_Start = _info.transform.Find("Start_Text").gameObject;
        GMethod.SM2AdjustRenderQueue(_Text_Start, DefNguiOrder.BONUS_GAME_INFO, 1);
        _Text_Close = _info.transform.Find("Close_Text").gameObject;
        GMethod.SM2AdjustRenderQueue(_Text_Close, DefNguiOrder.BONUS_GAME_INFO, 1);

        Transform custom;
        int i = 0;
        _Text_Custom = new List<GameObject>();
        // Probes Custom0_Text, Custom1_Text and so on, and stops at the first missing name. With
        // only Custom0 and Custom2 present, only Custom0 is collected.
        do
        {
            custom = _info.transform.Find(string.Format("Custom{0}_Text", i));
            if (custom != null)
            {
                GMethod.SM2AdjustRenderQueue(custom.gameObject, DefNguiOrder.BONUS_GAME_INFO, 2);
                _Text_Custom.Add(custom.gameObject);
                i++;
            }
        }
        while (custom != null);

        _button_Start_Bg = NGUI_Btn_Start_Bg.gameObject;
        _button_Start_Bg.transform.parent = _button.transform;
        _button_Start_Bg.transform.localPosition = Vector3.zero;
        _button_Start_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Start_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        _button_Close_Bg = NGUI_Btn_Close_Bg.gameObject;
        _button_Close_Bg.transform.parent = _button.transform;
        _button_Close_Bg.transform.localPosition = Vector3.zero;
        _button_Close_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Close_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        _button_Share_Bg = NGUI_Btn_Share_Bg.gameObject;
        _button_Share_Bg.transform.parent = _buttonShare.transform;
        _button_Share_Bg.transform.localPosition = Vector3.zero;
        _button_Share_Bg.transform.localScale = Vector3.one;
        GMethod.SM2AdjustRenderQueue(_button_Share_Bg, DefNguiOrder.BONUS_GAME_INFO, 5);

        // The loop reuses i, resetting it to 0.
        if (NGUI_Btn_Custom_Bg != null)
        {
            _button_Custom_Bg = new List<GameObject>();
            for (i = 0; i < NGUI_Btn_Custom_Bg.Count; i++)
            {
                _button_Custom_Bg.Add(NGUI_Btn_Custom_Bg[i].gameObject);
                _button_Custom_Bg[i].transform.parent = _button.transform;
                _button_Custom_Bg[i].transform.localPosition = Vector3.zero;
                _button_Custom_Bg[i].transform.localScale = Vector3.one;
                GMethod.SM2AdjustRenderQueue(_button_Custom_Bg[i], DefNguiOrder.BONUS_GAME_INFO, 1);
            }
        }
    }
    /// <summary>
    /// 設置開始資訊
    /// </summary>
    public virtual void SetStartInfo()
    {
        // Only the start text and background show. The anchor is centred at x 0 and share is
        // hidden, so a click takes the play path.
        UnactiveCustom();
        _Text_Start.SetActive(true);
        _Text_Close.SetActive(false);

        _numLabel.gameObject.SetActive(false);
        _button_Start_Bg.SetActive(true);
        _button_Close_Bg.SetActive(false);
        _buttonAnchor.transform.localPosition = new Vector3(0, _buttonAnchor.transform.localPosition.y, _buttonAnchor.transform.localPosition.z);
        _buttonShare.SetActive(false);
    }
    /// <summary>
    /// 設置結算龍珠資訊
    /// </summary>
    /// <param name="playerGotScore">玩家龍珠得分</param>
    /// <param name="playerBet">押大注</param>
    public virtual void SetEndInfo(int playerGotScore, int playerBet)
    {
        // The product is computed as long so it can pass the int limit: 100000 x 50000 gives
        // 5000000000, above 2147483647.
        _numLabel.text = GMethod.conversionCashPoint(playerGotScore.ToString(), 3, ",") + " x " + GMethod.conversionCashPoint(playerBet.ToString(), 3, ",") + " = " + GMethod.conversionCashPoint(((long)playerGotScore * playerBet).ToString(), 3, ",");
        UnactiveCustom();
        _Text_Start.SetActive(false);
        _Text_Close.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _button_Start_Bg.SetActive(false);
        _button_Close_Bg.SetActive(true);
        // The anchor mirrors the share button's x and takes its y and z. With share at x 120, the
        // main button sits at -120.
        _buttonAnchor.transform.localPosition = new Vector3(-_buttonShare.transform.localPosition.x, _buttonShare.transform.localPosition.y, _buttonShare.transform.localPosition.z);
        _buttonShare.SetActive(true);
    }
    /// <summary>
    /// 設置自訂義資訊
    /// </summary>
    /// <param name="i">自訂義死按鈕編號</param>
    public void SetCustomInfo(int i, bool showShare = false)
    {
        // i must be a valid index of both custom lists. _Text_Custom is never null once
        // SetInfoStyle has run.
        UnactiveCustom();
        _Text_Start.SetActive(false);
        _Text_Close.SetActive(false);
        _numLabel.gameObject.SetActive(false);
        _button_Start_Bg.SetActive(false);
        _button_Close_Bg.SetActive(false);
        if (_Text_Custom != null)
        {
            _Text_Custom[i].SetActive(true);
        }
        if (_button_Custom_Bg != null)
        {
            _button_Custom_Bg[i].SetActive(true);
        }
        if (showShare)
        {
            _buttonAnchor.transform.localPosition = new Vector3(-_buttonShare.transform.localPosition.x, _buttonShare.transform.localPosition.y, _buttonShare.transform.localPosition.z);
            _buttonShare.SetActive(true);
        }
        else
        {
            _buttonAnchor.transform.localPosition = new Vector3(0, _buttonAnchor.transform.localPosition.y, _buttonAnchor.transform.localPosition.z);
            _buttonShare.SetActive(false);
        }
    }
    /// <summary>
    /// 設置額外顯示的文字
    /// </summary>
    /// <param name="str">想要設的字</param>
    public void SetNumLabel(string str)
    {
        _numLabel.text = str;
        // Shows the label with the given text and re-queues it with the value 2 each time it is
        // called.
        GMethod.SM2AdjustRenderQueue(_numLabel.gameObject, DefNguiOrder.BONUS_GAME_INFO, 2);
        _numLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each setter calls this first, so a previous custom choice does not stay active.
    /// </summary>
    private void UnactiveCustom()
    {
        if (_Text_Custom != null)
        {
            for (int i = 0; i < _Text_Custom.Count; i++)
            {
                _Text_Custom[i].SetActive(false);
            }
        }
        if (_button_Custom_Bg != null)
        {
            for (int i = 0; i < _button_Custom_Bg.Count; i++)
            {
                _button_Custom_Bg[i].SetActive(false);
            }
        }
    }
	
	public void clearBonusGameInfo()
	{
		visible = false;
        // The panel is hidden before delegateClose runs. That delegate is not null-checked.
        delegateClose();
	}
    /// <summary>
    /// 調整說明框「結算文字」的字型與Size，預設與注碼數字相同(因為注碼數字本來就有兩種)
    /// </summary>
    /// <param name="LabelFont">_chip_num_highlight_34相等於FONT_L，_chip_num_normal_34相等於FONT_S</param>
    /// <param name="FontSize">預設34</param>
	public void SetNumLabelType(UIFont LabelFont, int FontSize)
	{
		_numLabel.bitmapFont = LabelFont;
		_numLabel.fontSize = FontSize;
	}
    public void IsShowInfoAnim(bool isShow)
    {
        isShowAnim = isShow;
    }

    public delegate void DelegateClose();

    public delegate void DelegateCostom(int i);

    public delegate void DelegatePlay();

	public delegate void DelegateStopSkipEnd();

	public delegate void DelegateStopSkipPlay();
}
