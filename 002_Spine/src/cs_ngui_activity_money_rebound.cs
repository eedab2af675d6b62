/*
 * Shows a spend-rebound reward panel with a list of reward tiers loaded from XML for a group, a
 * spending progress bar and a countdown. COMMON notifications drive it. Kind 1049 supplies the
 * group, the paid amount, the remaining seconds and each tier's button state, and rebuilds rows
 * when the group changes. Kinds 1051 and 1052 show and close the panel, and 1050 sets the open
 * flag. Rows are ReboundInfo objects keyed by index from 0; they are reused and hidden, never
 * destroyed. A one-second timer polled in FixedUpdate counts down _remain_sec and closes the panel
 * at zero, and claiming a tier sends a bit flag to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class cs_ngui_activity_money_rebound : cs_ngui_base
{
    public cs_ngui_activity_money_rebound() : base(false, false, null)
    {
        _prefabName = "activity/moneyRebound/panel_activity_moneyRebound";
        _pixelPerfect = false;
        attachObesrvCb(CommonObs.Instance);
    }

    private GameObject _btn_buy;
    private GameObject _btn_close;
    /// <summary>
    /// Number of tier rows the panel treats as valid; V_Create sets it from group -1's data and
    /// updateContent replaces it, and a 1049 state array of any other length is rejected.
    /// </summary>
    private int _curCount = 0;
    private GameObject _obj_prefab;
    private GameObject _obj_parent;
    private UIWidget _obj_parent_widget;
    private UISprite _spCurProgress;
    private UILabel _labInfo;
    private UILabel _labCurProgress;
    private UILabel _labTime;
    private GameObject _remove;
    /// <summary>
    /// Seconds left, lowered by one on each timer tick in onDecSec.
    /// </summary>
    private int _remain_sec;
    private GameTimerSimple _update_timer = null;
    /// <summary>
    /// While this is set, each tick adds one to _maskShowTime and reaching 3 calls reset, so the
    /// show tween's callback must clear it within three ticks to keep the panel up.
    /// </summary>
    private bool _isStartMaskTime = false;
    private int _maskShowTime = 0;
    private bool _isOpen = false;
    /// <summary>
    /// Keys run 0..n-1 because updateContent adds them in ascending order, which lets the click
    /// loop index by 0..Count-1; when a later group has fewer tiers the extra entries are hidden,
    /// not removed.
    /// </summary>
    private Dictionary<int, ReboundInfo> _reboundInfoBuf = new Dictionary<int, ReboundInfo>();
    /// <summary>
    /// Stays -1 until the first 1049 arrives, so the first real group ID always triggers
    /// updateContent.
    /// </summary>
    private int _curGuoup = -1;
    private List<cs_investment_reward_xml> _contentXmlDataBuf = new List<cs_investment_reward_xml>();
    /// <summary>
    /// True means the countdown is stopped; FixedUpdate only ticks while it is false.
    /// </summary>
    private bool _isTimeOut = true;
    public bool IsOpen
    {
        get { return this._isOpen; }
    }

    protected override void V_Create()
    {
        this._remove = this.bindGameObject("remove");
        this._remove.SetActive(true);
        createBunnyGirlInCircle(_remove, 30);
        this._btn_buy = this.bindGameObject("content/button_buy");
        this._btn_close = this.bindGameObject("content/button_x");
        this._spCurProgress = this.bindGameObject("content/info/obj_bar_now").GetComponent<UISprite>();
        this._labInfo = this.bindLabel("content/info/label_info");
        this._labInfo.text = cs_xml_data.getInstance.getStr(9545);
        this._labCurProgress = this.bindLabel("content/info/label_bar_info");
        this._labTime = this.bindLabel("content/info/label_time");
        // Loads group -1's tiers only so _curCount has a starting value; no rows are built here,
        // the first 1049 builds them.
        this._contentXmlDataBuf = cs_xml_data.getInstance.getInvestmentGroupRewardData(_curGuoup);
        this._curCount = this._contentXmlDataBuf.Count;
        string prefabName = "_prefab/ngui/activity/moneyRebound/list_moneyRebound";
        // Loaded once; if it is missing, addNewReboundInfo builds nothing and only a debug build
        // logs it.
        this._obj_prefab = ResourcesBundleLoader.Load(prefabName, typeof(GameObject)) as GameObject;

        if (this._obj_prefab == null && GameConfig.DEBUG)
        {
            Debug.LogError(string.Format("missing prefab: {0}", prefabName));
        }

        this._obj_parent = this.bindGameObject("content/content/Scroll_panel/anchor");
        this._obj_parent_widget = this._obj_parent.GetComponent<UIWidget>();

        setOrder(DefNguiOrder.ACTIVITY);
        // Starts hidden; notification 1051 is what shows it.
        visible = false;
    }

    /// <summary>
    /// Creates the repeating 1-second timer on the first call, then runs one onDecSec each time the
    /// timer reports a timeout while the countdown is running.
    /// </summary>
    public void FixedUpdate()
    {
        if (_update_timer == null)
        {
            _update_timer = new GameTimerSimple();
            _update_timer.Init(1.0f, true);
        }
        if (!_isTimeOut && _update_timer.IsTimeOut())
        {
            this.onDecSec();
        }
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                //記錄在log
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.MoneyReboundClose);
                this.close();
                return true;
            }

            // Starts the payment request and closes the panel in the same click.
            if (e.fromGameObj.Equals(_btn_buy))
            {
                //打開商店購買頁面
                cs_main.getInstance.getCsIAP.requestPayment();
                this.close();
                return true;
            }

            // Checks every row's accept button, including rows hidden by a smaller group, relying
            // on keys being 0..Count-1.
            for (int i = 0; i < _reboundInfoBuf.Count; i++)
            {
                if (e.fromGameObj.Equals(_reboundInfoBuf[i].Btn_accept))
                {
                    // The claim flag is bit i: row 0 sends 1, row 3 sends 2^3 = 8.
                    int infoID = (int)Mathf.Pow(2.0f, i);
                    if (GameConfig.DEBUG)
                    {
                        Debug.LogWarning(string.Format("accept index = {0} 回傳值 = {1}", i, infoID));
                    }
                    cs_net_sender.getInstance.sendClientAction(64, infoID);
                }
            }
        }
        // Every event is reported handled, whether it matched or not.
        return true;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1050:
                    // Any value other than 1 marks the activity closed, which makes show() call
                    // close.
                    this._isOpen = (((int)args[0]) == 1 ? true : false);
                    break;
                case 1049://受儲值金回饋送包組ID 儲值BIT(0開 1關) 按鈕狀態(0:尚不可領取。表示尚未儲值完;2：可領取；3已領取) 剩餘時間
                    {
                        int isOpen = (int)args[0];
                        int groupID = (int)args[1];
                        uint payCash = (uint)args[2];
                        uint sec = (uint)args[3];
                        int[] stateBuf = (int[])args[4];

                        // A group change rebuilds rows before states are applied, so _curCount
                        // then holds the new group's tier count.
                        if (groupID != this._curGuoup)
                        {
                            this.updateContent(groupID);
                        }

                        //先判斷筆數
                        if (this._curCount != stateBuf.Length)
                        {
                            Debug.LogError("資料筆數對不上, 目前筆數 = " + this._curCount + ",  收到的狀態筆數 = " + stateBuf.Length);
                            // Returning here also skips setBarProgress and setRemainSec, so the
                            // bar and countdown keep their previous values.
                            return;
                        }

                        for (int i = 0; i < stateBuf.Length; i++)
                        {
                            if (this._reboundInfoBuf.ContainsKey(i))
                            {
                                ReboundInfo rInfo = this._reboundInfoBuf[i];

                                // New rows are created inactive, so the first states received are
                                // what make them visible.
                                if (!rInfo.Root.activeInHierarchy)
                                {
                                    rInfo.Root.SetActive(true);
                                }
                                rInfo.setAcceptState(stateBuf[i]);
                                rInfo.setInfoWord(groupID);
                            }
                            else
                            {
                                Debug.LogError("累積儲值資料更新 沒有這筆資料 index = " + i);
                            }
                        }

                        // payCash arrives as uint and is cast to int for the bar.
                        this.setBarProgress((int)payCash);

                        // Restarts the countdown from the server's value, replacing the local
                        // count.
                        this.setRemainSec((int)sec);
                    }
                    break;
                case 1051:
                    this.show();
                    // The show tween runs only when the content sits at y 800; its completion
                    // clears the mask flag so onDecSec's three-tick reset does not hide the panel.
                    if (this.bindGameObject("content").gameObject.transform.localPosition.y == 800f)
                        GMethod.showMsg(_panelGameObj, delegate (HOTweenAnimEvent e)
                        {
                            this._isStartMaskTime = false;
                        });
                    break;
                case 1052:
                    this.close();
                    break;
            }
        }
    }


    protected override void V_postVisible(bool isVisible)
    {
        GameObject go = this._panelGameObj;
        go.SetActive(isVisible);
    }

    protected override void V_Destroy()
    { }

    /// <summary>
    /// Reuses an existing row for the index (reset, activated and refilled from
    /// _contentXmlDataBuf[index]) or instantiates a new, inactive one under the scroll anchor. New
    /// rows step down 93 units: index 2 lands at y -45 - 186 = -231 and sets the anchor widget
    /// height to 3 * 93 = 279. Reused rows leave that height unchanged.
    /// </summary>
    private void addNewReboundInfo(int index)
    {
        if (this._reboundInfoBuf.ContainsKey(index))
        {
            ReboundInfo rInfo = this._reboundInfoBuf[index];
            rInfo.clear();
            rInfo.Root.SetActive(true);
            cs_investment_reward_xml infoReward = this._contentXmlDataBuf[index];
            rInfo.updateXmlDate(infoReward.GOAL, infoReward.REWARDNUMBER);
            return;
        }

        if (this._obj_prefab != null)
        {
            GameObject go = GameObject.Instantiate(this._obj_prefab);
            go.transform.parent = this._obj_parent.transform;
            go.transform.localPosition = new Vector3(-32, -45 - index * 93, 0);
            go.transform.localScale = Vector3.one;
            ReboundInfo rInfo = new ReboundInfo();
            rInfo.create(go, index);
            rInfo.Root.SetActive(false);
            cs_investment_reward_xml infoReward = this._contentXmlDataBuf[index];
            rInfo.updateXmlDate(infoReward.GOAL, infoReward.REWARDNUMBER);
            this._reboundInfoBuf.Add(index, rInfo);
            this._obj_parent_widget.height = (index + 1) * 93;

        }
    }

    /// <summary>
    /// Puts the row back to its empty state and deactivates it; an index without a row is ignored.
    /// </summary>
    private void hideReboundInfo(int index)
    {
        if (this._reboundInfoBuf.ContainsKey(index))
        {
            ReboundInfo rInfo = this._reboundInfoBuf[index];
            rInfo.clear();
            rInfo.Root.SetActive(false);
        }
    }

    /// <summary>
    /// Clears _isTimeOut and arms the mask counter only when the panel was not already visible.
    /// </summary>
    private void show()
    {
        if (!this._isOpen)
        {
            this.close();
        }

        if (!visible)
        {
            visible = true;
            _remove.SetActive(true);
            this._isStartMaskTime = true;
            this._isTimeOut = false;
        }
    }

    /// <summary>
    /// From the shown position y 0 the hide tween runs and reset follows on its completion; from
    /// any other position reset hides the panel at once.
    /// </summary>
    private void close()
    {
        this._remove.SetActive(false);
        if (this.bindGameObject("content").gameObject.transform.localPosition.y == 0)
            GMethod.hideMsg(_panelGameObj, delegate (HOTweenAnimEvent e2)
            {
                this.reset();
            });
        else
            this.reset();
    }

    private void reset()
    {
        this._isStartMaskTime = false;
        this._isTimeOut = true;
        this._maskShowTime = 0;
        visible = false;
    }

    /// <summary>
    /// Hides the old rows by the old _curCount, then fills rows 0..count-1 from the new group's
    /// data, creating any that are missing. _curCount and _curGuoup are written last because the
    /// hide loop needs the old count.
    /// </summary>
    private void updateContent(int groupID)
    {

        List<cs_investment_reward_xml> newContentXmlData = cs_xml_data.getInstance.getInvestmentGroupRewardData(groupID);

        this._contentXmlDataBuf = newContentXmlData;
        int count = newContentXmlData.Count;

        for (int i = 0; i < this._curCount; i++)
        {
            this.hideReboundInfo(i);
        }

        for (int i = 0; i < count; i++)
        {
            this.addNewReboundInfo(i);
        }
        this._curGuoup = groupID;
        this._curCount = count;

    }
    /// <summary>
    /// Picks the first tier whose price (GOAL/100, integer division) exceeds payCash, otherwise the
    /// last tier. With prices 10, 50 and 100 and payCash 30, the goal is 50, the label reads 30/50
    /// and the fill is 0.6. With payCash 120 the goal falls back to 100 and the bar shows full with
    /// string 1316. At least one tier is needed, since the fallback reads index Count - 1.
    /// </summary>
    private void setBarProgress(int payCash)
    {

        int goal = 0;
        bool isGet = false;
        //取得 destcash 
        for (int i = 0; i < this._curCount; i++)
        {
            cs_investment_reward_xml infoReward = this._contentXmlDataBuf[i];
            int price = infoReward.GOAL / 100;
            if (price > payCash)
            {
                goal = price;
                isGet = true;
                break;
            }
        }

        if (!isGet)
        {
            goal = this._contentXmlDataBuf[this._contentXmlDataBuf.Count - 1].GOAL / 100;
        }

        // Only the fallback goal can reach this branch, because a tier found in the loop is always
        // above payCash.
        if (payCash >= goal)
        {
            this._labCurProgress.text = cs_xml_data.getInstance.getStr(1316);
            this._spCurProgress.fillAmount = 1;

        }
        else
        {
            this._labCurProgress.text = string.Format("{0}/{1}", payCash, goal);
            float barRate = (float)payCash / (float)goal;
            this._spCurProgress.fillAmount = barRate;
        }

    }
    /// <summary>
    /// Restarts the countdown; a value of 0 or less goes straight to onDecSec, which ends the
    /// countdown and closes the panel.
    /// </summary>
    public void setRemainSec(int sec)
    {
        this._remain_sec = sec;
        this._isTimeOut = false;
        if (this._remain_sec <= 0)
        {
            this.onDecSec();
        }
        this._labTime.text = GMethod.getTimeFromSec(_remain_sec);
    }
    /// <summary>
    /// One tick: counts mask time and resets after three, then either decrements and redisplays
    /// through setRemainSec or, at zero, shows string 9547 and closes. Starting from 2 seconds, the
    /// first tick shows 1 and the second reaches 0, where setRemainSec calls back in here and the
    /// panel closes at once.
    /// </summary>
    private void onDecSec()
    {
        if (this._isStartMaskTime) { this._maskShowTime++; }
        if (this._maskShowTime >= 3) { this.reset(); }
        if (this._remain_sec > 0)
        {
            this._remain_sec--;
            this.setRemainSec(_remain_sec);
        }
        else
        {
            //倒數計時結束
            this._labTime.text = cs_xml_data.getInstance.getStr(9547);
            this.close();
        }
    }

    /// <summary>
    /// One tier row: caches the row's labels and accept button by child path, and writes the
    /// amounts, button state and caption into them.
    /// </summary>
    private class ReboundInfo
    {
        private GameObject _root;

        public GameObject Root
        {
            get { return this._root; }
        }

        private GameObject _btn_accept;

        public GameObject Btn_accept
        {
            get { return this._btn_accept; }
        }
        private UIButton _uiBtn_accept;
        private UILabel _lab_spend_money;
        private UILabel _lab_reward_coin;
        private UILabel _lab_spend_word;
        private int _ID = 0;
        private UISprite _spAccept_bg;
        private UILabel _labAccept_txt;

        public ReboundInfo()
        { }
        /// <summary>
        /// Must run before any other method; every field is found by a fixed child name, and a
        /// missing child throws.
        /// </summary>
        public void create(GameObject go, int id)
        {
            this._root = go;
            this._ID = id;
            this._lab_spend_word = this._root.transform.Find("label_info").gameObject.GetComponent<UILabel>();

            this._lab_spend_money = this._root.transform.Find("label_spend_coin").gameObject.GetComponent<UILabel>();

            this._lab_reward_coin = this._root.transform.Find("label_reward_coin").gameObject.GetComponent<UILabel>();

            this._btn_accept = this._root.transform.Find("button_accept").gameObject;

            this._uiBtn_accept = this._btn_accept.GetComponent<UIButton>();

            this._spAccept_bg = this._btn_accept.transform.Find("background").gameObject.GetComponent<UISprite>();

            this._labAccept_txt = this._btn_accept.transform.Find("label").gameObject.GetComponent<UILabel>();

        }

        /// <summary>
        /// Empty state: zero amounts and the disabled state-1 button.
        /// </summary>
        private void init()
        {
            this.updateXmlDate(0, "0");
            setAcceptState(1);
        }
        /// <summary>
        /// spend is in hundredths, so 1000 shows as 10 followed by a currency word picked by the
        /// language file name. get_coin must parse as a number or double.Parse throws.
        /// </summary>
        public void updateXmlDate(double spend, string get_coin)
        {
            string moneyUnit = GMethod.getLanguageFileNameWithSpecialCase() == "tw" ? "美金" : "USD";
            this._lab_spend_money.text = (spend / 100).ToString() + " " + moneyUnit;

            this._lab_reward_coin.text = GMethod.conversionCashPoint(double.Parse(get_coin), 3, ",");
        }
        /// <summary>
        /// 1 is red and disabled, 2 is green and enabled, 3 is the claimed look and disabled; any
        /// other value, 0 included, leaves the button as it was.
        /// </summary>
        public void setAcceptState(int state)
        {
            switch (state)
            {
                case 1:
                    this._spAccept_bg.spriteName = "button_red";
                    this._labAccept_txt.text = cs_xml_data.getInstance.getStr(9514);

                    this._uiBtn_accept.isEnabled = false;
                    break;
                case 2:
                    this._spAccept_bg.spriteName = "button_green"; //領取
                    this._labAccept_txt.text = cs_xml_data.getInstance.getStr(9524);
                    this._uiBtn_accept.isEnabled = true;
                    break;
                case 3:
                    this._spAccept_bg.spriteName = "button_profile_unselected3";
                    this._labAccept_txt.text = cs_xml_data.getInstance.getStr(9515);
                    this._uiBtn_accept.isEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// Uses string 43281, switched to 43282 when the group's first tier has TYPE 4; it reads
        /// element 0, so the group needs at least one tier.
        /// </summary>
        public void setInfoWord(int group)
        {
            this._lab_spend_word.text = GMethod.getLocalizeString("43281");
            cs_investment_reward_xml rewardData = cs_xml_data.getInstance.getInvestmentGroupRewardData(group)[0];
            if(rewardData != null)
            {
                int type = rewardData.TYPE;
                if(type == 4)
                {
                    this._lab_spend_word.text = GMethod.getLocalizeString("43282");
                }
            }
        }
        public void clear()
        {
            this.init();
        }
    }
}
