/*
 * Runs a three-wheel prize window: it binds the prefab's widgets, turns server notices into wheel
 * state, and plays the spin, purchase and reward animations. A spin starts from a click in
 * V_OnNguiWndEvent and goes to Spin. Spin either asks the server for a result or, when a result is
 * already held, calls startToRotateWheel. RotateWheelToEnd then chains to the next wheel or
 * reports that the spin is done, and the server's reward notice leads through
 * onServerGetRewardCompleted to the reward box. cRewardInfo and dwPayItemID are filled only by
 * NotifyKind_UPDATE_WHEEL_INFO, so that notice must come before any spin or label refresh reads
 * them; the spin fields are cleared together by initVariablesZone.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Holoville.HOTween;
using Holoville.HOTween.Core;


/// <summary>
/// Registers SetCloseWheelFlag in cs_main.closePurchases, keyed by this instance, for the whole
/// life of the window.
/// </summary>
class cs_ngui_wheelCarnival : cs_ngui_base, IClosePurchaseFunc
{
    /// <summary>
    /// Ticks every 1000 ms into onDecSec, which only lowers _gTimes; the label shows the new value
    /// only when NotifyKind_COUNTDOWN arrives.
    /// </summary>
    private PELMEVOTimer _gTimer = new PELMEVOTimer();
    /// <summary>
    /// Seconds left on the countdown. V_Create sets it to 86000, and
    /// NotifyKind_UPDATE_COUNTDOWN_SEC replaces it with the server's value.
    /// </summary>
    private int _gTimes;
    
    private const int CYCLE = 6;
    private const int MAX_REWARD_COUNT = 10;
    /// <summary>
    /// Stop angle of each of the ten slots, 36 degrees apart. startToRotateWheel indexes it by
    /// slot, so slot 3 stops at 108 degrees.
    /// </summary>
    public static readonly float[] WHEELCARNIVAL_BOUNS_ANGLE = new float[] {0, 36, 72, 108, 144, 180, 216, 252, 288, 324};

    /// <summary>
    /// Number of VIP badges; badge i shows the player's VIP level plus i.
    /// </summary>
    private const int VIP_INFO_MAX_NUM = 5;
    UISprite[] _vip = new UISprite[VIP_INFO_MAX_NUM];
    UILabel[] _vip_label = new UILabel[VIP_INFO_MAX_NUM];
    UISprite[] _vip_sprite = new UISprite[VIP_INFO_MAX_NUM];
    UISprite[] _vip_bg_sprite = new UISprite[VIP_INFO_MAX_NUM];

    /// <summary>
    /// Per-wheel state codes from the server. SetWheelInfo shows the free spin button for 0 and the
    /// pay button for 2, a disabled overlay for 4, and a pressed overlay plus an automatic re-spin
    /// for 1 and 3.
    /// </summary>
    private int[] cState;
    private uint[] dwSpCheckCode;
    private uint[] dwPayItemID;
    private int[] cRewardListNum;

    // 0: NORMAL , 1: MEGA , 2: EPIC 
    private List<int> cRewardNum;
    /// <summary>
    /// Indexed as [wheel][list][slot * 3 + k]. k = 0 is the reward type code and k = 1 its amount.
    /// List 1 is read only for the normal wheel when that wheel is outside states 0 and 1.
    /// </summary>
    private List<List<List<uint>>> cRewardInfo;

    private const int MAX_WHEEL_COUNT = 3;
    UIPanel[] _panels_wheel = new UIPanel[MAX_WHEEL_COUNT];
    /// <summary>
    /// Ten slot labels per wheel under turn_circle_obj, written by SetWheelItemInfo.
    /// </summary>
    Dictionary<int, UILabel[]> _label_reward = new Dictionary<int, UILabel[]>();

    /// <summary>
    /// Winning wheel, decoded from the rotate notice. -1 means no result is held, which makes Spin
    /// send a request instead of rotating.
    /// </summary>
    private int _gRewardWheelType = -1;
    /// <summary>
    /// Winning slot on _gRewardWheelType. It indexes WHEELCARNIVAL_BOUNS_ANGLE and the reward
    /// triplets.
    /// </summary>
    private int _gRewardIndex = -1;

    /// <summary>
    /// Wheel that is animating now. It moves past _nowSpinWheel when a spin cascades onto later
    /// wheels.
    /// </summary>
    private int _nowPerformWheel = -1;
    /// <summary>
    /// Wheel the player pressed. Reward notices are checked against it, and the completion action
    /// and the purchase are built from it.
    /// </summary>
    private int _nowSpinWheel = -1;


    //for wnd
    GameObject _btn_x;
    UILabel _time_text;
    UILabel _time;
    
    GameObject _wnd_PurchaseRemind;
    GameObject _btn_remindpanel_close;
    GameObject _btn_spinAgain;

    GameObject _icon_effect;
    GameObject _effect_coin_gold;

    GameObject _reward_panel;
    UILabel _reward_content;
    GameObject _reward_btn_x;


    //for tween
    GameObject _tween;

    //for description
    GameObject _btn_description;
    GameObject _btn_description_x;
    GameObject _page_description;

    //for circle
    GameObject[] _btn_spin;
    GameObject[] _btn_spin_pay;

    //for effect
    GameObject[] _btn_spin_effect01;
    GameObject[] _btn_spin_effect02;

    GameObject[] _btn_spin_pay_effect01;
    GameObject[] _btn_spin_pay_effect02;

    UILabel[] _label_pay_money;

    GameObject[] _obj_spin_disable;
    UISprite[] _obj_spin_disable_bg;

    GameObject[] _turn_circle_obj;
    GameObject[] _wheelLight;
    GameObject[] _fx_wheel_fog;
    string SOUND_NAME_ROTATE_WHEEL;


    GameObject[] _fx_item_changeshow;
    FenmeRel_AdvancedSpriteAnimaiton[] _reward_animation;

    /// <summary>
    /// Set when the reward for a free normal-wheel spin arrives. Closing the reward box then plays
    /// the slot reveal instead of a plain refresh.
    /// </summary>
    private bool _flag_fx_changeshow = false;


    //for rotateWheelAfterWebViewClosed
    private bool _flag_RotateWheelAfterWebViewClosed = false;
    /// <summary>
    /// Wheel that SetWheelInfo found in state 1 or 3 and re-spins. While it is set,
    /// NotifyKind_PayMoney only updates prices and never starts a purchase.
    /// </summary>
    private int _flag_haveToReRotateWheelType = -1;
    /// <summary>
    /// Set by the close-purchase delegate. The next close of the reward box then also closes the
    /// window.
    /// </summary>
    private bool _flag_close_wheel = false;


    /// <summary>
    /// Sets the prefab path and subscribes to the common and wheel-carnival subjects, whose notices
    /// arrive in V_OnNguiBridge.
    /// </summary>
    public cs_ngui_wheelCarnival()
        : base(false,false)
    {

        _prefabName = "lobby/panel_wheel_carnival";
        _pixelPerfect = false;

        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(WheelCarnivalObs.Instance);

    }

    /// <summary>
    /// Binds every widget by path, creates the coin effect, starts the countdown timer and
    /// registers the close-purchase delegate. Panel nodes are chosen by comparing the loop index
    /// with the WHEEL_TYPE values, so those values must cover indices 0 to 2.
    /// </summary>
    protected override void V_Create()
    {
        _tween = bindGameObject("tween");

        _btn_x = bindGameObject("tween/button_x");
        _time = bindLabel("tween/Time/label_time");
        _time_text = bindLabel("tween/Time/label_timetext");
        _time_text.text = cs_xml_data.getInstance.getStr(9115);

        _reward_panel = bindGameObject("Panel_Reward");
        _reward_btn_x = bindGameObject("Panel_Reward/button_close");
        _reward_content = bindGameObject("Panel_Reward/reward_desc/content").GetComponent<UILabel>();

        _btn_description = bindGameObject("tween/button_description");
        _btn_description_x = bindGameObject("Panel_description/button_close");
        _page_description = bindGameObject("Panel_description");
        UILabel _label_description = bindLabel("Panel_description/label").GetComponent<UILabel>();
        _label_description.text = cs_xml_data.getInstance.getStr(9112).Replace("\\n", "\n");

        _wnd_PurchaseRemind = bindGameObject("tween/Panel_PurchaseRemind");
        _btn_remindpanel_close = bindGameObject("tween/Panel_PurchaseRemind/button_close");
        _btn_spinAgain = bindGameObject("tween/Panel_PurchaseRemind/button_spin");
        

        // The coin-burst prefab is cloned under the reward panel at (0, 300, -520). If it cannot
        // be loaded, only an error is logged and _effect_coin_gold stays unassigned.
        string str = "_prefab/ngui/coin/fx_erupt_coin";
        _icon_effect = ResourcesBundleLoader.Load(str, typeof(GameObject)) as GameObject;
        if (_icon_effect == null)
        {
            Debug.LogError("missing prefab : " + str);
        }
        else
        {
            _icon_effect = GameObject.Instantiate(_icon_effect) as GameObject;

            _icon_effect.transform.parent = _reward_panel.transform;
            _icon_effect.transform.localPosition = new Vector3(0, 300, -520);
            _icon_effect.transform.localEulerAngles = Vector3.zero;
            _icon_effect.transform.localScale = Vector3.one;

            _effect_coin_gold = _icon_effect.transform.Find("Particle_CoinGold").gameObject;
            _effect_coin_gold.SetActive(false);
        }



        SOUND_NAME_ROTATE_WHEEL = "ROTATE_WHEEL_SOUND";
        AudioSource table_ping_pong_sound = _tween.GetComponent<AudioSource>();



        // _vip and _vip_bg_sprite bind the same node. A depth written through one of them is
        // therefore seen through the other.
        for (int i = 0; i < VIP_INFO_MAX_NUM; ++i)
        {
            _vip[i] = bindGameObject("tween/vip/vip" + i.ToString()).GetComponent<UISprite>();
            _vip_label[i] = bindGameObject("tween/vip/vip" + i.ToString() + "/" + "label").GetComponent<UILabel>();
            _vip_sprite[i] = bindGameObject("tween/vip/vip" + i.ToString() + "/" + "vip_image").GetComponent<UISprite>();
            _vip_bg_sprite[i] = bindGameObject("tween/vip/vip" + i.ToString()).GetComponent<UISprite>();
        }

        _btn_spin = new GameObject[MAX_WHEEL_COUNT];
        _btn_spin_pay = new GameObject[MAX_WHEEL_COUNT];
        _label_pay_money = new UILabel[MAX_WHEEL_COUNT];
        _obj_spin_disable = new GameObject[MAX_WHEEL_COUNT];
        _obj_spin_disable_bg = new UISprite[MAX_WHEEL_COUNT];
        _turn_circle_obj = new GameObject[MAX_WHEEL_COUNT];
        _wheelLight = new GameObject[MAX_WHEEL_COUNT];
        _fx_wheel_fog = new GameObject[MAX_WHEEL_COUNT];
        _fx_item_changeshow = new GameObject[MAX_REWARD_COUNT];
        _reward_animation = new FenmeRel_AdvancedSpriteAnimaiton[MAX_WHEEL_COUNT];

        _btn_spin_effect01 = new GameObject[MAX_WHEEL_COUNT];
        _btn_spin_effect02 = new GameObject[MAX_WHEEL_COUNT];
        _btn_spin_pay_effect01 = new GameObject[MAX_WHEEL_COUNT];
        _btn_spin_pay_effect02 = new GameObject[MAX_WHEEL_COUNT];

        UISprite ani_temp;

        string node_name = string.Empty;
        string reward_bind_path = string.Empty;
        // Binds each wheel's panel, its buttons, the overlay, the rotating disc, the light, the
        // fog and the ten slot labels. Wheels that share an index share a node path.
        for (int index = 0; index < MAX_WHEEL_COUNT; ++index)
        {
            if (index == WHEEL_TYPE.NORMAL)
            {
                node_name = "tween/panel_circle";
            }
            else if (index == WHEEL_TYPE.MEGA)
            {
                node_name = "tween/panel_mega_circle";
            }
            else if (index == WHEEL_TYPE.EPIC)
            {
                node_name = "tween/panel_epic_circle";
            }

            _panels_wheel[index] = bindGameObject(node_name).GetComponent<UIPanel>();
            _btn_spin[index] = bindGameObject(node_name + "/button_spin");
            _btn_spin_pay[index] = bindGameObject(node_name + "/button_spin_pay");
            _label_pay_money[index] = bindLabel(node_name + "/button_spin_pay/money");
            _obj_spin_disable[index] = bindGameObject(node_name + "/obj_spin");
            _obj_spin_disable_bg[index] = bindSprite(node_name + "/obj_spin/background");
            _turn_circle_obj[index] = bindGameObject(node_name + "/turn_circle_obj");
            _wheelLight[index] = bindGameObject(node_name + "/Wheel_Light");
            _fx_wheel_fog[index] = bindGameObject(node_name + "/fog_wheel");

            _btn_spin_effect01[index] = bindGameObject(node_name + "/button_spin/button_effect01");
            _btn_spin_effect02[index] = bindGameObject(node_name + "/button_spin/button_effect02");
            _btn_spin_pay_effect01[index] = bindGameObject(node_name + "/button_spin_pay/button_effect01");
            _btn_spin_pay_effect02[index] = bindGameObject(node_name + "/button_spin_pay/button_effect02");

            _label_reward.Add(index, new UILabel[MAX_REWARD_COUNT]);

            for (int j = 0; j < MAX_REWARD_COUNT; ++j)
            {
                // ToString("00") pads the slot number to two digits: j = 0 gives "Free_Wheel_01"
                // and j = 9 gives "Free_Wheel_10".
                reward_bind_path = "Free_Wheel_" + (j + 1).ToString("00");
                _label_reward[index][j] = bindLabel(string.Format("{0}/turn_circle_obj/{1}/Number", node_name, reward_bind_path));
            }

            // The animation node is activated so its component can be found. The animation itself
            // is then turned off and its sprite list rebuilt, and it stays idle until a wheel
            // stops.
            ani_temp = bindGameObject(node_name + "/_reward_animation").GetComponent<UISprite>();
            ani_temp.gameObject.SetActive(true);
            _reward_animation[index] = bindGameObject(node_name + "/_reward_animation").GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
            _reward_animation[index].Disable();
            _reward_animation[index].RebuildSpriteList();
            
        }

        // Objects for the reveal animation come only from the normal wheel's slots, because
        // changeShowStart plays the reveal only there.
        for (int j = 0; j < MAX_REWARD_COUNT; ++j)
        {
            reward_bind_path = "Free_Wheel_" + (j + 1).ToString("00");
            _fx_item_changeshow[j] = bindGameObject(string.Format("tween/panel_circle/turn_circle_obj/{0}", reward_bind_path));
        }        

        _gTimer.Elapsed += new ElapsedEventHandler(onDecSec);
        _gTimer.Interval = 1000;
        _gTimer.Enabled = true;
        //持續減法計數
        _gTimer.Start();
        // Starting value used until the server sends its own countdown.
        _gTimes = 86000;

        // Clears the spin fields before first use, so the first press is treated as a new request.
        initVariablesZone();

        AddClosePurchaseFunc();

        setOrder(DefNguiOrder.WHEEL);
    }


    /// <summary>
    /// Removes the delegate that AddClosePurchaseFunc registered, so cs_main stops holding this
    /// window.
    /// </summary>
    protected override void V_Destroy()
    {
        RemoveClosePurchaseFunc();
    }

    /// <summary>
    /// Routes clicks on known buttons. Any click returns true, even one on an unknown object; every
    /// other event type returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                // The window closes at once only if all three wheels are in state 4. The loop
                // breaks at the first wheel that is not, and the purchase reminder is shown
                // instead. For example, states {4, 4, 2} break at wheel 2 and show the reminder.
                for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
                {
                    if (cState[i] != 4)
                    {
                        break;
                    }

                    if (i == MAX_WHEEL_COUNT - 1 && cState[i] == 4)
                    {
                        FadeInWnd();
                        return true;
                    }
                }

                _wnd_PurchaseRemind.SetActive(true);
            }
            else if (e.fromGameObj.Equals(_reward_btn_x))
            {
                msgBoxReward_Hide();

                // When a purchase closed while the reward box was up, closing the box also closes
                // the window.
                if (_flag_close_wheel)
                {
                    _flag_close_wheel = false;
                    FadeInWnd();
                }
                
            }
            else if (e.fromGameObj.Equals(_btn_remindpanel_close))
            {
                FadeInWnd();
            }
            else if (e.fromGameObj.Equals(_btn_spinAgain))
            {
                _wnd_PurchaseRemind.SetActive(false);
            }
            else if (e.fromGameObj.Equals(_btn_spin[WHEEL_TYPE.NORMAL]))
            {
                // Buttons are locked before Spin so that another press cannot send a second
                // request. UnLockSpinPayBtn runs when a result arrives, when a webview closes or
                // when a purchase fails.
                LockSpinPayBtn();
                _nowSpinWheel = WHEEL_TYPE.NORMAL;
                Spin(WHEEL_TYPE.NORMAL);
            }
            else if (e.fromGameObj.Equals(_btn_spin_pay[WHEEL_TYPE.NORMAL]))
            {
                // A paid normal spin is accepted only in state 2; any other state is logged and
                // the press is dropped.
                if (cState[WHEEL_TYPE.NORMAL] != 2)
                {
                    Debug.LogError(string.Format("[ WheelCarnival ] User press pay_spin button, but wheel state is {0} ", cState[WHEEL_TYPE.NORMAL]));
                    return true;
                }

                // The purchase itself starts later, in NotifyKind_PayMoney, once the server
                // answers the spin request.
                ReadyToSpin(WHEEL_TYPE.NORMAL);
            }
            else if (e.fromGameObj.Equals(_btn_spin_pay[WHEEL_TYPE.MEGA]))
            {
                ReadyToSpin(WHEEL_TYPE.MEGA);
            }
            else if (e.fromGameObj.Equals(_btn_spin_pay[WHEEL_TYPE.EPIC]))
            {
                ReadyToSpin(WHEEL_TYPE.EPIC);
            }
           
            //description
            else if (e.fromGameObj.Equals(_btn_description))
            {
                pageDescriptionShow();
            }
            else if (e.fromGameObj.Equals(_btn_description_x))
            {
                pageDescriptionHide();
            }


            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns server notices into window state. Wheel-carnival notices carry wheel data, results and
    /// prices; common notices cover room switches, webview closes and failed purchases.
    /// </summary>
    protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
    {
        if (subject.getSubjectKind() == SubjectKind.WHEEL_CARNIVAL)
        {

            switch (notify_kind)
            {
                case WheelCarnivalObs.NotifyKind_COUNTDOWN:

                    // The timer only counts down; the label is written here, and only while the
                    // window is visible.
                    if (visible)
                        _time.text = GMethod.getTimeFromSec(_gTimes);

                    break;

                case WheelCarnivalObs.NotifyKind_UPDATE_WHEEL_INFO:
                    // args[0] is the server's wheel count. A mismatch hides the window and keeps
                    // the old arrays.
                    if ((int)args[0] != MAX_WHEEL_COUNT)
                    {
                        Debug.LogError(string.Format("[ WheelCarnival ] Number of Wheel is inconsistent! Client number is {0}, server number is {1} ", MAX_WHEEL_COUNT, (int)args[0]));
                        visible = false;
                        break;
                    }

                    // args[4] holds the slot count of each wheel. Any count other than 10 hides
                    // the window and returns before cState and the other arrays are replaced.
                    cRewardNum = (List<int>)args[4];

                    foreach (int rewardNum in cRewardNum)
                    {
                        if (rewardNum != MAX_REWARD_COUNT)
                        {
                            Debug.LogError(string.Format("[ WheelCarnival ] Reward number of every Wheel is inconsistent! Client number is {0}, server number is {1} ", MAX_REWARD_COUNT, rewardNum));
                            visible = false;
                            return;
                        }
                    }

                    // Layout of args: [1] states, [2] check codes, [3] list counts, [5] reward
                    // triplets, [6] purchase item ids.
                    cState = (int[])args[1];
                    dwPayItemID = (uint[])args[6];
                    dwSpCheckCode = (uint[])args[2];
                    cRewardListNum = (int[])args[3];
                    cRewardInfo = (List<List<List<uint>>>)args[5];


                    // While the reward box is open the wheels are left as they are.
                    // msgBoxReward_Hide refreshes them when the box closes.
                    if (!_reward_panel.activeSelf)
                        SetWheelInfo();

                    SetVIPInfo();

                    // The client action (3, 4) is sent only when payments are supported.
                    bool pay_support = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
                    if (pay_support)
                    {
                        //取得轉盤資訊
                        cs_net_sender.getInstance.sendClientAction((uint)eActionClientEvent.WHEEL_CARNIVAL, 3, 4);

                    }
                    

                    // The first valid info shows the window; later notices only refresh it.
                    if (!visible)
                    {
                        visible = true;
                        FadeOutWnd();
                    }

                    break;

                case WheelCarnivalObs.NotifyKind_RECEIVED_ROTATE_WHEEL:
                    //收到轉盤亂數資訊
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();

                    // Server packs the prize as wheel*10000 + slot*100 + the spun wheel's state (0
                    // a free spin), e.g. 20703 means wheel 2, slot 7, state 3; the last two digits
                    // become the spun wheel's state.
                    _gRewardWheelType = (int)args[1] / 10000;
                    _gRewardIndex = ((int)args[1] / 100) % 100;

                    // args[0] / 100 selects the wheel, matching the wheel * 100 + 3 code that Spin
                    // sends, so 203 selects wheel 2.
                    cState[((int)args[0] / 100)] = ((((int)args[1]) % 10000) % 100);

                    // While a webview is open the rotation waits. NotifyKind_Webview_Closed starts
                    // it later with the same _nowSpinWheel.
                    if (cs_main.getInstance.getCsWS.WebViewExist())
                    {
                        _flag_RotateWheelAfterWebViewClosed = true;
                    }
                    else
                    {
                        startToRotateWheel(_nowSpinWheel);
                    }

                    UnLockSpinPayBtn();
                    break;

                case WheelCarnivalObs.NotifyKind_RECEIVED_REWARD:
                    // A reward for a wheel other than the pressed one is logged and hides the
                    // window without showing anything.
                    if (((int)args[0] / 100) != _nowSpinWheel)
                    {
                        Debug.LogError(string.Format("[ WheelCarnival ]  NotifyKind_RECEIVED_REWARD error ! SpiningWheel is incosistent : client[SpiningWheel is {0}] and server[SpiningWheel is {1}] ! ", _nowSpinWheel, ((int)args[0] / 100)));
                        visible = false;
                        break;
                    }

                    if (GameConfig.DEBUG)
                        Debug.Log("[ WheelCarnival ] NotifyKind_RECEIVED_REWARD ready to show reward Wnd ");
                    // The tween moves the panel to its own position, so nothing changes on screen.
                    // It serves as a 2-second delay before onServerGetRewardCompleted.
                    TweenParms _p_x = new TweenParms();
                    _p_x.Prop("localPosition", _reward_panel.transform.localPosition);
                    _p_x.OnComplete(onServerGetRewardCompleted);

                    Holoville.HOTween.HOTween.To(_reward_panel.transform, 2f, _p_x);

                    // cState here already holds the value from the rotate notice, so 0 marks a
                    // free normal-wheel spin.
                    if (_nowSpinWheel == WHEEL_TYPE.NORMAL && cState[_nowSpinWheel] == 0)
                    {
                        _flag_fx_changeshow = true;
                    }

                    break;

                case WheelCarnivalObs.NotifyKind_UPDATE_COUNTDOWN_SEC:
                    // onDecSec continues counting down from this value while the timer is still
                    // running.
                    _gTimes = (int)args[0];
                    break;

                    //收到最新錢的資訊
                case WheelCarnivalObs.NotifyKind_PayMoney:
                    //當NotifyKind_SpinBtn指令送出，收到最新的錢數，要立刻轉動
                    // 點完pay_spin後，sever先傳來payMoney及接著flag_RequestSpin
                    if (_nowSpinWheel != -1 && cState[_nowSpinWheel] == 2 && _flag_haveToReRotateWheelType == -1)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("[ WheelCarnival ] PAY_READY_TO_SPIN =  " + _nowSpinWheel.ToString());
                        // A paid spin is waiting, so this notice starts the store purchase for the
                        // pressed wheel. Otherwise args[0] to args[2] are the three price strings.
                        readyToPurchase(_nowSpinWheel);
                    }

                    else
                    {
                        for (int i = 0; i < MAX_WHEEL_COUNT; i++)
                        {
                            _label_pay_money[i].text = (string)args[i];

                            if (GameConfig.DEBUG)
                                Debug.Log("[ WheelCarnival ] NotifyKind_PayMoney update price =  " + (string)args[i]);
                        }
                    }

                   
                    break;
            }
        }
        else if (subject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case CommonObs.NotifyKind_ROOM_SWITCH:
                    // The action (3, 0) is sent here and again after every reward.
                    cs_net_sender.getInstance.sendClientAction((uint)eActionClientEvent.WHEEL_CARNIVAL, 3, 0);
                    break;

                case CommonObs.NotifyKind_Webview_Closed:
                    // 回金流頁
                    if (GameConfig.DEBUG)
                        Debug.Log("[3rd Purchase] WheelCarnival get message from NotifyKind_Webview_Closed");
                    // Both purchase paths end here: the buttons are unlocked, and a rotation held
                    // back by the webview now starts.
                    UnLockSpinPayBtn();

                    if (_flag_RotateWheelAfterWebViewClosed)
                    {
                        _flag_RotateWheelAfterWebViewClosed = false;
                        startToRotateWheel(_nowSpinWheel);
                    }

                    break;

                case CommonObs.NotifyKind_IAP_PurchaseFailed:
                    if (GameConfig.DEBUG)
                        Debug.Log("[WheelCarnival] WheelCarnival get message [NotifyKind_IAP_PurchaseFailed]");

                    // A failed purchase only unlocks the buttons. The spin fields keep their
                    // values until the window closes or a reward completes.
                    UnLockSpinPayBtn();
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Besides toggling the panel, the open animation replays whenever the window becomes visible.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);

        if (isVisible)
            FadeOutWnd();
    }

    /// <summary>
    /// Rebuilds the buttons, overlays and slot labels of every wheel from cState, then re-spins any
    /// wheel left in state 1 or 3.
    /// </summary>
    private void SetWheelInfo()
    {
        // NormalDisable is not reset for each wheel. Because the normal wheel is index 0 and is
        // handled first, only its own state decides its list; the other wheels always use list 0.
        bool NormalDisable = false;
        for (int wheel = 0; wheel < MAX_WHEEL_COUNT; ++wheel)
        {
            _btn_spin_effect01[wheel].GetComponent<TweenScale>().ResetToBeginning();
            _btn_spin_pay_effect01[wheel].GetComponent<TweenScale>().ResetToBeginning();

            _btn_spin_effect01[wheel].GetComponent<TweenAlpha>().ResetToBeginning();
            _btn_spin_effect02[wheel].GetComponent<TweenAlpha>().ResetToBeginning();

            _btn_spin_pay_effect01[wheel].GetComponent<TweenAlpha>().ResetToBeginning();
            _btn_spin_pay_effect02[wheel].GetComponent<TweenAlpha>().ResetToBeginning();

            // Both buttons and the overlay are hidden first, so that each state case shows only
            // its own widget.
            _btn_spin[wheel].SetActive(false);
            _btn_spin_pay[wheel].SetActive(false);
            _obj_spin_disable[wheel].SetActive(false);

            switch (cState[wheel])
            {
                case 0:
                    _btn_spin[wheel].SetActive(true);
                    NormalDisable = true;
                    break;

                // States 1 and 3 record the wheel in _flag_haveToReRotateWheelType. The re-spin
                // after the loop then picks it up.
                case 1:
                    showSpinBtnDisable(wheel, SPIN_BTN_UI_STATE.ON_PRESS);
                    NormalDisable = true;
                    _flag_haveToReRotateWheelType = wheel;
                    break;

                case 2:
                    _btn_spin_pay[wheel].SetActive(true);
                    break;

                case 3:
                    showSpinBtnDisable(wheel, SPIN_BTN_UI_STATE.ON_PRESS);
                    _flag_haveToReRotateWheelType = wheel;
                    break;

                case 4:
                    showSpinBtnDisable(wheel, SPIN_BTN_UI_STATE.DISABLE);
                    break;

                default:
                    break;
            }

            // Wheels other than the normal one in state 0 or 1 are only logged; they are still
            // drawn as the switch set them.
            if (wheel != WHEEL_TYPE.NORMAL)
            {
                if (cState[wheel] == 0 || cState[wheel] == 1)
                    Debug.LogError(string.Format("[ WheelCarnival ] Wheel number[{0}] shouldn't have free spin state ! ", wheel));
               
            }

            // Example: a normal wheel in state 2 reads list 1, and one in state 0 reads list 0.
            int reward_index = (NormalDisable == false && wheel == WHEEL_TYPE.NORMAL) ? 1 : 0 ;

            SetWheelItemInfo(wheel, reward_index);
        }

        // If several wheels are in state 1 or 3, the last one found is re-spun. With no result
        // held, Spin requests a new one from the server.
        if (_flag_haveToReRotateWheelType != -1)
        {
            _nowSpinWheel = _flag_haveToReRotateWheelType;
            Spin(_flag_haveToReRotateWheelType);
        }
    }

    /// <summary>
    /// Applies the same list rule to a single wheel without touching its buttons. After a free
    /// spin, changeShowStart uses it so the normal wheel shows the list for its new state.
    /// </summary>
    private void RefreshWheelItemInfo(int wheel_type)
    {
        bool NormalDisable = false;
       
        switch (cState[wheel_type])
        {
            case 0:              
                NormalDisable = true;
                break;

            case 1:
                NormalDisable = true;
                break;

            default:
                break;
        }

        int reward_index = (NormalDisable == false && wheel_type == WHEEL_TYPE.NORMAL) ? 1 : 0;

        SetWheelItemInfo(wheel_type, reward_index);
    }

    /// <summary>
    /// Fills the ten labels from triplets. Type 10 shows a named item, type 1 cash, and type 9 a
    /// scaled amount; any other type leaves the label empty.
    /// </summary>
    private void SetWheelItemInfo(int wheel_type, int reward_list_index)
    {
        for (int j = 0; j < MAX_REWARD_COUNT; ++j)
        {
            string label_string = string.Empty;

            // Each slot takes three entries, so slot j = 4 reads its type at 12 and its amount at
            // 13.
            int reward_wayNumber = (int)cRewardInfo[wheel_type][reward_list_index][j * 3];

            // reward is Non-Money
            if (reward_wayNumber == MAX_REWARD_COUNT)
            {
                // The item entry is looked up with the type code itself, and its name id is turned
                // into text.
                cs_wheelreward_xml reward = cs_xml_data.getInstance.getWheelReward((int)cRewardInfo[wheel_type][reward_list_index][j * 3]);
                label_string = cs_xml_data.getInstance.getStr(reward.name);
            }

            // reward is Normal Money
            else if (reward_wayNumber == 1)
            {
                label_string = GMethod.conversionCash(cRewardInfo[wheel_type][reward_list_index][j * 3 + 1], 1);
            }

            // reward is BigCoin
            else if (reward_wayNumber == 9)
            {
                // The amount is scaled by 10000, so 5 becomes 50000. Values above 20,000,000,000
                // are logged but still shown.
                ulong moneyNumber = cRewardInfo[wheel_type][reward_list_index][j * 3 + 1] * 10000ul;
                if (moneyNumber > 20000000000ul)
                {
                    Debug.LogError("[ WheelCarnival ] Reward number is over REWARD_TYPE.BIG_COIN_MAX!!!!");
                }

                label_string = GMethod.conversionCash(moneyNumber, 2);
            }

            _label_reward[wheel_type][j].text = label_string;
        }
    }

    /// <summary>
    /// Fills five badges with consecutive VIP levels, starting at the player's own level.
    /// </summary>
    private void SetVIPInfo()
    {
        // vip lv formula
        int calc_vip_lv = 1;

        // formula
        int vip_lv = cs_player_self_data.getInstance.vip_level;

        // center if vip = 0
        int center = 0;
        for (int i = 0; i < VIP_INFO_MAX_NUM; i++)
        {
            // Example: at level 8 with a maximum of 10, badges 0 to 2 show 8, 9 and 10, and badges
            // 3 and 4 are hidden.
            calc_vip_lv = vip_lv + i;

            // show player vip lv first.
            if (calc_vip_lv > cs_main.getInstance.getVipMaxLv)
            {
                _vip[i].gameObject.SetActive(false);
            }
            else
            {
                if (_vip[i].gameObject.activeSelf == false)
                {
                    _vip[i].gameObject.SetActive(true);
                }
                _vip_sprite[i].spriteName = DefVIP.IconName(calc_vip_lv);

                cs_vip_factor_data_xml temp_vip_data = cs_xml_data.getInstance.getVipData(calc_vip_lv);

                _vip_label[i].text = temp_vip_data.getDisplayStringFromType(1u);

                // center is 0, so badge 0, the player's own level, is drawn above the others at
                // depths 7 and 6 instead of 4 and 3.
                if (center == i)
                {
                    _vip_sprite[i].depth = 7;
                    _vip_label[i].depth = 7;
                    _vip_bg_sprite[i].depth = 6;
                }
                else
                {
                    _vip_sprite[i].depth = 4;
                    _vip_label[i].depth = 4;
                    _vip_bg_sprite[i].depth = 3;
                }
            }
        }
    }

    /// <summary>
    /// Opens the window: scale goes from 0.2 to 1 over 0.3 s. It also clears fog and reward
    /// animations and unlocks the buttons.
    /// </summary>
    private void FadeOutWnd()
    {
        _tween.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Holoville.HOTween.HOTween.To(_tween.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseOutCubic));

        SetWheelToDefault();
    }

    /// <summary>
    /// Shrinks the window to zero over 0.2 s. onCompleteFX_CloseWnd resets the spin fields and
    /// hides the window only when the tween ends.
    /// </summary>
    private void FadeInWnd()
    {
        Holoville.HOTween.HOTween.To(_tween.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutCubic).OnComplete(onCompleteFX_CloseWnd));

        _wnd_PurchaseRemind.SetActive(false);
    }

    private void onCompleteFX_CloseWnd()
    {
        initVariablesZone();

        _wnd_PurchaseRemind.SetActive(false);
        visible = false;
    }

    /// <summary>
    /// The check runs before LockSpinPayBtn, so an unsupported payment returns without locking
    /// anything.
    /// </summary>
    private void ReadyToSpin(int spin_wheel_type)
    {
        if (!cs_main.getInstance.getCsIAP.checkPaymentSupport(true))
        {
            return;
        }

        LockSpinPayBtn();

        _nowSpinWheel = spin_wheel_type;
        Spin(_nowSpinWheel);
    }

    /// <summary>
    /// Pops the wheel, lifts its panel in depth, and then either requests a result or starts
    /// rotating the wheel once the pop ends.
    /// </summary>
    private void Spin(int spin_wheel_type)
    {
        _nowPerformWheel = spin_wheel_type;

        //將另外兩個輪盤移到後方
        int depth_backest = 0;
        // The wheel swaps depth with the higher of the neighbours it is compared to. Wheels 0 and
        // 2 compare with their one neighbour and keep their depth if theirs is higher; wheel 1
        // always trades with the higher of 0 and 2.
        if (_nowPerformWheel == 0)
        {
            depth_backest = _panels_wheel[_nowPerformWheel].depth > _panels_wheel[_nowPerformWheel + 1].depth ? _nowPerformWheel : _nowPerformWheel + 1;
        }
        else if (_nowPerformWheel == 2)
        {
            depth_backest = _panels_wheel[_nowPerformWheel].depth > _panels_wheel[_nowPerformWheel - 1].depth ? _nowPerformWheel : _nowPerformWheel - 1;
        }
        else
        {
            depth_backest = _panels_wheel[_nowPerformWheel - 1].depth > _panels_wheel[_nowPerformWheel + 1].depth ? _nowPerformWheel - 1 : _nowPerformWheel + 1;
        }

        if (depth_backest != _nowPerformWheel)
        {
            int tmp_depth;
            tmp_depth = _panels_wheel[_nowPerformWheel].depth;
            _panels_wheel[_nowPerformWheel].depth = _panels_wheel[depth_backest].depth;
            _panels_wheel[depth_backest].depth = tmp_depth;
        }

        // The pop grows the panel by 0.1 over 0.1 s and returns it over 0.15 s. A scale of 1 goes
        // to 1.1 and back to 1.
        float scale_depth = 0.1f;        

        Sequence s = new Sequence(new SequenceParms().AutoKill(true));

        TweenParms _p_ScaleUp_Common = new TweenParms();

        _p_ScaleUp_Common.Prop("localScale", new Vector3(_panels_wheel[spin_wheel_type].transform.localScale.x + scale_depth, _panels_wheel[spin_wheel_type].transform.localScale.y + scale_depth, 0f));
        _p_ScaleUp_Common.Ease(EaseType.EaseOutBack);

        s.Append(HOTween.To(_panels_wheel[spin_wheel_type].transform, 0.1f, _p_ScaleUp_Common));

        TweenParms _p_ScaleDown = new TweenParms();

        _p_ScaleDown.Prop("localScale", new Vector3(_panels_wheel[spin_wheel_type].transform.localScale.x, _panels_wheel[spin_wheel_type].transform.localScale.y, 0f));
        _p_ScaleDown.Ease(EaseType.EaseInCirc);

        s.Append(HOTween.To(_panels_wheel[spin_wheel_type].transform, 0.15f, _p_ScaleDown));

        // A held result, from a cascade or a re-spin, goes straight to rotation. Otherwise the
        // load page is shown and wheel * 100 + 3 is sent with sub-code 1, so wheel 2 sends 203.
        if (_gRewardWheelType != -1)
        {
            s.AppendCallback(cbOnCompletedFadeInWheel, spin_wheel_type);
        }
        else
        {        
            if(_gRewardWheelType == -1)
            {
                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                //轉動轉盤
                cs_net_sender.getInstance.sendClientAction((uint)eActionClientEvent.WHEEL_CARNIVAL, (spin_wheel_type * 100 + 3), 1);
            }
        }

        s.Play();

    }

    /// <summary>
    /// The TweenEvent parameters hold the wheel index that AppendCallback was given.
    /// </summary>
    void cbOnCompletedFadeInWheel(TweenEvent data)
    {        
        startToRotateWheel((int)((object[])data.parms)[0]);
    }

    /// <summary>
    /// Hides the close and description buttons, covers each wheel's buttons with overlays, and fogs
    /// every wheel except the one animating. onServerGetRewardCompleted and SetWheelToDefault undo
    /// this.
    /// </summary>
    void startToRotateWheel(int spin_wheel_type)
    {
        _btn_x.SetActive(false);
        _btn_description.SetActive(false);      

        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            _btn_spin[i].SetActive(false);
            _btn_spin_pay[i].SetActive(false);
            if (cState[i] == 4)
                showSpinBtnDisable(i, SPIN_BTN_UI_STATE.DISABLE);
            else
                showSpinBtnDisable(i, SPIN_BTN_UI_STATE.ON_PRESS);

            if (i != _nowPerformWheel)
            {
                _fx_wheel_fog[i].SetActive(true);
            }
            else
            {
                _fx_wheel_fog[i].SetActive(false);
            }
        }

        _wheelLight[spin_wheel_type].GetComponent<UIPlayTween>().Play(true);

        int stop_index = -1;

        // Only the winning wheel stops on the won slot. Earlier wheels in a cascade stop on their
        // first type-10 slot, read from list 1 when the normal wheel is in state 3.
        if (_nowPerformWheel == _gRewardWheelType)
        {
            stop_index = _gRewardIndex;
        }
        else
        {
            int reward_index = 0;
            if (spin_wheel_type == WHEEL_TYPE.NORMAL && cState[spin_wheel_type] == 3)
            {
                reward_index = 1;
            }

            for (int i = 0; i < MAX_REWARD_COUNT; ++i)
            {
                if (cRewardInfo[spin_wheel_type][reward_index][i * 3] == 10u)
                {
                    stop_index = i;
                    break;
                }
            }

            // With no type-10 slot to stop on, the wheel can't be placed, so the window is hidden.
            if (stop_index == -1)
            {
                Debug.LogError(string.Format("[ WheelCarnival ] Rotate Wheel ERROR ! Couldn't find correct reward index in rewardInfo from spin_wheel_type {0} ! ", spin_wheel_type));
                visible = false;
                return;
            }
        }

        // The integer form of Random.Range excludes the upper bound, so rounds is 3 to 7.
        int rounds = UnityEngine.Random.Range(3, 8);

        // Example: rounds = 4 and slot 3 (108 degrees) give 4 + 0.3 = 4.3 s.
        float duration = (1f * rounds) + (1f * (WHEELCARNIVAL_BOUNS_ANGLE[stop_index] / 360));

        // The target is always six full turns plus the slot angle, 2160 + 108 = 2268 for slot 3.
        // rounds changes only the duration.
        float destination = 6 * 360 + WHEELCARNIVAL_BOUNS_ANGLE[stop_index];

        Holoville.HOTween.HOTween.To(_turn_circle_obj[spin_wheel_type].transform, duration, new TweenParms().Prop("eulerAngles", new Vector3(0, 0, destination)).Ease(EaseType.EaseOutCirc).OnComplete(RotateWheelToEnd, spin_wheel_type));
    }

    /// <summary>
    /// Plays the stopped wheel's animation. Pressing wheel 0 and winning on wheel 2 rotates wheels
    /// 0, 1 and 2 in turn. After the last wheel, the done action uses _nowSpinWheel, not the last
    /// wheel.
    /// </summary>
    void RotateWheelToEnd(TweenEvent data)
    {
        int rotateWheelFinishType = (int)((object[])data.parms)[0];

        _reward_animation[rotateWheelFinishType].EnableAndPlay();

        if ((rotateWheelFinishType < _gRewardWheelType) && rotateWheelFinishType < MAX_WHEEL_COUNT)
        {
            Spin((rotateWheelFinishType + 1));
            return;
        }

        //轉動完成
            cs_net_sender.getInstance.sendClientAction((uint)eActionClientEvent.WHEEL_CARNIVAL, (_nowSpinWheel * 100 + 3), 2);
    }

    /// <summary>
    /// Runs after the 2-second delay. The reward box must be shown before initVariablesZone,
    /// because it reads the reward fields that the reset clears.
    /// </summary>
    private void onServerGetRewardCompleted()
    {
        msgBoxReward_Show();


        _btn_x.SetActive(true);
        _btn_description.SetActive(true);

        //清除warrning
        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            // Each Wheel_Light needs at least 15 children, each with a TweenAlpha and a
            // TweenScale.
            for (int j = 0; j < 15; ++j)
            {
                _wheelLight[i].transform.GetChild(j).GetComponent<TweenAlpha>().ResetToBeginning();
                _wheelLight[i].transform.GetChild(j).GetComponent<TweenAlpha>().enabled = false;
                _wheelLight[i].transform.GetChild(j).GetComponent<TweenScale>().ResetToBeginning();
                _wheelLight[i].transform.GetChild(j).GetComponent<TweenScale>().enabled = false;
            }
        }

        // The same action sent on a room switch.
        cs_net_sender.getInstance.sendClientAction((uint)eActionClientEvent.WHEEL_CARNIVAL, 3, 0);

        initVariablesZone();
    }

    /// <summary>
    /// Resets the four spin fields and the re-spin marker to -1, which Spin reads as no result and
    /// no pending wheel.
    /// </summary>
    private void initVariablesZone()
    {
        _nowPerformWheel = -1;
        _nowSpinWheel = -1;

        _gRewardWheelType = -1;
        _gRewardIndex = -1;
        _flag_haveToReRotateWheelType = -1;
    }

    /// <summary>
    /// Always shows the overlay. Only ON_PRESS and DISABLE change its sprite, to the "_3" and "_4"
    /// art for each wheel.
    /// </summary>
    private void showSpinBtnDisable(int wheelType, int state)
    {
        _obj_spin_disable[wheelType].SetActive(true);
        if (state == SPIN_BTN_UI_STATE.ON_PRESS)
        {
            if (wheelType == WHEEL_TYPE.NORMAL)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_purple_wheel_3";
            }
            else if (wheelType == WHEEL_TYPE.MEGA)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_silver_wheel_3";
            }
            else if (wheelType == WHEEL_TYPE.EPIC)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_golden_wheel_3";
            }
        }
        else if (state == SPIN_BTN_UI_STATE.DISABLE)
        {
            if (wheelType == WHEEL_TYPE.NORMAL)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_purple_wheel_4";
            }
            else if (wheelType == WHEEL_TYPE.MEGA)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_silver_wheel_4";
            }
            else if (wheelType == WHEEL_TYPE.EPIC)
            {
                _obj_spin_disable_bg[wheelType].spriteName = "wheel_carnival_golden_wheel_4";
            }
        }
    }

    /// <summary>
    /// Removes fog and reward animations from all wheels and unlocks the buttons.
    /// </summary>
    private void SetWheelToDefault()
    {
        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            _fx_wheel_fog[i].SetActive(false);
            _reward_animation[i].Disable();
        }

        UnLockSpinPayBtn();

    }

    /// <summary>
    /// Turns off the colliders so the buttons ignore clicks without being hidden.
    /// </summary>
    private void LockSpinPayBtn()
    {
        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            _btn_spin[i].GetComponent<BoxCollider>().enabled = false;
            _btn_spin_pay[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void UnLockSpinPayBtn()
    {
        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            _btn_spin[i].GetComponent<BoxCollider>().enabled = true;
            _btn_spin_pay[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Lowers the count by one per tick. At zero it stops the timer instead of going negative.
    /// </summary>
    private void onDecSec(object source, System.Timers.ElapsedEventArgs e)
    {
        if (_gTimes > 0)
        {
            _gTimes--;
        }
        else
        {
            _gTimer.Stop();
        }
    }

    /// <summary>
    /// Fills the reward text, shows the coin effect and times the close button and the effect's
    /// end.
    /// </summary>
    private void msgBoxReward_Show()
    {
        _reward_panel.SetActive(true);

        if (_nowSpinWheel == WHEEL_TYPE.NORMAL && cState[_nowSpinWheel] == 0)
        {
            // A free spin pays the amount from list 0 of the winning slot.
            double mainNumber = cRewardInfo[_gRewardWheelType][0][_gRewardIndex * 3 + 1];

            //免費獎勵
            _reward_content.text = (cs_xml_data.getInstance.getStr(9113).Replace("%S1", GMethod.conversionCashPoint(mainNumber))).Replace("\\n", "\n");

        }
        else
        {
            // A paid reward reads list 1 only when the normal wheel was both pressed and the one
            // that won. A cascade that reaches another wheel reads list 0.
            double ZenbevanNumber = 0;
            if (_nowSpinWheel == WHEEL_TYPE.NORMAL && _nowPerformWheel == WHEEL_TYPE.NORMAL)
            {
                //付費獎勵                
                ZenbevanNumber = cRewardInfo[_gRewardWheelType][1][_gRewardIndex * 3 + 1];
            }
            else
            {
                ZenbevanNumber = cRewardInfo[_gRewardWheelType][0][_gRewardIndex * 3 + 1];
            }

            cs_vip_factor_data_xml vip = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);

            // %S3 adds the VIP bonus: with a PayScale of 20 and 1000, it shows (0.2 + 1) * 1000 =
            // 1200.
            _reward_content.text = (cs_xml_data.getInstance.getStr(9114).Replace("%S1", GMethod.conversionCashPoint(ZenbevanNumber))
                // get vip percent show.
                .Replace("%S2", vip.getDisplayStringFromType(1u))
                .Replace("%S3", GMethod.conversionCashPoint((vip.PayScale * 0.01 + 1) * ZenbevanNumber))).Replace("\\n", "\n");

        }

        _effect_coin_gold.SetActive(true);

        // The close button appears after 0.7 s and grows over 0.08 s. stopCoinFX runs 4.3 s later,
        // about 5.08 s after the box opens.
        _reward_btn_x.transform.localScale = Vector3.zero;

        float delay = 0.7f;

        Sequence s = new Sequence(new SequenceParms().AutoKill(true));

        s.AppendInterval(delay);
        s.Append(HOTween.To(_reward_btn_x.transform, 0.08f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 0f)).Ease(EaseType.EaseOutSine)));
        s.AppendInterval(5f - delay);

        s.AppendCallback(stopCoinFX);

        s.Play();

    }

    /// <summary>
    /// Closing the box either plays the slot reveal after a free spin or rebuilds the wheels
    /// directly.
    /// </summary>
    void msgBoxReward_Hide()
    {
        _reward_panel.SetActive(false);

        _effect_coin_gold.SetActive(false);
        if (_flag_fx_changeshow)
        {
            _flag_fx_changeshow = false;
            changeShowStart();
        }
        else
        {
            RefreshWheel();
        }
    }

    /// <summary>
    /// Shows the normal wheel's new labels, fogs the other two wheels, hides all ten slots, and
    /// reveals them again one at a time.
    /// </summary>
    private void changeShowStart()
    {
        RefreshWheelItemInfo(WHEEL_TYPE.NORMAL);

        _fx_wheel_fog[WHEEL_TYPE.NORMAL].SetActive(false);
        _fx_wheel_fog[WHEEL_TYPE.MEGA].SetActive(true);
        _fx_wheel_fog[WHEEL_TYPE.EPIC].SetActive(true);

        for (int i = 0; i < MAX_WHEEL_COUNT; ++i)
        {
            _reward_animation[i].Disable();
        }


        // Ten slots 0.08 s apart plus one more interval means RefreshWheel runs after 0.88 s.
        float deltaf = 0.08f;

        Sequence s = new Sequence(new SequenceParms());

        for (int cntGold = 0; cntGold < MAX_REWARD_COUNT; ++cntGold)
        {
            s.AppendInterval(deltaf);
            s.AppendCallback(cbChangeShowFX, cntGold);
            _fx_item_changeshow[cntGold].SetActive(false);
        }
        s.AppendInterval(deltaf);
        s.AppendCallback(RefreshWheel);
        s.Play();
    }

    /// <summary>
    /// Shows one slot and plays its tween; the slot index comes from AppendCallback.
    /// </summary>
    void cbChangeShowFX(TweenEvent data)
    {
        int gCounter = (int)((object[])data.parms)[0];
        _fx_item_changeshow[gCounter].SetActive(true);
        _fx_item_changeshow[gCounter].GetComponent<UIPlayTween>().Play(true);
    }

    /// <summary>
    /// SetWheelInfo runs before SetWheelToDefault, so a re-spin that it starts keeps its fog and
    /// lock cleared by the default reset.
    /// </summary>
    private void RefreshWheel()
    {
        SetWheelInfo();
        SetWheelToDefault();
    }

    /// <summary>
    /// Setting loop to false lets every particle system finish its current cycle instead of being
    /// cut off.
    /// </summary>
    private void stopCoinFX()
    {
        //xxx main particle stop
        ParticleSystem.MainModule _m_main = _effect_coin_gold.GetComponent<ParticleSystem>().main;
        _m_main.loop = false;

        //xx all particle stop
        ParticleSystem[] _m_childs = _effect_coin_gold.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < _m_childs.Length; ++i)
        {
            _m_main = _m_childs[i].main;
            _m_main.loop = false;
        }
    }

    void pageDescriptionShow()
    {
        _page_description.SetActive(true);
    }

    void pageDescriptionHide()
    {
        _page_description.SetActive(false);
    }


    /// <summary>
    /// The product id is chosen by the wheel passed in; the item id comes from dwPayItemID at
    /// _nowSpinWheel.
    /// </summary>
    private void readyToPurchase(int spinWheelType)
    {
        int pid = 0;
        if (spinWheelType == WHEEL_TYPE.NORMAL)
        {
            pid = 17010;
        }
        else if (spinWheelType == WHEEL_TYPE.MEGA)
        {
            pid = 17040;
        }
        else if (spinWheelType == WHEEL_TYPE.EPIC)
        {
            pid = 17100;
        }

        cs_main.getInstance.getCsIAP.Purchase(pid, (int)dwPayItemID[_nowSpinWheel]);
    }


    /// <summary>
    /// Target of the close-purchase delegate; it only sets the flag.
    /// </summary>
    void SetCloseWheelFlag()
    {
        _flag_close_wheel = true;
    }

    /// <summary>
    /// Adds the delegate, or replaces an existing one keyed by this window, so it is never
    /// registered twice.
    /// </summary>
    public void AddClosePurchaseFunc()
    {
        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> _temp_close_purchases = cs_main.getInstance.closePurchases;
        if (_temp_close_purchases.ContainsKey(this))
        {
            _temp_close_purchases[this] = SetCloseWheelFlag;
        }
        else
        {
            _temp_close_purchases.Add(this, SetCloseWheelFlag);
        }
    }

    /// <summary>
    /// Removes the entry only if it exists, so a second call does nothing.
    /// </summary>
    public void RemoveClosePurchaseFunc()
    {
        Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> _temp_close_purchases = cs_main.getInstance.closePurchases;
        if (_temp_close_purchases.ContainsKey(this))
        {
            _temp_close_purchases.Remove(this);
        }
    }
}
