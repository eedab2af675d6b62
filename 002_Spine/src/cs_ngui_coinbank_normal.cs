/*
 * Runs a coin-bank panel: it binds the panel's sprites, labels, buttons and particle effect, fills
 * them from the first entry of getCsCBManager.getCoinBankData, and plays HOTween animations for
 * opening, closing and breaking the bank. Click and notification handling comes in two sets: the
 * V_ overrides, and public v_ methods paired with setUiElement. The v_ set also closes the panel
 * from the close button, reruns init on a bank reply and resumes a break deferred while a web view
 * was open. init and updateData refresh the strings, digits and fill sprite. hitBroken locks those
 * refreshes with _isBroken while a timed sequence runs, then unlocks and refreshes at its end.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using LitJson;

public sealed class cs_ngui_coinbank_normal : cs_ngui_base
{
    private struct Icon
    {
        public string gameObjectName;
        public Transform transTexture;
        public UISprite spTexture; // 大豬的 icon
        public UISprite spMoneyTexture; // 小豬的 icon
    }

    private Icon _coinBank = new Icon();
    /// <summary>
    /// resetCoinAni puts each entry back to a fixed start pose; coinAni sends index 0 left and
    /// moves the other two down while tilting them, so the index order must match the bindings in
    /// V_Create.
    /// </summary>
    private Transform[] _transfCoinBankAni = new Transform[3]; // 0 大豬 1 小豬 2 錢幣

    private GameObject _panelMark;
    private GameObject _button_enter;
    private GameObject _button_x;
    private GameObject _coin_effect;

    #region 豬的錢晃動

    private enum SimpleMoneyLevel
    {
        NON,
        LOW,
        NORMAL,
        MAX
    }

    /// <summary>
    /// Set by checkNeedSimpleMoneyObj from the fill ratio; hitBroken picks its draining steps from
    /// it, and NON, which stays only when the fill sprite is missing, adds no draining step.
    /// </summary>
    private SimpleMoneyLevel m_MoneyLevel = SimpleMoneyLevel.NON;
    private Transform _transfBigCoinBank;

    #endregion

    #region Element

    private Transform _transfInfoBg;
    private UISprite _spSimpleMoney;
    private UILabel _lbl_PayMoney;
    private UILabel _lbl_MaxNumLabel;
    private UILabel _lbl_messageInfo;
    private UISprite _vipIcon;

    /// <summary>
    /// Sprite_0 to Sprite_12 under the Num node; setInfo writes one digit or comma per sprite
    /// starting from the last digit, so the 13 slots hold up to 10 digits with 3 commas.
    /// </summary>
    private UISprite[] _spCoinTex  = new UISprite[13];
    private cs_scroll_valueTexture _coinTextureAni;

    private string _sceneName = string.Empty;

    #endregion

    /// <summary>
    /// True from the start of hitBroken until finishBigCoinBankScaleHit, so updateData leaves the
    /// shown numbers alone while the break animation runs.
    /// </summary>
    private bool _isBroken = false;
    private delegate void delegateHitBrokenAfterWebClosed();

    /// <summary>
    /// Holds cbHitBrokenAfterWebClosed while a break waits for a web view to close; being non-null
    /// also makes a later hitBroken call play at once instead of deferring again.
    /// </summary>
    private delegateHitBrokenAfterWebClosed delegateHitBroken = null;

    /// <summary>
    /// Start lifetime in seconds given to the particle effect on narrow screens in V_Create.
    /// </summary>
    private float hSliderValue = 0.45f;

    public cs_ngui_coinbank_normal(string sceneName)
        : base(false, false)
    {
        _prefabName = "coinBank/tmp/panel_coinbank_view";
        _pixelPerfect = false;
        _sceneName = sceneName;

        attachObesrvCb(CommonObs.Instance);
    }

    protected override void V_Create()
    {
        /// 儲值
        _button_enter = bindGameObject("ScaleTarget/button_enter");
        /// 離開
        _button_x = bindGameObject("ScaleTarget/button_x");

        /// 大豬類
        _transfBigCoinBank = bindGameObject("ScaleTarget").GetComponent<Transform>();
        _coinTextureAni = bindGameObject("ScaleTarget/SpriteInfoBg/Num").GetComponent<cs_scroll_valueTexture>();
        for (int i = 0; i < _spCoinTex.Length; ++i)
        {
            _spCoinTex[i] = bindSprite("ScaleTarget/SpriteInfoBg/Num/Sprite_" + i);
        }

        _transfCoinBankAni[0] = bindGameObject("ScaleTarget/backgroundBack").GetComponent<Transform>();
        _transfCoinBankAni[1] = bindGameObject("ScaleTarget/background").GetComponent<Transform>();
        _transfCoinBankAni[2] = bindGameObject("ScaleTarget/ScaleMoney/SimpleMoney").GetComponent<Transform>();
        
        // 整體XY變化
        _transfInfoBg = bindGameObject("ScaleTarget/SpriteInfoBg").GetComponent<Transform>();
        _spSimpleMoney = bindSprite("ScaleTarget/ScaleMoney/SimpleMoney");
        _vipIcon = bindSprite("ScaleTarget/SpriteInfoBg/VipScale/VipIcon");
        _lbl_PayMoney = bindLabel("ScaleTarget/button_enter/Label");
        _lbl_MaxNumLabel = bindLabel("ScaleTarget/SpriteInfoBg/MaxNumLabel");
        _lbl_messageInfo = bindLabel("ScaleTarget/SpriteInfoBg/Label");
        _coin_effect = bindGameObject("Effect_particle").gameObject;
        // A render queue of 3100 sorts the particle material after materials in lower queues, such
        // as Unity's default transparent queue of 3000.
        _coin_effect.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.renderQueue = 3100;

        // Aspect ratios below 1.6 take this branch (4:3 is 1.33; 16:9 is 1.78 and skips it),
        // turning the effect and giving its particles a 0.45 s lifetime.
        if ((float)Screen.width / (float)Screen.height < 1.6) {
            _coin_effect.transform.localEulerAngles = new Vector3(300, 270, 90);
            ParticleSystem.MainModule _main = _coin_effect.GetComponent<ParticleSystem>().main;
            _main.startLifetime = hSliderValue;

        }

        _isBroken = false;

        init();
    }

    /// <summary>
    /// Any click counts as handled and returns true, even when the sender matches neither branch;
    /// the enter button queues a message whose argument list carries the current NowCoin.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.name.Equals(_coinBank.gameObjectName))
            {
                if (GameConfig.DEBUG) Debug.Log("小豬儲值");
                cs_main.getInstance.getCsIAP.requestCoinBankPayment(isAlert: true);
            }
            else if (e.fromGameObj.Equals(_button_enter))
            {
                double getCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
                ArrayList args = new ArrayList();
                args.Add(1);
                args.Add(7254);
                args.Add(true);
                args.Add(new object[] { getCoin });
                args.Add(0);

                cs_main.getInstance.getCsMM.addMessage(0, args, MsgUniqueType.NORMAL);
            }

            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case (int)COMMON_NOTIFY.ON_REPLY_COIN_BANK:
                    {
                        // args[0] is a result code; only 0 lets the text in args[1] replace the
                        // enter button's label, and any other code leaves the label unchanged.
                        int _code = (int)args[0];

                        if (_code == 0)
                        {
                            string getPlayerData = (string)args[1];

                            _lbl_PayMoney.text = getPlayerData;
                        }
                    }
                    break;

                case (int)cs_notify_event.ON_NET_SERVICE_ERROR:
                    break;
                case (int)cs_notify_event.ON_NET_AUTH_ERROR:
                    break;
                case (int)cs_notify_event.ON_NET_BROKEN:
                    break;
                case (int)cs_notify_event.ON_NET_AUTH_SUCCESS:
                    break;
                case (int)cs_notify_event.ON_NET_COMPLETE:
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

    #region Set Func

    /// <summary>
    /// Resets the look shown before a break: message text, both buttons on, the bank at full scale,
    /// the fill sprite and the VIP icon; it does not rewrite the digit sprites or the max label,
    /// which updateData does.
    /// </summary>
    private void init()
    {
        #region set Str

        string messageLabelStr = cs_xml_data.getInstance.getStr(7256);
        _lbl_messageInfo.text = messageLabelStr;

        #endregion

        /// 設定按鈕開啟
        _button_enter.SetActive(true);
        _button_x.SetActive(true);
        /// 設定coin位置
        _transfBigCoinBank.localScale = Vector3.one;
        /// 更改微撲滿的狀況
        checkNeedSimpleMoneyObj();
        updateVipTexture();
    }

    /// <summary>
    /// Example for 13335: the string has 5 digits, so one comma is needed and 6 sprites are
    /// enabled; the digits are stored reversed as 5,3,3,3,1 and slot 3 becomes the comma, giving
    /// 5,3,3,comma,3,1 from slot 0 up, which reads 13,335 from the top slot down.
    /// </summary>
    private void setInfo(double _payMoney)
    {
        if (_spCoinTex[0] == null)
            return;

        string _numStr = string.Empty + _payMoney;
        int _strLen = _numStr.Length;
        // One comma per full group of three digits, minus one when the length is an exact multiple
        // of three, since no comma goes in front: 6 digits give 1, 7 give 2.
        int _commaLen = _strLen / 3;
        if (_strLen % 3 == 0)
            _commaLen--;
        // Slots past the used count are hidden so a shorter number leaves no stale digits.
        for (int i = _spCoinTex.Length - 1; i >= 0; --i)
        {
            if (i >= _strLen + _commaLen)
                _spCoinTex[i].enabled = false;
            else
                _spCoinTex[i].enabled = true;
        }

        string[] _cache_ary = new string[_strLen];
        for (int i = 0; i < _strLen; ++i)
            _cache_ary[i] = _numStr.Substring(_strLen - i - 1, 1); // 1 3335 ==> 5, 3, 3, 3, 1
        int _cache_int = 0;
        int _cache_beforeeq_int = _strLen + _commaLen - 1;
        for (int i = 0; i < _strLen + _commaLen; ++i)
        {
            // Every fourth slot (3, 7, 11) is a comma unless it would be the final used slot;
            // _cache_int counts the commas placed so the digit index skips over them.
            if (i != 0 && ((i + 1) % 4 == 0 && i != _cache_beforeeq_int) )
            {
                _spCoinTex[i].spriteName = "coinbank_num_c";
                _cache_int += 1;
            }
            else
            {
                _spCoinTex[i].spriteName = "coinbank_num_" + _cache_ary[i - _cache_int];
            }
        }
    }
    /// <summary>
    /// Inserts commas walking from the right, so earlier insertions never shift the positions still
    /// to visit: 1000000 gets a comma at index 4, then at index 1, giving 1,000,000. The loop stops
    /// before index 0, so no leading comma appears.
    /// </summary>
    private void setMaxInfo(double _payMoney)
    {
        if (_spCoinTex[0] == null)
            return;

        string _numStr = string.Empty + _payMoney;
        int _strLen = _numStr.Length;
        int _count = 0;
        for (int i = _strLen - 1; i > 0; --i)
        {
            _count += 1;
            if (_count == 3)
            {
                _numStr = _numStr.Insert(i, ",");
                _count = 0;
            }
        }
        _lbl_MaxNumLabel.text = _numStr;
    }

    /// <summary>
    /// Unity's Instantiate names the copy with a "(Clone)" suffix, so after parenting it under the
    /// panel at zero offset and unit scale, the name is reset to the prefab's name.
    /// </summary>
    private void setNeedPrefab(string _path)
    {
        string _prefabPath = _path;
        GameObject _obj = GMethod.loadPrefab(_prefabPath);
        GameObject _newObj = UnityEngine.Object.Instantiate(_obj) as GameObject;
        _newObj.transform.parent = _panelGameObj.transform;
        _newObj.transform.localPosition = Vector3.zero;
        _newObj.transform.localScale = Vector3.one;
        _newObj.name = _obj.name;
    }
    #endregion


    #region Animation Call

    /// <summary>
    /// Refreshes the numbers, then grows the bank to full scale over 0.7 s; escape handling stays
    /// paused until finishBigCoinBankScale turns the buttons back on and resumes it.
    /// </summary>
    private void openBigCoinBank()
    {
        /// 設定storoage
        updateData();

        /// 開啟撲滿 設定動畫
        TweenParms _scaleParms = new TweenParms();
        _scaleParms.Prop("localScale", Vector3.one);
        _scaleParms.OnComplete(finishBigCoinBankScale);
        HOTween.To(_transfBigCoinBank, 0.7f, _scaleParms);

        EscapeManager.Instance.PauseHandle();
    }
    private void finishBigCoinBankScale()
    {
        _button_enter.SetActive(true);
        _button_x.SetActive(true);

        EscapeManager.Instance.ContinueHandle();
    }
    /// <summary>
    /// The buttons go off first so nothing can be clicked while the bank shrinks to zero over 0.5
    /// s; finishBigCoinBankScale2 then hides the panel.
    /// </summary>
    private void closeBigCoinBank()
    {
        _button_enter.SetActive(false);
        _button_x.SetActive(false);
        /// 關閉撲滿 設定動畫
        TweenParms _scaleParms = new TweenParms();
        _scaleParms.Prop("localScale", new Vector3(0, 0, 1));
        _scaleParms.OnComplete(finishBigCoinBankScale2);
        HOTween.To(_transfBigCoinBank, 0.5f, _scaleParms);
    }
    private void finishBigCoinBankScale2()
    {
        visible = false;
    }

    /// <summary>
    /// Collapses the bank at once rather than tweening it, and shows the fill sprite again, since
    /// coinAni4 hid it during the break.
    /// </summary>
    private void closeBigCoinBankHit()
    {
        /// 關閉撲滿
        _transfBigCoinBank.localScale = new Vector3(0, 0, 1);
        _spSimpleMoney.enabled = true;
    }
    /// <summary>
    /// Last step of the break: clearing _isBroken first lets updateData refresh the digits, and
    /// init then restores the scale, buttons and fill sprite.
    /// </summary>
    private void finishBigCoinBankScaleHit()
    {
        _isBroken = false;
        updateData();
        init();
    }

    /// 撲滿 打破時播放煙火
    private void playCoinEffect()
    {
        _coin_effect.SetActive(true);

        _coin_effect.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// The ratio NowCoin / UpLimitCoin picks the level: 500 of 1000 gives 0.5, which is NORMAL with
    /// sprite coinbank_3_b; above 0.66 is MAX and below 0.33 is LOW. A negative ratio is logged and
    /// treated as 0.30, so LOW. With an upper limit of zero, a positive count gives infinity and
    /// MAX, while a zero count gives NaN, which fails every comparison and lands in NORMAL.
    /// </summary>
    private void checkNeedSimpleMoneyObj()
    {
        double _getGold = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
        double _upLimitGold = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;

        if (_spSimpleMoney == null)
        {
            Debug.LogError("obj is not prepare !!!");
            return;
        }

        double _testGold = _getGold / _upLimitGold;
        if (_testGold < 0)
        {
            Debug.LogError("offset is error : " + _testGold);
            _testGold = 0.30f;
        }

        if (_testGold > 0.66f)
        {
            m_MoneyLevel = SimpleMoneyLevel.MAX;
            _spSimpleMoney.spriteName = "coinbank_3_c";
            _spSimpleMoney.MakePixelPerfect();
        }
        else if (_testGold < 0.33f)
        {
            m_MoneyLevel = SimpleMoneyLevel.LOW;
            _spSimpleMoney.spriteName = "coinbank_3_a";
            _spSimpleMoney.MakePixelPerfect();
        }
        else
        {
            m_MoneyLevel = SimpleMoneyLevel.NORMAL;
            _spSimpleMoney.spriteName = "coinbank_3_b";
            _spSimpleMoney.MakePixelPerfect();
        }
    }


    #region 錢出來的動畫

    /// <summary>
    /// All four tweens start together and last 1 s: the back piece slides left to x -880, while the
    /// front piece, the fill sprite and the info panel move and tilt to 330 degrees about z.
    /// </summary>
    private void coinAni()
    {
        TweenParms _transPosParms = new TweenParms();
        TweenParms _transPosParms1 = new TweenParms();
        TweenParms _transPosParms2 = new TweenParms();
        TweenParms _transPosParms3 = new TweenParms();

        _transPosParms.Prop("localPosition", new Vector3(-880f, -14f, 0));
        _transPosParms1.Prop("localPosition", new Vector3(150f, -150, 0f));
        _transPosParms1.Prop("localRotation", Quaternion.Euler(0f, 0f, 330f));
        _transPosParms2.Prop("localPosition", new Vector3(80f, -335f, 0f));
        _transPosParms2.Prop("localRotation", Quaternion.Euler(0f, 0f, 330f));
        _transPosParms3.Prop("localPosition", new Vector3(150f, -150, 0f));
        _transPosParms3.Prop("localRotation", Quaternion.Euler(0f, 0f, 330f));
        HOTween.To(_transfCoinBankAni[0], 1f, _transPosParms);
        HOTween.To(_transfCoinBankAni[1], 1f, _transPosParms1);
        HOTween.To(_transfCoinBankAni[2], 1f, _transPosParms2);
        HOTween.To(_transfInfoBg, 1f, _transPosParms3);
    }

    /// <summary>
    /// coinAni2, coinAni3 and coinAni4 step the fill sprite down: first to coinbank_3_b, then to
    /// coinbank_3_a, then hidden. hitBroken starts at whichever step matches m_MoneyLevel.
    /// </summary>
    private void coinAni2()
    {
        _spSimpleMoney.spriteName = "coinbank_3_b";
        _spSimpleMoney.MakePixelPerfect();
    }
    private void coinAni3()
    {
        _spSimpleMoney.spriteName = "coinbank_3_a";
        _spSimpleMoney.MakePixelPerfect();
    }
    private void coinAni4()
    {
        _spSimpleMoney.enabled = false;
    }

    #region 錢掉右邊出來的動畫

    /// <summary>
    /// Drops the front piece, the fill sprite and the info panel 550 units below wherever coinAni
    /// left them, over 1 s; the back piece stays where it is.
    /// </summary>
    private void finishCoinAni()
    {
        TweenParms _transPosParms = new TweenParms();
        TweenParms _transPosParms1 = new TweenParms();
        TweenParms _transPosParms2 = new TweenParms();

        Vector3 _transPos = new Vector3(_transfCoinBankAni[1].localPosition.x, _transfCoinBankAni[1].localPosition.y - 550, _transfCoinBankAni[1].localPosition.z);

        Vector3 _transPos1 = new Vector3(_transfCoinBankAni[2].localPosition.x, _transfCoinBankAni[2].localPosition.y - 550f, _transfCoinBankAni[2].localPosition.z);

        Vector3 _transPos2 = new Vector3(_transfInfoBg.localPosition.x, _transfInfoBg.localPosition.y - 550f, _transfInfoBg.localPosition.z);

        _transPosParms.Prop("localPosition", _transPos);

        _transPosParms1.Prop("localPosition", _transPos1);

        _transPosParms2.Prop("localPosition", _transPos2);

        HOTween.To(_transfCoinBankAni[1], 1f, _transPosParms);
        HOTween.To(_transfCoinBankAni[2], 1f, _transPosParms1);
        HOTween.To(_transfInfoBg, 1f, _transPosParms2);
    }
    #endregion
    #region 錢出來後的動畫歸定位
    /// <summary>
    /// Fixed start poses that undo coinAni and finishCoinAni; they must match the prefab layout, or
    /// the next break starts from a shifted place.
    /// </summary>
    private void resetCoinAni()
    {
        _transfCoinBankAni[0].localPosition = new Vector3(-352f, -14f, 0f);
        _transfCoinBankAni[0].localRotation = Quaternion.Euler(0f, 0f, 0f);

        _transfCoinBankAni[1].localPosition = new Vector3(0.5f, -14f, 0f);
        _transfCoinBankAni[1].localRotation = Quaternion.Euler(0f, 0f, 0f);

        _transfCoinBankAni[2].localPosition = new Vector3(60f, -254f, 0f);
        _transfCoinBankAni[2].localRotation = Quaternion.Euler(0f, 0f, 0f);

        _transfInfoBg.localPosition = new Vector3(0f, 0f, 0f);
        _transfInfoBg.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
    #endregion

    private void openSetButton()
    {
        _button_enter.SetActive(true);
        _button_x.SetActive(true);
    }
    #endregion

    #endregion


    #region PUBLIC CALL

    /// <summary>
    /// Skipped while a break is running, so the digits keep the pre-break amount until
    /// finishBigCoinBankScaleHit unlocks and calls this again.
    /// </summary>
    public void updateData()
    {
        if (_isBroken == false)
        {
            double _money = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
            double _limitMoney = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;
            setInfo(_money);
            setMaxInfo(_limitMoney);
            checkNeedSimpleMoneyObj();
        }
    }
    #region 未來會取消的

    public void setCoinMoney(string _coin)
    {
        if (GameConfig.DEBUG) Debug.Log("撲滿內的錢: " + _coin);
    }
    /// <summary>
    /// Reads the player's VIP level and shows the icon that DefVIP.IconName returns for it.
    /// </summary>
    public void updateVipTexture()
    {
        int tmpVipLV = cs_player_self_data.getInstance.vip_level;
        _vipIcon.spriteName = DefVIP.IconName(tmpVipLV);
    }
    #endregion

    #region 依類別撥放動畫 && callback 設定

    /// <summary>
    /// Plays the break once. If a web view is open and nothing is queued yet, it only stores a
    /// callback, which the web view's closing runs once, and returns.
    /// </summary>
    public void hitBroken()
    {
        // Deferral covers only the first call: once a callback is queued, a repeat call while the
        // web view is still open plays straight away.
        if (cs_main.getInstance.getCsWS.WebViewExist() && null == delegateHitBroken)
        {
            hitBrokenAfterWebClosed();
            return;
        }

        if (GameConfig.DEBUG) Debug.Log("作打破撲滿動畫...");
        /// 鎖定動作
        _isBroken = true;
        _button_enter.SetActive(false);
        _button_x.SetActive(false);

        /// 重點是另幾個  這個則是動畫與 畫面
        double _getGold = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
        _coinTextureAni.playScrollTexture(_getGold, 5);

        // With AutoKill the sequence is disposed of after one play. Timeline: coinAni at 0 s and
        // the effect at 1 s. Each level's steps then reach coinAni4 at 3.5 s (MAX at 2, 3 and 3.5;
        // NORMAL at 3 and 3.5; LOW at 3.5). finishCoinAni runs at 4.5 s, the collapse and reset at
        // 5.7 s, and the unlock at 6.2 s. NON has no steps, so finishCoinAni comes at 2 s.
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill());

        _seq.AppendCallback(coinAni);
        _seq.AppendInterval(1f);

        _seq.AppendCallback(playCoinEffect);

        if (m_MoneyLevel == SimpleMoneyLevel.MAX)
        {
            _seq.AppendInterval(1f);
            _seq.AppendCallback(coinAni2);

            _seq.AppendInterval(1f);
            _seq.AppendCallback(coinAni3);

            _seq.AppendInterval(0.5f);
            _seq.AppendCallback(coinAni4);
        }
        else if (m_MoneyLevel == SimpleMoneyLevel.NORMAL)
        {
            _seq.AppendInterval(2f);
            _seq.AppendCallback(coinAni3);

            _seq.AppendInterval(0.5f);
            _seq.AppendCallback(coinAni4);
        }
        else if (m_MoneyLevel == SimpleMoneyLevel.LOW)
        {
            _seq.AppendInterval(2.5f);
            _seq.AppendCallback(coinAni4);
        }

        _seq.AppendInterval(1f);
        _seq.AppendCallback(finishCoinAni);

        _seq.AppendInterval(1.2f);
        // The collapse comes before resetCoinAni, so the pieces snap back while the bank is at
        // zero scale and out of sight.
        _seq.AppendCallback(closeBigCoinBankHit);
        _seq.AppendCallback(resetCoinAni);
        _seq.AppendInterval(0.5f);
        _seq.AppendCallback(finishBigCoinBankScaleHit);
        _seq.Play();
    }

	/// <summary>
	/// Starts the shrinking close and unregisters from EscapeManager right away, not when the tween
	/// finishes.
	/// </summary>
	public override void EscapeHandle()
	{
		closeBigCoinBank();
		EscapeManager.Instance.Unregister (this);
	}

    public void changeTexture(string _texID)
    {
        if (GameConfig.DEBUG) Debug.Log("根據VIP等級來決定撲滿顯示的ICON: " + _texID);
    }

    /// <summary>
    /// Clears the delegate before calling hitBroken so that call can play or defer anew; if the
    /// panel is hidden, the pending break is dropped.
    /// </summary>
    private void cbHitBrokenAfterWebClosed()
    {
        if (GameConfig.DEBUG) Debug.LogWarning("~~~~~ cbHitBrokenAfterWebClosed ");
        delegateHitBroken = null;
        
        if (visible)
        {
            hitBroken();
        }
    }

    private void hitBrokenAfterWebClosed()
    {
        if (GameConfig.DEBUG) Debug.LogWarning("~~~~~ hitBrokenAfterWebClosed ");

        delegateHitBroken = new delegateHitBrokenAfterWebClosed(cbHitBrokenAfterWebClosed);
    }

    /// <summary>
    /// Hides every child of t, including the coinbank child, then reactivates just that child as
    /// the panel and runs V_Create so the bindings and init are done on it.
    /// </summary>
    public void setUiElement(Transform t)
    {
        int count = t.childCount;

        for (int i = 0; i < count; i++) {
            t.transform.GetChild(i).gameObject.SetActive(false);
        }

        _panelGameObj = t.Find("coinbank").gameObject;

        _panelGameObj.SetActive(true);

        V_Create();
    }

    /// <summary>
    /// Public twin of V_OnNguiWndEvent for a panel attached through setUiElement: the enter message
    /// gets a sixth argument, and the close button just deactivates the panel with no tween.
    /// </summary>
    public void v_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.name.Equals(_coinBank.gameObjectName))
            {
                if (GameConfig.DEBUG) Debug.Log("小豬儲值");
                cs_main.getInstance.getCsIAP.requestCoinBankPayment(isAlert: true);
            }
            else if (e.fromGameObj.Equals(_button_enter))
            {
                double getCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
                ArrayList args = new ArrayList();
                args.Add(1);
                args.Add(7254);
                args.Add(true);
                args.Add(new object[] { getCoin });
                args.Add(0);
                args.Add(12007);

                cs_main.getInstance.getCsMM.addMessage(0, args, MsgUniqueType.NORMAL);
            }
            else if(e.fromGameObj.Equals(_button_x)) {
                CloseCoinBank();
            }
        }
    }

    /// <summary>
    /// Here args[0] is itself a list holding the code and the label text, and init runs after every
    /// bank reply, whatever the code.
    /// </summary>
    public void v_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case (int)COMMON_NOTIFY.ON_REPLY_COIN_BANK:
                    {
                        ArrayList temp = (ArrayList)args[0];
                        int _code = (int)temp[0];

                        if (_code == 0)
                        {
                            string getPlayerData = (string)temp[1];

                            _lbl_PayMoney.text = getPlayerData;
                        }

                        init();
                    }
                    break;

                // Fires the stored callback if hitBroken deferred a break; the callback clears the
                // field itself.
                case CommonObs.NotifyKind_Webview_Closed:
                    if (delegateHitBroken != null)
                    {
                        delegateHitBroken();
                    }
                    break;

                case (int)cs_notify_event.ON_NET_SERVICE_ERROR:
                    break;
                case (int)cs_notify_event.ON_NET_AUTH_ERROR:
                    break;
                case (int)cs_notify_event.ON_NET_BROKEN:
                    break;
                case (int)cs_notify_event.ON_NET_AUTH_SUCCESS:
                    break;
                case (int)cs_notify_event.ON_NET_COMPLETE:
                    break;
            }
        }
    }

    /// <summary>
    /// Deactivates the panel at once, unlike closeBigCoinBank, which tweens the bank down and then
    /// sets visible.
    /// </summary>
    private void CloseCoinBank() {
        _panelGameObj.SetActive(false);
    }

    #endregion

    #endregion



}
