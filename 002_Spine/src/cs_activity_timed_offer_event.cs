using UnityEngine;
using System.Collections;

/// <summary>
/// Timed-offer activity. It opens with three pages, and its button opens the coin shop.
/// </summary>
public class cs_activity_timed_offer_event : cs_activity_base_event,cs_activity_interface
{
	public cs_activity_timed_offer_event(cs_activity_data_xml data) : base(data){}
	
	#region content with C2S protocol and wait S2C protocol
	
	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
		Debug.Log("cs_activity_timed_offer_event open");
		ActivitySubject subject = ActivitySubject.Instance;
		int notify = DefActivityNotify.ACTIVITY_OPEN_UI;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TIMED_OFFER);
		arrayList.Add(getPage1DownloadName());
		arrayList.Add(getPage2DownloadName());
		arrayList.Add(getPage3DownloadName());
		subject.SubjectNotify(notify, arrayList);
	}
	
	public void go(object[] param) // open other UI event
	{
		
	}
	
	public void collect(object[] param)
	{
		
	}
	
	public void collectComplete(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		
	}
	
	public void leave() // close UI and clear data
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TIMED_OFFER);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.CLOSE_ACTIVITY, arrayList);
	}
	
	#endregion
	
	#region content only with C2S protocol
	
	public void updateData(object[] param)
	{
		
	}
	
	/// <summary>
	/// Any click sends BUY_COIN with an empty list.
	/// </summary>
	public void check() // check when clicking button
	{
		ArrayList arrayList = new ArrayList();
		LobbyTableSubject.Instance.SubjectNotify(DefLobbyTableNotify.BUY_COIN,arrayList);
	}
	
	public void Progress(ArrayList args)
	{
		
	}
	#endregion
}
