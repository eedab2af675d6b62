/// <summary>
/// Daily-rank activity: the panel is built in the constructor, and Show delegates to cs_main's
/// daily-rank object to open the board. CloseLoadingObj and FixedUpdate cast the panel back to
/// cs_ngui_dailyRank_view and forward to it, so _nguiContent must still hold that view.
/// </summary>
public class DailyRankEvent : ActivityEventBase
{
    public DailyRankEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_dailyRank_view();
        _nguiContent.create(DefNguiNameID.DAILYRANK, true);
    }

    public override void Show()
    {
        cs_main.getInstance.getCsDailyRank.openDailyBoradUI();
    }
    
    public override void Hide()
    {
    }
    
    public void CloseLoadingObj()
    {
        ((cs_ngui_dailyRank_view)_nguiContent).CloseLoadingObj();
    }

    public override void FixedUpdate()
    {
        ((cs_ngui_dailyRank_view)_nguiContent).FixedUpdate();
    }

}
