/// <summary>
/// Daily-quest activity: the constructor builds its NGUI panel up front. Show asks the server for
/// quest UI data and marks on cs_main that the user made the request. Each FixedUpdate tick is
/// broadcast through DailyQuestSubject instead of being called on the panel.
/// </summary>
public class DailyQuestEvent : ActivityEventBase
{
    public DailyQuestEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_dailyquest();
        _nguiContent.create(DefNguiNameID.DAILYQUEST, true);
    }
    
    public override void Show()
    {
        cs_net_sender.getInstance.sendClientAction((uint)cs_net_protocol.TYPE_REQUEST.QUEST_FETCHUIDATA, (int)DAILY_QUEST_OPERATION_TYPE.QUEST_UI_INFO_REQ, 0);
        cs_main.getInstance.DailyquestRequsetFromUser = true;
    }
    
    public override void Hide()
    {
    }

    public override void FixedUpdate()
    {
        DailyQuestSubject.Instance.SubjectNotify(DailyQuestSubject.FIXED_UPDATE, null);
    }
}
