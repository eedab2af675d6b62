/*
 * Base for each activity popup. The constructor looks up the activity's XML record by id.
 * Subclasses create their NGUI content and implement Show, Hide and FixedUpdate. The base supplies
 * destroy, a visibility check and page image names built from the record.
 */
using System;
using UnityEngine;

public abstract class ActivityEventBase
{
    private int _nId;
    protected ActivityDataXml eventData;
    protected IOldNGUIBase _nguiContent;
    public ActivityEventBase(int nId)
    {
        _nId = nId;
	    // A missing record is only logged, so eventData can stay null. GetRuleParam1 checks for
	    // this; the page-name methods read eventData without a check.
	    this.eventData = cs_xml_data.getInstance.getActDataFormID(this._nId);
		if ( this.eventData == null )
			Debug.Log("activity.xml not define id : " + this._nId);
    }

    public abstract void Show();
    public abstract void Hide();
    public abstract void FixedUpdate();

    public virtual void Destroy()
    {
        if (_nguiContent != null)
            _nguiContent.destroy();
    }

    /// <summary>
    /// Returns false until content exists. ActivityManager polls this to wait for a popup to open
    /// and then close.
    /// </summary>
    public bool IsNguiContentVisible()
    {
        if (_nguiContent != null)
        {
            return _nguiContent.visible;
        }
        return false;
    }
	/// <summary>
	/// 取得第一張頁面之下載圖片名稱
	/// 子類別實作不同下載方法
	/// </summary>
	/// <returns></returns>
	protected virtual string GetPage1DownloadName()
    {
		// Builds page name, language suffix and activity.xml version into one URL name. For
		// example, page "p1", suffix "en" and version 7 give "p1_en.jpg?v=7". A new XML version
		// therefore gives a different name.
		int nVer = cs_xml_data.getInstance.getVer("activity.xml");
        return String.Format("{0}_{1}.jpg?v={2}",  eventData.getPageName1, GMethod.getLanguageFileNameWithSpecialCase(), nVer);
    }

    protected string GetPage2DownloadName()
    {
		int nVer = cs_xml_data.getInstance.getVer("activity.xml");
        return String.Format("{0}_{1}.jpg?v={2}",  eventData.getPageName2, GMethod.getLanguageFileNameWithSpecialCase(),  nVer);
    }
    protected string GetPage3DownloadName()
    {
		int nVer = cs_xml_data.getInstance.getVer("activity.xml");
        return String.Format("{0}_{1}.jpg?v={2}", eventData.getPageName3, GMethod.getLanguageFileNameWithSpecialCase(), nVer);
    }
	
	/// <summary>
	/// Returns 0 when the activity has no XML record.
	/// </summary>
	public int GetRuleParam1()
	{
		if (eventData != null)
			return eventData.getParam1;
		else
			return 0;
	}
	
	protected int GetActivityID()
	{
		return this._nId;
	}
}
