/*
 * Wheel-carnival activity: the panel is built at construction, Show publishes WHEEL_CARNIVAL_OPEN
 * with an empty argument list, and each FixedUpdate tick is relayed through WheelCarnivalSubject
 * rather than called on the panel.
 */
using System.Collections;

public class WheelCarnivalEvent : ActivityEventBase
{
    public WheelCarnivalEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_wheelCarnival(); ;
        _nguiContent.create(DefNguiNameID.WHEEL_CARNIVAL, true);
    }
    
    public override void Show()
    {
        ArrayList objects = new ArrayList { };
        CommonSubject.Instance.SubjectNotify(CommonSubject.WHEEL_CARNIVAL_OPEN, objects);
    }
    
    public override void Hide()
    {
    }
    
    public override void FixedUpdate()
    {
        WheelCarnivalSubject.Instance.SubjectNotify(WheelCarnivalSubject.WHEEL_CARNIVAL_FIXED_UPDATE, null);
    }
}
