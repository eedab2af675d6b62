/*
 * Timed-offer activity: Show hands the assets downloader a name list led by the value 2 and
 * followed by three page download names. Hide stops the downloader with that same 2, and
 * FixedUpdate refreshes the panel's time display.
 */
using System.Collections;

public class TimeOfferEvent : ActivityEventBase
{
    public TimeOfferEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_activity_timed_offer(true);
        _nguiContent.create(DefNguiNameID.ACTIVITY_TIMED_OFFER, true);
    }

    public override void Show()
    {
        // The list is positional: 2 comes first, then the names for pages 1 to 3 in order.
        ActivitySubject.Instance.SubjectNotify(ActivitySubject.ASSETS_DOWNLOADER_SET_NAME_LIST, new ArrayList()
        {
			2,
			GetPage1DownloadName(),
			GetPage2DownloadName(),
			GetPage3DownloadName()
        });
    }

    public override void Hide()
    {
        ActivitySubject.Instance.SubjectNotify(ActivitySubject.ASSETS_DOWNLOADER_STOP, new ArrayList() { 2 });
    }

    public override void FixedUpdate()
    {
        ((cs_ngui_activity_timed_offer)_nguiContent).UpdateTime();
    }

    public void Progress(ArrayList args)
    {

    }

    public void check()
    {
        ArrayList objects = new ArrayList();
        LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.DOWNLOAD_TO_START_GAME, objects);
    }
}
