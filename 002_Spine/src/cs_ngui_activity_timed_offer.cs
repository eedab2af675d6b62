using System.Collections;
using UnityEngine;

/// <summary>
/// Timed offer window: three pages of the offer (named by the activity and sent on the assets
/// downloader channel 2), the time left, and the buy and close buttons.
/// </summary>
public class cs_ngui_activity_timed_offer : cs_ngui_base
{
	/// <summary>Downloader channel of the timed offer (TimeOfferEvent).</summary>
	const int CHANNEL = 2;

	GameObject _btn_buy;
	GameObject _btn_close;
	UILabel _label_time;
	UITexture[] _pages = new UITexture[3];
	int _remainSec;
	GameTimerSimple _timer;

	public cs_ngui_activity_timed_offer(bool msg) : base(msg, false)
	{
		_prefabName = "activity/timedOffer/panel_activity_timedOffer";
		_pixelPerfect = false;
		attachObesrvCb(ActivityObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_buy = bindGameObject("content/button_buy");
		_btn_close = bindGameObject("content/button_x");
		_label_time = bindLabel("content/label_time");
		for (int i = 0; i < _pages.Length; i++)
			_pages[i] = bindTexture("content/page_" + (i + 1));
		setOrder(DefNguiOrder.ACTIVITY);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_buy))
			cs_main.getInstance.getCsIAP.requestPayment();
		if (e.fromGameObj.Equals(_btn_buy) || e.fromGameObj.Equals(_btn_close))
			ActivitySubject.Instance.SubjectNotify(ActivitySubject.ASSETS_DOWNLOADER_STOP, new ArrayList { CHANNEL });
		return true;
	}

	/// <summary>Opens with the offer's pages and the activity time left; closes when the downloader stops.</summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.ACTIVITY || (notify_kind != ActivitySubject.ASSETS_DOWNLOADER_SET_NAME_LIST
			&& notify_kind != ActivitySubject.ASSETS_DOWNLOADER_STOP) || (int)args[0] != CHANNEL)
			return;
		if (notify_kind == ActivitySubject.ASSETS_DOWNLOADER_SET_NAME_LIST)
		{
			for (int i = 0; i < _pages.Length && i + 1 < args.Count; i++)
				_pages[i].name = (string)args[i + 1];
			_remainSec = ActivityData.dwRemainSec;
			showTime();
			visible = true;
		}
		else if (notify_kind == ActivitySubject.ASSETS_DOWNLOADER_STOP)
			visible = false;
	}

	/// <summary>Called each fixed step by the activity: counts the offer down once a second.</summary>
	public void UpdateTime()
	{
		if (!_createFinished || !visible)
			return;
		if (_timer == null)
		{
			_timer = new GameTimerSimple();
			_timer.Init(1f);
		}
		if (_timer.IsTimeOut() && _remainSec > 0)
		{
			_remainSec--;
			showTime();
		}
	}

	void showTime()
	{
		_label_time.text = string.Format("{0:00}:{1:00}:{2:00}", _remainSec / 3600, _remainSec / 60 % 60, _remainSec % 60);
	}
}
