/*
 * Runs the beginner login-bonus panel, which shows only free-type items. V_RefreshUI plays the
 * receive animation for unclaimed days and, once none remain, shows the close button and registers
 * with EscapeManager. After the money notification, that registration is delayed by one second
 * through a HOTween sequence. Hiding the panel unregisters it, and the close button also tells the
 * login bonus manager.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_LoginBonus_Beginner : cs_ngui_LoginBonus
{   
    public cs_ngui_LoginBonus_Beginner() : base()
    {
        _prefabName = "LoginBonus/PanelLoginBonusBeginner";
        attachObesrvCb(LoginBonusObs.Instance);

        NowLoginBonusType = cs__LoginBonusManager.LOGINBONUS_TYPE_BEGINNER;
        _BonusData = _LoginBonusManager.GetLoginBonusData(cs__LoginBonusManager.LOGINBONUS_TYPE_BEGINNER);
    }

    protected override void V_Init()
    {
        // The total-reward text is set once here rather than on each refresh.
        SetTotalRewardValue(cs_xml_data.getInstance.getStr(11074));
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        int targetID = e.fromGameObj.GetInstanceID();

        if (e.evnetType == NguiEventType.onClick)
        {
            if (targetID == ID_BtnX)
            {
                visible = false;
                _LoginBonusManager.NotifyBeginnerWndIsClosed();

                return true;
            }

            else if (targetID == ID_MessageBoxButtonOK)
            {
                OnClickMessageBoxButtonOK();

                return true;
            }

        }

        return false;
    }

    protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
    {
        if (subject.getSubjectKind() != SubjectKind.LOGIN_BONUS)
            return;

        switch (notify_kind)
        {
            case LoginBonusObs.NotifyKind_Beginner_ShowUI:
                visible = true;
                break;

            case 2000:
                // The notification must carry an int at index 1 of args.
                ShowAddMoneyAnimation((int)args[1]);
                // An auto-killed sequence waits 1 second, then registers with EscapeManager.
                Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms()
                                                                       .AutoKill(true));
                seq.AppendInterval(1f);
                seq.AppendCallback(EscapeManagerRegister);
                seq.Play();
                break;

            default:
                break;
        }
    }

    protected override void V_postVisible(bool IsVisible)
    {
        if (IsVisible)
            RefreshUI();
        else
            EscapeManager.Instance.Unregister(this);
        
        _panelGameObj.SetActive(IsVisible);
    }

    protected override void V_RefreshUI()
    {
        SetItemsToFreeType();

        if (_BonusData.LoginDayCount != _BonusData.ReceivedDayCount)
        {
            if (BtnX.activeSelf)
                BtnX.SetActive(false);

            // Records the first unclaimed day index before animating.
            _BonusData.StartDayToReceive = _BonusData.ReceivedDayCount;

            // ReceivedDayCount 1 with LoginDayCount 4 plays the sequence over days 1 to 4; with
            // LoginDayCount 2 only item 1 is played.
            if (_BonusData.LoginDayCount - _BonusData.ReceivedDayCount > 1)
                SequencePlayReceiveAnimaition(_BonusData.ReceivedDayCount, _BonusData.LoginDayCount);
            else
                PlayItemToReceived(_BonusData.ReceivedDayCount, true);
        }
        else
        {
            if (!BtnX.activeSelf)
                BtnX.SetActive(true);

            // Registers only when every login day has been received.
            EscapeManager.Instance.Register(this);
        }
    }

    /// <summary>
    /// Parameterless wrapper so that the registration can be passed to AppendCallback.
    /// </summary>
    void EscapeManagerRegister()
    {
        EscapeManager.Instance.Register(this);
    }

}
