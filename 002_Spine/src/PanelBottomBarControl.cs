/*
 * Runs the lobby bottom bar. It subscribes to four observers in the constructor and to
 * activity-data updates in V_Create, then reacts through V_OnNguiBridge and OnUpdateState.
 * Creation wires every button, hides the collect countdown and all notification dots, and picks
 * which activity buttons to show; each activity refresh recomputes the main activity button, the
 * sub-activity button and the free-spin state from the activity manager. Notifications show or
 * hide the whole bar, drive the collect countdown, and switch the gift, friend-request and club
 * dots. Each button handler first logs its button id through sendNewPlayerLog and then opens the
 * matching UI or sends a request.
 */
using System;
using System.Collections;
using UnityEngine;

public class PanelBottomBarControl : UIBasePanelControl
{
    private PanelBottomBar _uiPanel;

    public PanelBottomBarControl() : base(false, false, null)
    {
        // Registers for the lobby table, collect bonus, gift and club notifications, whose subject
        // kinds V_OnNguiBridge checks.
        AttachObesrvCb(LobbyTableObs.Instance);
        AttachObesrvCb(CollectBonusObs.Instance);
        AttachObesrvCb(GiftObs.Instance);
        AttachObesrvCb(ClubObs.Instance);
    }

    protected override string PrefabName
    {
        get { return "lobby/BottomBar/PanelBottomBar"; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        // Refreshes the activity areas and the free-spin button whenever ActivityDataRegister
        // raises the AS event.
        _uiObj.AddEvent(ActivityDataRegister.Instance, EventParameters.AS, OnUpdateState);

        _uiPanel = (PanelBottomBar)_uiObj;
        _uiPanel.ButtonFriend.AddEvent(OnClickFriend);
        _uiPanel.ButtonTournament.AddEvent(OnClickTournament);
        _uiPanel.ButtonBoss.AddEvent(OnClickBoss);
        _uiPanel.ButtonUnionsBattle.AddEvent(OnClickUnionsBattle);
        _uiPanel.ButtonLuckyBox.AddEvent(OnClickLuckyBox);
        _uiPanel.ButtonMoneyRebound.AddEvent(OnClickMoneyRebound);
        _uiPanel.ButtonDailyRank.AddEvent(OnClickDailyRank);
        _uiPanel.ButtonMarbles.AddEvent(OnClickMarbles);
        _uiPanel.ButtonVip.AddEvent(OnClickVip);
        _uiPanel.ButtonClub.AddEvent(OnClickClub);
        _uiPanel.ButtonCollect.AddEvent(OnClickCollect);
        _uiPanel.ButtonFreespin.AddEvent(OnClickFreeSpin);

        // The countdown label's parent stays hidden and Collect stays disabled until collect-bonus
        // notification 1001 turns them around.
        _uiPanel.LabelTime.transform.parent.gameObject.SetActive(false);
        _uiPanel.ButtonCollect.Interactable = false;

        UpdateActivityArea();
        UpdateSubActivityArea();
        UpdateFreeSpin();

        // The club button is set here only when the system is already open; otherwise it keeps the
        // prefab's state until notification 1031 arrives.
        if (cs_main.getInstance.getCC.isSystemOpen)
        {
            SetClubOpen(true);
        }

        // All dots start hidden; only the notification handlers turn them on.
        _uiPanel.ObjClubNotify.SetActive(false);
        _uiPanel.ObjGiftNotify.SetActive(false);
        _uiPanel.ObjFriendRequestNotify.SetActive(false);
        _uiPanel.ObjCollectNotify.SetActive(false);

        _uiPanel.SetOrder(DefNguiOrder.BOTTOM_BAR);
    }

    private void SetClubOpen(bool open)
    {
        _uiPanel.ButtonClub.Interactable = open;
    }

    private void setClubNotifyNum(int num)
    {
        // Any nonzero count, negative included, shows the dot.
        if (num != 0)
        {
            _uiPanel.ObjClubNotify.SetActive(true);
        }
        else
        {
            _uiPanel.ObjClubNotify.SetActive(false);
        }
    }

    private void setGiftNotifyNum(string num)
    {
        // The count arrives as text, and only the exact string "0" hides the dot; any other text,
        // such as "00", shows it.
        if (!num.Equals("0"))
        {
            _uiPanel.ObjGiftNotify.SetActive(true);
        }
        else
        {
            _uiPanel.ObjGiftNotify.SetActive(false);
        }
    }

    private void setFriendRequestNotifyNum(string num)
    {
        // Uses the same text rule as the gift dot: only "0" hides it.
        if (!num.Equals("0"))
        {
            _uiPanel.ObjFriendRequestNotify.SetActive(true);
        }
        else
        {
            _uiPanel.ObjFriendRequestNotify.SetActive(false);
        }
    }

    /// <summary>
    /// 更新活動顯示區域
    /// </summary>
    private void UpdateActivityArea()
    {
        // Only one button in this area is shown, by priority: boss, then unions battle, then
        // tournament; if none applies, the area stays empty.
        _uiPanel.ButtonTournament.gameObject.SetActive(false);
        _uiPanel.ButtonBoss.gameObject.SetActive(false);
        _uiPanel.ButtonUnionsBattle.gameObject.SetActive(false);

        if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.BOSS))
        {
            _uiPanel.ButtonBoss.gameObject.SetActive(true);
        }
        else if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.UNIONS_BATTLE))
        {
            _uiPanel.ButtonUnionsBattle.gameObject.SetActive(true);
        }
        else if (cs_xml_data.getInstance.isTournamentOpen())
        {
            _uiPanel.ButtonTournament.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新活動子顯示區域
    /// </summary>
    private void UpdateSubActivityArea()
    {
        // The sub area follows the same one-button rule, by priority: marbles, lucky box, daily
        // rank, then money rebound.
        _uiPanel.ButtonLuckyBox.gameObject.SetActive(false);
        _uiPanel.ButtonMoneyRebound.gameObject.SetActive(false);
        _uiPanel.ButtonDailyRank.gameObject.SetActive(false);
        _uiPanel.ButtonMarbles.gameObject.SetActive(false);

        if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.MARBLES))
        {
            _uiPanel.ButtonMarbles.gameObject.SetActive(true);
        }
        else if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.LUCKYBOX))
        {
            _uiPanel.ButtonLuckyBox.gameObject.SetActive(true);
        }
        else if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.DAILYRANK))
        {
            _uiPanel.ButtonDailyRank.gameObject.SetActive(true);
        }
        else if (cs_main.getInstance.getActivityMng.CheckActivityState(ActivityInfoManager.EAct.MONEYREBOUND))
        {
            _uiPanel.ButtonMoneyRebound.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新是否顯示FreeSpin按鈕
    /// </summary>
    private void UpdateFreeSpin()
    {
        ActivityManager mng = cs_main.getInstance.getActivityMng;
        bool isOpen = mng.CheckActivityState(ActivityInfoManager.EAct.FS_COIN)
                   || mng.CheckActivityState(ActivityInfoManager.EAct.FS_SILVER);
        // The button stays visible either way; when neither free-spin activity is active, it is
        // disabled and its tweens are stopped.
        _uiPanel.ButtonFreespin.Interactable = isOpen;
        _uiPanel.ButtonFreespin.GetComponentsInChildren<UITweener>().ForEach(x => x.enabled = isOpen);
    }

    private void OnUpdateState(object[] param)
    {
        Debug.LogWarning("Update PanelBottomBar Activity");
        // Same three refreshes that V_Create runs, so the bar follows activity changes after
        // creation.
        UpdateActivityArea();
        UpdateSubActivityArea();
        UpdateFreeSpin();
    }

    private void OnClickFriend(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarFriend);
        SNSInfoSubject.Instance.SubjectNotify(1002, null);
    }

    private void OnClickTournament(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarTournament);
        cs_lobby_main.getInstance.ShowTournamentMenu();
    }

    private void OnClickBoss(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarBoss);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.BOSS, 2);
    }

    private void OnClickUnionsBattle(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarUnionsBattle);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.UNIONS_BATTLE, 2);
    }

    private void OnClickLuckyBox(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarLuckyBox);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.LUCKYBOX, 2);
    }

    private void OnClickMoneyRebound(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarMoneyRebound);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.MONEYREBOUND, 2);
    }

    private void OnClickDailyRank(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarDailyRank);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.DAILYRANK, 2);
    }

    private void OnClickMarbles(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarMarbles);
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(ActivityInfoManager.EAct.MARBLES, 2);
    }

    private void OnClickVip(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarVip);
        PanelVipControl.ShowUI();
    }

    private void OnClickClub(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarClub);
        cs_ngui_club.Create();
    }

    private void OnClickCollect(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarCollect);
        // The collect request is sent only while the network is connected; otherwise the click is
        // just logged.
        if (cs_net_sender.getInstance.isNetConnected())
        {
            cs_net_sender.getInstance.sendClientAction(13u);
        }
    }

    private void OnClickFreeSpin(GameObject button)
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.BottonBarFreeSpin);
        var mng = cs_main.getInstance.getActivityMng;
        // Coin free spin takes priority when both are active; if neither is active, the click is
        // only logged.
        if (mng.CheckActivityState(ActivityInfoManager.EAct.FS_COIN))
        {
            mng.OpenActUIFromNo(ActivityInfoManager.EAct.FS_COIN, 2);
        }
        else if (mng.CheckActivityState(ActivityInfoManager.EAct.FS_SILVER))
        {
            mng.OpenActUIFromNo(ActivityInfoManager.EAct.FS_SILVER, 2);
        }
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            // Lobby-table notifications show or hide the whole bar; 1031 and 1032 are accepted but
            // change nothing.
            switch (notify_kind)
            {
                case 1007:
                case 1012:
                case 1013:
                case 1030:
                    this.Show();
                    break;

                case 1006:
                case 1010:
                case 1015:
                case 1033:
                    this.Hide();
                    break;

                case 1031:
                    break;

                case 1032:
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.COLLECT_BONUS)
        {
            switch (notify_kind)
            {
                case 1000: // Count Down Start
                    {
                        // The countdown text arrives preformatted in args[0]. While it shows,
                        // Collect is disabled and its dot hidden, and 1001 reverses all three.
                        String count_time = args[0].ToString();
                        this._uiPanel.LabelTime.transform.parent.gameObject.SetActive(true);
                        this._uiPanel.LabelTime.ExBBBoldText(count_time);
                        this._uiPanel.ButtonCollect.Interactable = false;
                        this._uiPanel.ObjCollectNotify.SetActive(false);
                        break;
                    }
                case 1001: // Count Down End
                    {
                        this._uiPanel.LabelTime.transform.parent.gameObject.SetActive(false);
                        this._uiPanel.ButtonCollect.Interactable = true;
                        this._uiPanel.ObjCollectNotify.SetActive(true);
                        break;
                    }
                case 1002:
                    // Plays the fly-coin reward effect at the fixed position (-230, -350).
                    PanelFlyCoinControl.ShowForReward(new Vector2(-230, -350));
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.GIFT)
        {
            switch (notify_kind)
            {
                // Notification ids are read per subject kind, so 1007 and 1013 here switch the
                // gift and friend-request dots, whereas the lobby table subject uses them to show
                // the bar.
                case 1007:
                    {
                        setGiftNotifyNum(args[0].ToString());
                        break;
                    }

                case 1013:
                    {
                        setFriendRequestNotifyNum(args[0].ToString());
                        break;
                    }
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.CLUB)
        {
            switch (notify_kind)
            {
                case 1031:
                    {
                        // args[0] must be a boxed bool here, and a boxed int for 1032 and 1035;
                        // any other type makes the unboxing cast throw.
                        bool isSystemOpen = (bool)args[0];
                        SetClubOpen(isSystemOpen);
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("club button is " + isSystemOpen + "by server");
                        }
                    }
                    break;

                case 1032:
                case 1035:
                    {
                        int newNum = (int)args[0];
                        setClubNotifyNum(newNum);
                    }
                    break;
            }
        }
    }
}
