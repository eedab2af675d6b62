/*
 * Boss-war lobby event. It creates the boss-fight lobby content, tells the server and notifies
 * BossFightSubject on Show, sends a close notice with true on Hide, updates the content on
 * FixedUpdate, and hides before destroying.
 */
using System.Collections;

public class BossWarEvent : ActivityEventBase
{
    public BossWarEvent(int nId) : base(nId)
	{
        _nguiContent = new cs_ngui_bossFight_lobby();
        _nguiContent.create(DefNguiNameID.BOSSFIGHT_LOBBY, true);
	}
	
	public override void Show()
	{
		cs_net_sender.getInstance.sendClientAction((uint)CAction.BOSSFIGHT_ACTIVITY_OPEN, 0, 0);
        BossFightSubject.Instance.SubjectNotify((int)UpdateResourceMsg.WND_OPEN, null);
	}
    public override void Hide()
    {
        ArrayList messageParamList;
        messageParamList = new ArrayList { true };
        BossFightSubject.Instance.SubjectNotify((int)UpdateResourceMsg.WND_CLOSE, messageParamList);
    }

    public override void FixedUpdate()
    {
        ((cs_ngui_bossFight_lobby)_nguiContent).Update();
    }

    public override void Destroy()
    {

        // Hiding first sends the close notice while the content still exists.
        this.Hide();
        _nguiContent.destroy();
    }

}
