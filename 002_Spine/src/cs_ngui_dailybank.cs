/*
 * Drives a daily-reward panel: server notifications fill it with a countdown, a purchase state,
 * seven reward amounts and a per-day claim state. Notify 1042 stores these values and calls
 * initData, which fills the labels and buttons. initData then either opens the panel or, when
 * nothing has been bought yet, asks IAP for payment info and waits for notify 1044 to open it with
 * the price. A frame-driven counter decrements remain_sec once per 1/mFPS seconds. Clicks on the
 * buy button start a purchase, and clicks on a day button send a claim action with that day's
 * index.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_dailybank : cs_ngui_base, IClosePurchaseFunc {

    /// <summary>
    /// Only while this is true does FixedUpdate advance the countdown; initData turns it on only
    /// when cBuyState is 0.
    /// </summary>
    protected bool  mLoop = false;      // is Loop
    protected float mDelta = 0;         // delta time
    /// <summary>
    /// Countdown ticks per second; with 1 the step is 1.0s, and 0 or less stops FixedUpdate from
    /// ticking.
    /// </summary>
    protected int   mFPS = 1;           // fps setting

    private uint dwTime = 0;
    private int nShowID = -1;
    private int cBuyState = -1;
    private int nPlayerVipLevel = 0;

    private UILabel[] _lbl_common_text = new UILabel[3];
    private GameObject _btn_x = null;

    private UISprite _sp_vipTexture = null;
    private UILabel _lbl_vipBonus = null;
    private UILabel _lbl_vipBonusCoin = null;
    private UILabel _lbl_timeText = null;

    private UILabel[] _lbl_day = new UILabel[6];
    private UILabel[] _lbl_dailyCoin = new UILabel[7];
    private UILabel[] _lbl_get = new UILabel[7];
    private GameObject[] _go_get = new GameObject[7];
    private GameObject[] _coin_effect = new GameObject[7];
    /// <summary>
    /// One state per target button, replaced wholesale by notify 1042; setLanguage reads indices 0
    /// to 6, so the incoming array needs at least seven entries.
    /// </summary>
    private int[] wState = new int[7];

    private UILabel _lbl_buyNow = null;
   
    private UILabel _lbl_arrive = null;
    private UILabel _lbl_title = null;
    private UILabel _lbl_timeTitle = null;
    
    private int remain_sec = 0;
    /// <summary>
    /// Index of the last day button clicked, used by initData to choose which coin effect to play
    /// after a refresh.
    /// </summary>
    private int pushBtnKey = 0;

    private UILabel _lbl_buy_money = null;
    private GameObject _go_buy = null;
    public cs_ngui_dailybank()
        : base(false, false)
    {
        _prefabName = "activity/dailybank/panel_activity_dailybank";
        _pixelPerfect = false;

        // Attaches this panel as an observer of CommonObs.Instance.
        attachObesrvCb(CommonObs.Instance);
    }
    // update for per frame
    public void FixedUpdate()
    {
        if ((mLoop == true) && (mFPS > 0))
        {
            // Accumulates elapsed time; e.g. with mFPS 1 and steps of 0.3s, the fourth call
            // reaches 1.2, ticks once and keeps the 0.2 remainder.
            mDelta += Time.deltaTime;

            float deltaTime = 1.0f / mFPS;
            if (deltaTime <= mDelta)
            {
                mDelta = (deltaTime > 0) ? mDelta - deltaTime : 0;
                onDecSec();
            }
        }
    }
    protected override void V_Create()
    {
        _btn_x = bindGameObject("button_x");

        _sp_vipTexture = bindSprite("sprite_vipIcon");
        _lbl_vipBonus = bindLabel("vip_bonus_title");
        _lbl_vipBonusCoin = bindLabel("vip_bonus_title/vip_bonus");
        _lbl_timeText = bindLabel("time_text");

        for (int i = 0; i < _lbl_dailyCoin.Length; ++i)
        {
            _lbl_dailyCoin[i] = bindLabel("content/target_" + i + "/money");
            _lbl_get[i] = bindLabel("content/target_" + i + "/button/label");
            _go_get[i] = bindGameObject("content/target_" + i + "/button");
            // Each target button is expected to have an Effect_particle child; Find returning null
            // makes the .gameObject access throw.
            _coin_effect[i] = _go_get[i].transform.Find("Effect_particle").gameObject;
            GMethod.ParticleAdjustRenderQueue(_coin_effect[i], 1000);
            _coin_effect[i].SetActive(false);
        }

        for(int ii=0; ii<_lbl_day.Length; ++ii)
        {
            // Day titles start at target_1 because target_0's title is bound separately to
            // _lbl_arrive.
            _lbl_day[ii] = bindLabel("content/target_"+(ii+1)+"/title");
        }

        _lbl_buyNow = bindLabel("button_buy/label");
        _lbl_arrive = bindLabel("content/target_0/title");
        _lbl_title = bindLabel("obj_title/label_title");
        _lbl_timeTitle = bindLabel("time_title");
        _go_buy = bindGameObject("button_buy");

        _lbl_buy_money = bindLabel("button_buy/label_money");

        for (int nn = 0; nn < _lbl_common_text.Length; ++nn)
        {
            _lbl_common_text[nn] = bindLabel("info_line_" + nn);
        }
        // Registers close with the shared closePurchases table; V_Destroy removes it again.
        AddClosePurchaseFunc();

        setOrder(DefNguiOrder.ACTIVITY);

        visible = false;
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                close();
            }
            else if( e.fromGameObj.Equals(_go_buy) ) 
            {
                // Stops without purchasing when payment support is unavailable, but the click is
                // still reported as handled.
                bool bCheck = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
                if( bCheck == false ) return true;
                cs_main.getInstance.getCsIAP.Purchase(13070, -1);
             }

            // Runs after the close and buy branches too, so every click is checked against all
            // seven day buttons.
            for (int nn = 0; nn < _go_get.Length; ++nn)
            {
                
                if (e.fromGameObj.Equals(_go_get[nn]))
                {
                    if(cBuyState == 0) return true; // invest 구매가 안 일어났으면

                    // Recorded before the request goes out so the next 1042 refresh can play the
                    // effect for this index.
                    pushBtnKey = nn;
                    int param = 0;
                    cs_net_sender.getInstance.sendClientAction(
                        54, param, nn);
                }
            }
            // Every click is reported as handled, even one that matched no known button.
            return true;
        }
        return false;
    }
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1042:
                    // The args order is fixed by the sender; a different element type makes these
                    // casts throw.
                    dwTime = (uint)args[0];
                    cBuyState = (int)args[1];
                    nShowID = (int)args[2];
                    wState = (int[])args[3];
                    nPlayerVipLevel = (int)args[4];

                    initData();
                    break;
                case 1044:
                    Debug.Log("[purchase] show daily bank!!!");
                    _lbl_buy_money.text = (string)args[0];
                    open();
                    break;
            }
        }
    }
    protected override void V_postVisible(bool isVisible)
    {
        this._panelGameObj.SetActive(isVisible);
    }
    protected override void V_Destroy()
    {
        RemoveClosePurchaseFunc();
    }

    private void initData()
    {
        // Runs before setLanguage, so reward amounts are set first; the later label text does not
        // depend on them.
        seachInvestmentReward(nShowID);
        setRemainSec((int)dwTime);

        updateVipTexture();

        // Must precede the cBuyState 1 branch, which overwrites the buy label that setLanguage
        // just set.
        setLanguage();
        
        if(cBuyState == 1)
        {
            _lbl_buyNow.text = cs_xml_data.getInstance.getStr(9525);
            // For states other than 0 or 1, setBtnEnableForBuy leaves the background sprite as it
            // was.
            setBtnEnableForBuy(false, cBuyState);
            playCoinEffect(pushBtnKey);
        }
        else
        {
            setBtnEnableForBuy(true, cBuyState);
        }

        // With nothing bought, the panel stays closed here and is opened by notify 1044 once the
        // price string arrives.
        if (cBuyState == 0)
            cs_main.getInstance.getCsIAP.requestDailyBankPayment(true);
        else
            open();

        if (cBuyState == 0)
            mLoop = true;
        else
            mLoop = false;

            
    }

    private void seachInvestmentReward(int _group)
    {
        
        System.Collections.Generic.List<cs_investment_reward_xml> listReward = cs_xml_data.getInstance.getInvestmentGroupRewardData(_group);

        int rank = cs_player_self_data.getInstance.vip_level;
        // Either way rank ends equal to nPlayerVipLevel.
        if(nPlayerVipLevel != rank) rank = nPlayerVipLevel;

        cs_vip_factor_data_xml vipFactor = cs_xml_data.getInstance.getVipData(rank);
        int payScale = vipFactor.PayScale;

        // Requires at least one reward row. The bonus is the first day's reward times PayScale
        // percent; e.g. 1234 at 15 gives 185.1, and splitting on '.' keeps "185".
        double goods = double.Parse(listReward[0].REWARDNUMBER);
        goods = goods * (double)payScale / 100;

        string[] stringArray = goods.ToString().Split('.');

        _lbl_vipBonus.text = payScale+"% =";
        _lbl_vipBonusCoin.text = GMethod.conversionCashPoint(stringArray[0], 3, ",");

        // The list may hold at most seven rows, matching _lbl_dailyCoin.
        for(int ii=0; ii<listReward.Count; ++ii)
        {
            string reward = listReward[ii].REWARDNUMBER;
            _lbl_dailyCoin[ii].text = GMethod.conversionCashPoint(reward, 3, ",");
        }
    }

    private void setLanguage()
    {
        string string_table = "";

        string_table = cs_xml_data.getInstance.getStr(9501);
        _lbl_buyNow.text = string_table;
      
        string_table = cs_xml_data.getInstance.getStr(9502);
        _lbl_arrive.text = string_table;

        string_table = cs_xml_data.getInstance.getStr(9503);
        _lbl_title.text = string_table;

        string_table = cs_xml_data.getInstance.getStr(9504);
        _lbl_timeTitle.text = string_table;

        string_table = cs_xml_data.getInstance.getStr(9505);
        _lbl_common_text[0].text = string_table;

        string_table = cs_xml_data.getInstance.getStr(9506);
        _lbl_common_text[1].text = string_table;

        string_table = cs_xml_data.getInstance.getStr(9507);
        _lbl_common_text[2].text = string_table;

        // String ids 9508 to 9513 map in order onto the six day titles.
        for(int ii=0; ii<6; ++ii)
        {
            int index = 9508 + ii;
            string_table = cs_xml_data.getInstance.getStr(index);
            _lbl_day[ii].text = string_table;
        }

        // search wState
        for(int ii=0; ii<7; ++ii)
        {
            int _state = wState[ii];
            // State 1 gives a disabled button with a cleared background. State 2 gives the only
            // enabled, orange button. Any other state is disabled with the grey label effect, and
            // the grey background is set only for state 3.
            if(_state == 1)
            {
                string_table = cs_xml_data.getInstance.getStr(9514);

                setBtnLabelColor(ii,true);
                setBtnEnableForGet(ii,false,_state);
            }
            else if(_state == 2)
            {
                string_table = cs_xml_data.getInstance.getStr(9524);

                setBtnLabelColor(ii,true);
                setBtnEnableForGet(ii,true,_state);
            }
            else
            {
                string_table = cs_xml_data.getInstance.getStr(9515);

                setBtnLabelColor(ii,false);
                setBtnEnableForGet(ii,false,_state);
            }

            _lbl_get[ii].text = string_table;
        }
    }

    void setBtnEnableForGet(int _index, bool _enable, int _change)
    {
        _go_get[_index].GetComponent<BoxCollider>().enabled = _enable;

        UISlicedSprite _bg = _go_get[_index].transform.Find("background").GetComponent<UISlicedSprite>();

        // Values not listed leave the background sprite unchanged.
        switch(_change)
        {
            case 1:
                _bg.spriteName = string.Empty;
                break;
            case 2:
                _bg.spriteName = "btn_bg_orange_Square";
                break;
            case 3:
                _bg.spriteName = "btn_bg_gray_Square";
                break;
        }
    }

    void setBtnEnableForBuy(bool _enable, int _change)
    {
        _go_buy.GetComponent<BoxCollider>().enabled = _enable;

        UISlicedSprite _bg = _go_buy.transform.Find("background").GetComponent<UISlicedSprite>();

        // When buyable, the label is raised by 20 to make room for the price label shown beneath;
        // otherwise it is centred and the price is hidden.
        if(_enable)
        {
            _lbl_buyNow.transform.localPosition = new Vector3(0, 20, 0);
            _lbl_buyNow.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
            _lbl_buy_money.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
            _lbl_buy_money.gameObject.SetActive(true);
        }
        else
        {
            _lbl_buyNow.transform.localPosition = Vector3.zero;
            _lbl_buyNow.effectColor = ColorEx.GetColorFromRGB(50, 50, 50);
            _lbl_buy_money.gameObject.SetActive(false);
        }

        switch(_change)
        {
            case 0:
                _bg.spriteName = "btn_bg_orange_Square";
            break;
            case 1:
                _bg.spriteName = "btn_bg_gray_Square";
            break;
        }

    }

    void setBtnLabelColor(int _index, bool _enable)
    {
        // Finds a "label" child by name, the same object bound as button/label in V_Create.
        UILabel _lbl = _go_get[_index].transform.Find("label").GetComponent<UILabel>();

        if (_enable)
        {
            _lbl.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
        }
        else 
        {
            _lbl.effectColor = ColorEx.GetColorFromRGB(50, 50, 50);
        }
    }

    void playCoinEffect(int _index)
    {
        _coin_effect[_index].SetActive(true);
        _coin_effect[_index].GetComponent<ParticleSystem>().Play();
    }

    private void open()
    {
        this._panelGameObj.SetActive(true);
    }
    public void close()
    {
        this._panelGameObj.SetActive(false);
    }
    public void updateVipTexture()
    {
        int _level = cs_player_self_data.getInstance.vip_level;
        if(nPlayerVipLevel != _level) _level = nPlayerVipLevel;

        _sp_vipTexture.spriteName = DefVIP.IconName(_level);
    }

    public void setRemainSec(int sec)
    {
        remain_sec = sec;
        // A value of zero or less goes straight to the expiry branch of onDecSec before the label
        // is drawn.
        if (remain_sec <= 0)
        {
            this.onDecSec();
        }

        this._lbl_timeText.text = GMethod.getTimeFromSec(this.remain_sec);
    }
    public void onDecSec()
    {
        // Decrementing calls back into setRemainSec. A step from 1 to 0 therefore reaches the else
        // branch in the same call, stops the loop and, if nothing was bought, sends action 52.
        if (remain_sec > 0)
        {
            this.remain_sec--;
            this.setRemainSec(this.remain_sec);
        }
        else
        {
            mLoop = false;

            if(cBuyState == 0)
            { 
                int param = 0;
                cs_net_sender.getInstance.sendClientAction( 52, param, param);
            }
        }
    }   

    public void AddClosePurchaseFunc()
    {
        var closePurchase = cs_main.getInstance.closePurchases;
        // Keyed by this instance, so registering again replaces the callback instead of adding a
        // second entry.
        if (closePurchase.ContainsKey(this))
            closePurchase[this] = this.close;
        else
            closePurchase.Add(this, this.close);
    }

    public void RemoveClosePurchaseFunc()
    {
        var closePurchase = cs_main.getInstance.closePurchases;
        // Does nothing when this instance was never registered.
        if (closePurchase.ContainsKey(this))
            closePurchase.Remove(this);
    }
}
