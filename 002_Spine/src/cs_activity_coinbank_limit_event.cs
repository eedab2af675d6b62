using UnityEngine;
using System.Collections;

/// <summary>
/// Coin-bank limit activity. It only sends open, collect-complete and close notices, and carries a
/// single page image.
/// </summary>
public class cs_activity_coinbank_limit_event : cs_activity_base_event, cs_activity_interface
{
	public cs_activity_coinbank_limit_event(cs_activity_data_xml data) : base(data){}


	#region content with C2S protocol and wait S2C protocol

	/// <summary>
	/// The param argument is ignored here. The UI gets the activity id and the page-1 image name,
	/// in that order.
	/// </summary>
	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
        if(GameConfig.DEBUG) Debug.Log("cs_activity_coinbank_limit_event open");
        ActivitySubject subject = ActivitySubject.Instance;
        int notify = DefActivityNotify.ACTIVITY_OPEN_UI;
        ArrayList arrayList = new ArrayList();
        arrayList.Add(DefActivityID.ACTIVITY_COINBANK_LIMIT);
		arrayList.Add(getPage1DownloadName());
        subject.SubjectNotify(notify, arrayList);
	}

	public void go(object[] param) // open other UI event
	{

	}

	public void collect(object[] param)
	{

	}

	/// <summary>
	/// Sends only the activity id as the collect-complete result notice.
	/// </summary>
	public void collectComplete(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_COINBANK_LIMIT);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_COMPLETE_ACTIVITY_RESULT, arrayList);
	}

	public void leave() // close UI and clear data
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_COINBANK_LIMIT);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.CLOSE_ACTIVITY, arrayList);
	}

	#endregion
	
	#region content only with C2S protocol

	public void updateData(object[] param)
	{

	}

	public void check() // check when clicking button
	{

	}

	public void Progress(ArrayList args)
	{

	}
	#endregion
}
