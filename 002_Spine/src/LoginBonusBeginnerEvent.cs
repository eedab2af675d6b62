/// <summary>
/// Beginner login-bonus activity: the panel is created eagerly, but Show hides it and puts up the
/// loading page before requesting login-bonus info tagged BeginnerActivity. Nothing of the panel
/// shows while that request is outstanding.
/// </summary>
public class LoginBonusBeginnerEvent : ActivityEventBase
{
    public LoginBonusBeginnerEvent(int nId) : base(nId)
    {
        _nguiContent = new cs_ngui_LoginBonus_Beginner();
        _nguiContent.create(DefNguiNameID.LOGIN_BONUS_BEGINNER, true);
    }

    public override void Show()
    {
        ((cs_ngui_LoginBonus) _nguiContent).visible = false;
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

        cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.LOGIN_BONUS_INFO, (int)LoginBonusNguiParameter.NguiOpenWay.BeginnerActivity, 0);
    }

    public override void Hide()
    {
    }
    public override void FixedUpdate()
    {
    }
}
