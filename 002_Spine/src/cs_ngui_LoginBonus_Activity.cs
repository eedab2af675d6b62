/*
 * Runs the activity login-bonus panel, which switches between a free-reward look and a pay look.
 * The constructor picks the prefab and bonus data and subscribes to LoginBonusObs. V_Init binds
 * the widgets, including one reward background per free reward day. Observer notifications show
 * the panel (fetching its background textures behind a loading page if they are not yet
 * downloaded), refresh it, play the money animation, or play the receive animations from day 0.
 * Showing the panel calls RefreshUI. V_RefreshUI picks the free state while a login day is
 * unclaimed and the pay state otherwise. The message box OK then moves a finished free reward on
 * to the pay state.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_LoginBonus_Activity : cs_ngui_LoginBonus
{
    /// <summary>
    /// Instance ID of BtnPurchase, cached in V_Init so that click events can be matched against it
    /// by ID.
    /// </summary>
    int ID_BtnPurchase;

    GameObject BtnPurchase;
    UISprite SpriteBtnX;
    UISlicedSprite Bg;
    UISlicedSprite Bg2;
    /// <summary>
    /// One background sprite per free reward day, indexed 0 to FreeRewardDayNum-1, reskinned on
    /// every state switch.
    /// </summary>
    UISprite[] RewardItemBg;
        
    public cs_ngui_LoginBonus_Activity() : base()
    {
        _prefabName = "LoginBonus/PanelLoginBonusActivity";
        NowLoginBonusType = cs__LoginBonusManager.LOGINBONUS_TYPE_ACTIVITY;
        // _BonusData is set here so that V_Init can size RewardItemBg from its FreeRewardDayNum.
        _BonusData = _LoginBonusManager.GetLoginBonusData(cs__LoginBonusManager.LOGINBONUS_TYPE_ACTIVITY);

        attachObesrvCb(LoginBonusObs.Instance);
    }

    protected override void V_Init()
    {
        BtnPurchase = bindGameObject("BtnPurchase");
        ID_BtnPurchase = BtnPurchase.GetInstanceID();
        SpriteBtnX = bindGameObject("ButtonX/background").GetComponent<UISprite>();
        Bg = bindGameObject("background").GetComponent<UISlicedSprite>();
        Bg2 = bindGameObject("background2").GetComponent<UISlicedSprite>();

        // With FreeRewardDayNum 3, this binds Content/RewardItem0/Background through
        // RewardItem2/Background; 0 gives an empty array, and the skin loops then do nothing.
        RewardItemBg = new UISprite[_BonusData.FreeRewardDayNum];
        for (int i = 0; i < _BonusData.FreeRewardDayNum; i++)
            RewardItemBg[i] = bindGameObject(string.Format("Content/RewardItem{0}/Background", i)).GetComponent<UISprite>();
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        int targetID = e.fromGameObj.GetInstanceID();

        if (e.evnetType == NguiEventType.onClick)
        {
            //Close
            if (targetID == ID_BtnX)
            {
                visible = false;
                return true;
            }
            //MessageBoxOK
            else if (targetID == ID_MessageBoxButtonOK)
            {
                OnClickMessageBoxButtonOK();

                // After a free reward, OK moves to the pay state; with PaymentStatus 2 the
                // received count is stepped back and that index is replayed, e.g. ReceivedDayCount
                // 3 becomes 2 and PlayItemToReceived(2, true) runs.
                if (NowRewardAct == _ACTIVITY_FREE)
                {
                    SwitchToPayState();

                    if (_BonusData.PaymentStatus == 2)
                    {
                        _BonusData.ReceivedDayCount -= 1;
                        PlayItemToReceived(_BonusData.ReceivedDayCount, true);
                    }
                }
                else
                {
                    // The pay path shows the close button again, which SwitchToPayState or the
                    // PayToReceive notification may have hidden.
                    BtnX.SetActive(true);

                    //已經付費的玩家，直接送出獎勵
                    if (_BonusData.PaymentStatus == 2)
                        RefreshUI();
                }

                return true;
            }
            //BtnPurchase
            else if (targetID == ID_BtnPurchase)
            {
                Debug.LogWarning("[LoginBonus_Activity] ID_BtnPurchase");
                return true;
            }
        }

        // Non-click events and clicks on other objects are reported as unhandled.
        return false;
    }

    protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
    {
        if (subject.getSubjectKind() != SubjectKind.LOGIN_BONUS)
            return;

        switch (notify_kind)
        {
            case LoginBonusObs.NotifyKind_Activity_RefreshUI:
                Debug.LogWarning("[cs_ngui_LoginBonus_Activity] NotifyKind_Activity_RefreshUI");
                // A hidden panel is not rebuilt here; V_postVisible refreshes it when it is next
                // shown.
                if (_panelGameObj.activeSelf)
                    RefreshUI();
                break;

            //外部呼叫【活動】的登入獎勵分成兩段，第一段是準備顯示UI。
            //如果下載界面素材完成直接顯示，如果未完成則先呼叫下載
            case LoginBonusObs.NotifyKind_Activity_ShowUI:
                Debug.LogWarning("[cs_ngui_LoginBonus_Activity] NotifyKind_Activity_ShowUI ");
                if (IsDownloadTextures())
                {
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    visible = true;
                }
                else
                {
                    // The panel stays hidden on this path; only the loading page is shown while
                    // the two background images are requested.
                    cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                    //嘗試下載
                    DownloadBackground("LoginBonusActivityFree.png", "LoginBonusActivityPay.png");
                }
                break;

            case 3000:
                // The notification must carry an int at index 1 of args.
                ShowAddMoneyAnimation((int)args[1]);
                break;

            case LoginBonusObs.NotifyKind_Activity_PayToReceive:
                BtnX.SetActive(false);
                // Plays the receive animation for every day from index 0 up to LoginDayCount, with
                // the close button hidden.
                SequencePlayReceiveAnimaition(0, _BonusData.LoginDayCount);
                break;

            default:
                break;
        }
    }

    protected override void V_postVisible(bool IsVisible)
    {
        if (IsVisible)
            RefreshUI();

        // The panel object is activated only after RefreshUI has set its state.
        _panelGameObj.SetActive(IsVisible);
    }

    protected override void V_RefreshUI()
    {
        Debug.LogWarning("[cs_ngui_LoginBonus_Activity] V_RefreshUI");

        // With LoginDayCount 4 and ReceivedDayCount 3, this picks the free state and animates
        // index 3, the newest day.
        if (_BonusData.LoginDayCount != _BonusData.ReceivedDayCount)
        {
            SwitchToFreeState();
            PlayItemToReceived(_BonusData.LoginDayCount - 1, true);
        }
        else
        {
            SwitchToPayState();
        }
    }

    //==========================================
    #region 付費與免費狀態切換

    void SwitchToPayState()
    {
        // NowRewardAct is what the OK handler checks to choose its branch.
        NowRewardAct = _ACTIVITY_PAY;
        SetTotalRewardValue(cs_xml_data.getInstance.getStr(11076));

        SetBackgroundToPayState();

        SpriteBtnX.spriteName = "btn_close_type2";
        Bg.spriteName = "bg_general_bg_type2";
        Bg2.spriteName = "bg_general_inside__type2";

        for(int i = 0; i < _BonusData.FreeRewardDayNum; i++)
            RewardItemBg[i].spriteName = "btn_bg_type2";

        // PaymentStatus 1 shows the purchase button and hides AniTodayShow; any other value does
        // the reverse. The activeSelf checks skip redundant SetActive calls.
        if (_BonusData.PaymentStatus == 1)
        {
            BtnPurchase.SetActive(true);

            if(AniTodayShow.activeSelf)
                AniTodayShow.SetActive(false);
        }
        else
        {
            BtnPurchase.SetActive(false);

            if (!AniTodayShow.activeSelf)
                AniTodayShow.SetActive(true);
        }

        // The close button stays hidden while a login day is still unclaimed.
        if(_BonusData.LoginDayCount != _BonusData.ReceivedDayCount)
            BtnX.SetActive(false);
        else
            BtnX.SetActive(true);

        SetItemsToPayType();
    }

    void SwitchToFreeState()
    {
        NowRewardAct = _ACTIVITY_FREE;
        SetTotalRewardValue(cs_xml_data.getInstance.getStr(11075));

        SetBackgroundToFreeState();

        SpriteBtnX.spriteName = "btn_close";
        Bg.spriteName = "bg_general_bg";
        Bg2.spriteName = "bg_general_inside";

        for (int i = 0; i < _BonusData.FreeRewardDayNum; i++)
            RewardItemBg[i].spriteName = "btn_bg";

        // The free state always hides both buttons; the close button returns only through the pay
        // state or the OK handler.
        BtnX.SetActive(false);
        BtnPurchase.SetActive(false);

        SetItemsToFreeType();
    }

    #endregion
    //==========================================
}
