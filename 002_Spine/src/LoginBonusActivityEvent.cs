/*
 * Login-bonus activity whose panel is created lazily. Show puts up the loading page and requests
 * login-bonus info tagged with the Activity open way. When the server answers,
 * OnGetServerDataToShowUI builds the panel if needed and then notifies LoginBonusSubject.
 */
using System.Collections;

public class LoginBonusActivityEvent : ActivityEventBase
{
    public LoginBonusActivityEvent(int nId) : base(nId)
    {
        // Unlike the sibling events, the panel is not created here; OnGetServerDataToShowUI
        // creates it when the first data arrives.
        _nguiContent = new cs_ngui_LoginBonus_Activity();
    }

    public override void Show()
    {
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        
        cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.LOGIN_BONUS_INFO, (int)LoginBonusNguiParameter.NguiOpenWay.Activity, 0);
    }

    public override void Hide()
    {
    }

    public override void FixedUpdate()
    {   
    }

    public void OnGetServerDataToShowUI()
    {
        cs_ngui_LoginBonus nguiContent = (cs_ngui_LoginBonus) _nguiContent;
        if (!nguiContent.createFinished)
        {
            nguiContent.create(DefNguiNameID.LOGIN_BONUS_ACTIVITY, true);
            // The panel starts hidden, and the createFinished check makes later server replies
            // reuse it instead of creating it again.
            nguiContent.visible = false;
        }
        
        LoginBonusSubject.Instance.SubjectNotify(LoginBonusSubject.ACTIVITY_GET_SERVER_DATA_TO_SHOW_UI, new ArrayList(0));
    }
}
