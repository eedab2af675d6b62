/// <summary>
/// Lucky-box activity: the panel is built in the constructor, and Show publishes
/// ACTIVITY_LUCKYBOX_OPEN and sets the shared ActivityData.isUserToOpen flag. FixedUpdate forwards
/// ticks to the panel.
/// </summary>
public class LuckyBoxEvent : ActivityEventBase
{
    public LuckyBoxEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_activity_luckybox();
        _nguiContent.create(DefNguiNameID.ACTIVITY_LUCKYBOX, true);
    }

    public override void Show()
    {
        CommonSubject.Instance.SubjectNotify(CommonSubject.ACTIVITY_LUCKYBOX_OPEN);
        ActivityData.isUserToOpen = true;
    }

    public override void Hide()
    {
    }

    public override void FixedUpdate()
    {
        ((cs_ngui_activity_luckybox)_nguiContent).FixedUpdate();
    }

}
