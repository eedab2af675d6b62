/*
 * Shows a list of activity notices one at a time in a panel that slides in from the side. While
 * notices remain, a timer calls OnSec every second. OnSec starts the first notice, fills in its
 * icon, button text and content, and slides it in. Once its show time has passed, OnSec slides it
 * out and removes it. Clicking the enter button opens the notice's activity and removes the
 * started notice early. The timer stops when the list is empty and when the panel is destroyed.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;


public sealed class cs_ngui_notice : cs_ngui_base
{
	public GameObject tweenAlign;
	public GameObject btnEnter;
	public UISprite icon;
	public UILabel btnText;
	public UILabel word;

	private PELMEVOTimer _pelmevoTimer;
	/// <summary>
	/// Seconds counted by OnSec. _stopTime is measured on this same count.
	/// </summary>
	private int _timer;
	private int _stopTime;
	/// <summary>
	/// Activity of the notice now on screen, which the click handler opens.
	/// </summary>
	private int _activityID;

	private List<NoticeEvent> _noticeList = new List<NoticeEvent> ();
	public cs_ngui_notice(List<NoticeEvent> noticeList) 
		:
		base(false, false, null)
	{
		_prefabName = "share/panelNotice";
		_pixelPerfect = false;
		_noticeList = noticeList;

		attachObesrvCb(HintObs.Instance);
	}

	public void SetNoticeEvent( List<NoticeEvent> newList )
	{
		_noticeList = newList;
	}

	protected override void V_Create()
	{
		tweenAlign = bindGameObject("tweenAlign");
		btnEnter = bindGameObject ("tweenAlign/content/buttonEnter");
		icon = bindGameObject ("tweenAlign/content/icon").GetComponent<UISprite> ();
		btnText = bindGameObject ("tweenAlign/content/buttonEnter/Label").GetComponent<UILabel> ();
		word = bindGameObject ("tweenAlign/content/word").GetComponent<UILabel> ();

		_timer = 0;

		// OnSec runs on the timer's Elapsed event every 1000 ms. It sets NGUI sprites and labels
		// from that callback, so PELMEVOTimer must raise it where Unity objects may be touched.
		_pelmevoTimer = new PELMEVOTimer();
		_pelmevoTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSec);
		_pelmevoTimer.Interval = 1000;

		setOrder(DefNguiOrder.NOTICE);
	}
	public void AddNotice( int activityID,int strContentID, int strBtnID, int showSec, int noticeLv)
	{
		NoticeEvent temp = new NoticeEvent(activityID, strContentID, strBtnID, showSec, string.Empty);
		_noticeList.Add( temp );

		// Restarts the timer, which OnSec stops whenever it finds the list empty.
		_pelmevoTimer.Start();
	}

	public void OnHideCheck()
	{
		OnHide ();
	}
	public void checkNotice()
	{
		if (_noticeList.Count > 0)
		{
			_pelmevoTimer.Start();
		}
	}

	public void OnSec(System.Object source, System.Timers.ElapsedEventArgs e)
	{
		if(_noticeList.Count == 0){
			_pelmevoTimer.Stop();
			return;
		}
		NoticeEvent temp = _noticeList[0];
		if (temp.bStart == false)
		{
			temp.bStart = true;
			_activityID = temp.GetActivtiyID();
			// For example, at _timer 10 with a show time of 5, the notice hides on the tick where
			// _timer reaches 15, six ticks after it appeared.
			_stopTime = _timer + temp.GetShowSec();
			icon.spriteName = SideBarDef.SIDE_BAR_ACTIVITY_BUTTON_SET[_activityID].GetIconName;
			btnText.text = cs_xml_data.getInstance.getStr(temp.GetBtnID());
			word.text = temp.GetContent();
			OnShow();
		}

		if(_timer >= _stopTime)
		{
			OnHide();
			_noticeList.RemoveAt(0);
		}

		_timer++;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(btnEnter))
			{
				cs_main.getInstance.getActivityMng.OpenActUIFromNo(_activityID, 4);
				OnHide();
				// Removes the notice only if it has started, so a click cannot drop one that is
				// still waiting.
				if (_noticeList.Count > 0 && _noticeList[0].bStart)
					_noticeList.RemoveAt(0);
			}
			return true;
		}
		return false;
	}


	protected override void V_postVisible(bool isVisible) 
	{
		
    }


    protected override void V_Destroy()
	{
		_pelmevoTimer.Stop();
	}
	
	public void ForcedHide()
	{
		_panelGameObj.SetActive(false);
	}

	public void ForcedShow()
	{
        _panelGameObj.SetActive(true);
	}

	private void OnShow()
	{
		if (tweenAlign == null)
			return;
		Vector3 pos = new Vector3(-410f,
		                          tweenAlign.transform.localPosition.y,
		                          tweenAlign.transform.localPosition.z);
		// Slides the content to x -410 over 0.3 seconds at a linear rate. OnHide slides it back to
		// x -830.
		HOTween.To(this.tweenAlign.transform, .3f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.Linear));
	}

	private void OnHide()
	{
		if (tweenAlign == null)
			return;
		Vector3 pos = new Vector3(-830f,
		                          tweenAlign.transform.localPosition.y,
		                          tweenAlign.transform.localPosition.z);
		HOTween.To(this.tweenAlign.transform, .3f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.Linear));
	}
}
