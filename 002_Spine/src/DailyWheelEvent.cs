/*
 * Daily-wheel activity: it builds a daily-login panel at construction, opens it by publishing
 * CommonSubject.DAILY_WHEEL, and relays each FixedUpdate tick through DailyLoginSubject.
 */
using System.Collections;

public class DailyWheelEvent : ActivityEventBase
{
    public DailyWheelEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_dailylogin();
        _nguiContent.create(DefNguiNameID.DAILYLOGIN, true);
    }
    
    public override void Show()
    {
        // The payload is positional: a true flag at index 0, then this activity's ID at index 1.
        ArrayList objects = new ArrayList { true ,GetActivityID()};
        CommonSubject.Instance.SubjectNotify(CommonSubject.DAILY_WHEEL, objects);
    }
    
    public override void Hide()
    {
    }
    
    public override void FixedUpdate()
    {
        DailyLoginSubject.Instance.SubjectNotify(DailyLoginSubject.FIXED_UPDATE, null);
    }
}
