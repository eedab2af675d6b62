/*
 * Opens the daily-purchase window and holds the page data the server sends for it. StartSystem
 * shows the loading page, creates the window and sends request 148. OnReceiveQueryData parses the
 * page list into _mapRecvData, keyed 0..N-1 in display order, and starts a one-second timer;
 * OnDailyPurchaseBuyItem and OnDailyPurchaseState apply later packets. The timer and the resume
 * handler count every page's NextResetTime down, and the UI reads MapRecvData by page index when
 * notified. DestoryWindow clears the data, stops the timer and destroys the window, but keeps the
 * timer object for the next query.
 */
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// DailyPurchaseManager.cs
/// 每日購買_管理系統
/// </summary>
public class DailyPurchaseManager
{ 
	private const string PATH_IMAGE = "background_dailypurchase/Type{0}/bg_{1}_{2}.png";

	private Dictionary<int, ResponseFun> _mapNetRecvCallback = new Dictionary<int, ResponseFun>();
	private cs_ngui_dailypurchase _cs_ngui_dailypurchase = null;
	private bool _State;
	private int _RemainTime;
	/// <summary>
	/// Created on the first non-empty query and reused afterwards, so CallbackEverySec is
	/// subscribed to Elapsed only once.
	/// </summary>
	private PELMEVOTimer _Timer = null;
	private int _totalPageCount;
	/// <summary>
	/// Maps page index (0..TotalPageCount-1, ascending ShowOrder) to page data; loops in this class
	/// and the UI index it directly and rely on these keys being contiguous.
	/// </summary>
	private Dictionary<int, DailyPurchaseRecvData> _mapRecvData = null;

	public int TotalPageCount { get { return _totalPageCount; } }

	public Dictionary<int, DailyPurchaseRecvData> MapRecvData { get { return _mapRecvData; } }

	public DailyPurchaseManager()
	{
		_mapRecvData = new Dictionary<int, DailyPurchaseRecvData>();
	}

	public void StartSystem()
	{
		
		cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
		_cs_ngui_dailypurchase = new cs_ngui_dailypurchase();
		_cs_ngui_dailypurchase.create(DefNguiNameID.DAILY_PURCHASE, true);

		TcpNet.FlashRequestWithStr FlashRQ = new TcpNet.FlashRequestWithStr(148);
		TcpNet.cs_net_agent.getInstance.send(FlashRQ);
	}

	/// <summary>
	/// Fields are read in packet order: the page count, then per page ActID, ShowOrder and
	/// LayoutType (words), NextResetTime, BackgroundID and ItemsAmount, then ItemsAmount triples of
	/// ItemID, PayItemID and RemainBuyCount. Changing the order of any read misaligns every later
	/// one.
	/// </summary>
	public bool OnReceiveQueryData(TcpNet.FlashResponseBase prt) 
	{
		_totalPageCount = prt.readInt();

		if(GameConfig.DEBUG)
			UnityEngine.Debug.Log("[DailyPurchase] OnQueryDailyPurchaseAllInfo : total page number = " + _totalPageCount.ToString());

		// With no pages, the window created by StartSystem is destroyed, the loading page is
		// hidden, and false tells the caller nothing was loaded.
		if(_totalPageCount <= 0)
		{
			DestoryWindow();
			if(cs_main.getInstance.getNguiLoadPage.visible)
			{
				cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			}
			return false;
		}

		List<int> _OrderNumber = new List<int>();
		Dictionary<int, DailyPurchaseRecvData> temp = new Dictionary<int, DailyPurchaseRecvData>();

		_mapRecvData.Clear();
		int ShortestResetTime = 0;

		for(int i = 0; i < _totalPageCount; i++)
		{
			DailyPurchaseRecvData tmp_DailyPurchaseData = new DailyPurchaseRecvData();
			tmp_DailyPurchaseData.ActID = prt.readInt();
			tmp_DailyPurchaseData.ShowOrder = prt.readC_WORD();
			tmp_DailyPurchaseData.LayoutType = prt.readC_WORD();
			tmp_DailyPurchaseData.NextResetTime = prt.readInt();
			tmp_DailyPurchaseData.BackgroundID = prt.readInt();
			tmp_DailyPurchaseData.ItemsAmount = prt.readInt();
			tmp_DailyPurchaseData.ItemsData = new ItemData[tmp_DailyPurchaseData.ItemsAmount];
			
			for(int ItemStatIndex = 0; ItemStatIndex < tmp_DailyPurchaseData.ItemsAmount; ItemStatIndex++)
			{
				tmp_DailyPurchaseData.ItemsData[ItemStatIndex] = new ItemData();
				tmp_DailyPurchaseData.ItemsData[ItemStatIndex].ItemID = prt.readInt();
				tmp_DailyPurchaseData.ItemsData[ItemStatIndex].PayItemID =prt.readInt();
				tmp_DailyPurchaseData.ItemsData[ItemStatIndex].RemainBuyCount = prt.readInt();
			}

			_OrderNumber.Add(tmp_DailyPurchaseData.ShowOrder);
			// A repeated ShowOrder keeps the later page in temp and logs an error.
			if(!temp.ContainsKey(tmp_DailyPurchaseData.ShowOrder))
			{
				temp.Add(tmp_DailyPurchaseData.ShowOrder, tmp_DailyPurchaseData);
			}
			else
			{
				temp[tmp_DailyPurchaseData.ShowOrder] = tmp_DailyPurchaseData;
				UnityEngine.Debug.LogError("[DailyPurchase] Duplicate order number ! ActID = " + tmp_DailyPurchaseData.ActID);
			}

			// Keeps the largest NextResetTime that is at most 86400 seconds (one day). For
			// example, pages with 3600, 7200 and 90000 give 7200; if every page exceeds a day, the
			// result stays 0.
			if(tmp_DailyPurchaseData.NextResetTime <= 24 * 60 * 60 && ShortestResetTime <= tmp_DailyPurchaseData.NextResetTime)
			{
				ShortestResetTime = tmp_DailyPurchaseData.NextResetTime;
			}
		}

		// Sorting turns display order into page index. For example, orders 3, 1, 2 put the order-1
		// page at key 0 and the order-3 page at key 2.
		_OrderNumber.Sort();

		for(int i = 0; i < _totalPageCount; i++)
		{
			_mapRecvData.Add(i, temp[_OrderNumber[i]]);
		}

		_RemainTime = ShortestResetTime;
		CommonSubject.Instance.SubjectNotify((int)CommonSubject.NotifyKinds.DailyPurchaseAllContent, (new ArrayList() { _RemainTime }));

		// InitTimer runs only for a new timer; repeat queries just restart the existing one.
		if(_Timer == null)
		{
			_Timer = new PELMEVOTimer();
			InitTimer(_Timer);
			_Timer.SetResumeHandler(new ResumeHandler(ApplicationFoucsResumeEvent));
		}

		_Timer.Start();
		
		return true;
	}

	/// <summary>
	/// Finds the page with the received ActID, then the item with the received ItemID, and
	/// overwrites its RemainBuyCount with the third value. Only the first match is updated and
	/// notified; no match only logs an error.
	/// </summary>
	public void OnDailyPurchaseBuyItem(TcpNet.FlashResponseBase prt)
	{
		int _ActID = prt.readInt();
		int _ItemID = prt.readInt();
		int _BuyCount = prt.readInt();

		int _mapSize = _mapRecvData.Count;
		for(int pageCount = 0; pageCount < _mapSize; pageCount++)
		{
			if(_mapRecvData[pageCount].ActID != _ActID)
			{
				continue;
			}

			int itemSize = _mapRecvData[pageCount].ItemsAmount;
			for(int itemCount = 0; itemCount < itemSize; itemCount++)
			{
				if(_mapRecvData[pageCount].ItemsData[itemCount].ItemID != _ItemID)
				{
					continue;
				}

				_mapRecvData[pageCount].ItemsData[itemCount].RemainBuyCount = _BuyCount;
				DailyPurchaseLimitSubject.Instance.SubjectNotify((int)DailyPurchaseLimitSubject.NotifyKinds.UpdateAfterBuyItem, new ArrayList());
				return;
			}
		}

		UnityEngine.Debug.LogError("[DailyPurchase] OnDailyPurchaseBuyItem() Unknow actID = " + _ActID + ", itemID = " + _ItemID);
	}

	/// <summary>
	/// Stores the on/off flag and remaining seconds and forwards both; page data and the timer are
	/// left unchanged.
	/// </summary>
	public void OnDailyPurchaseState(TcpNet.FlashResponseBase prt)
	{
		_State = prt.readC_BOOL();
		_RemainTime =  prt.readInt();

		if(GameConfig.DEBUG)
			UnityEngine.Debug.LogWarning("[DailyPurchase] From server : System state = " + _State + " ! _RemainTime = " + _RemainTime);

		CommonSubject.Instance.SubjectNotify((int)CommonSubject.NotifyKinds.DailyPurchaseState, 
			new ArrayList(){ _State, _RemainTime });
	}

	public void DestoryWindow()
	{
		_mapRecvData.Clear();

		if(_Timer != null)
		{
			_Timer.Stop();
		}

		if(GameConfig.DEBUG)
			UnityEngine.Debug.LogWarning("[DailyPurchase] DestoryWindow ~ ");
		
		if(_cs_ngui_dailypurchase != null)
		{
			_cs_ngui_dailypurchase.destroy();
			_cs_ngui_dailypurchase = null;
		}
	}

	/// <summary>
	/// Hooks CallbackEverySec at a 1000 ms interval and leaves the timer stopped, so counting
	/// begins only at the Start call in OnReceiveQueryData.
	/// </summary>
	private void InitTimer(PELMEVOTimer Timer)
	{
		Timer.Elapsed += new System.Timers.ElapsedEventHandler(CallbackEverySec);
		Timer.Interval = 1000;//設定間隔時間(1000為1sec)
		Timer.Enabled = true;//是否執行System.Timers.Timer.Elapsed事件;
		Timer.Stop();
	}

	/// <summary>
	/// Subtracts the time spent away from every page's countdown, truncated to whole seconds (125.9
	/// s removes 125). Indexing 0..Count-1 relies on the contiguous keys.
	/// </summary>
	private void ApplicationFoucsResumeEvent(TimeSpan _IntervalTime)
	{
		int mapSize = _mapRecvData.Count;
		int IntervalSecs = (int)_IntervalTime.TotalSeconds;

		for(int index = 0; index < mapSize; index++)
		{
			_mapRecvData[index].NextResetTime -= IntervalSecs;
		}
	}

	/// <summary>
	/// Each tick takes one second off every page's NextResetTime, which can go below zero, then
	/// asks the UI to redraw the countdowns.
	/// </summary>
	private void CallbackEverySec(object source, System.Timers.ElapsedEventArgs e)
	{
		IDictionaryEnumerator MapData = (IDictionaryEnumerator) _mapRecvData.GetEnumerator ();
		DailyPurchaseRecvData NextResetTimeData = null;

		while (MapData .MoveNext ()) 
		{
			NextResetTimeData = (DailyPurchaseRecvData)MapData.Value;
			NextResetTimeData.NextResetTime -= 1;
		}

		DailyPurchaseLimitSubject.Instance.SubjectNotify((int)DailyPurchaseLimitSubject.NotifyKinds.UpdateContentEverySec, new ArrayList());
	}
}

public class ItemData
{
	private int _itemID;
	private int _payItemID;
	private int _remainBuyCount;

	public ItemData()
	{
	}

	public int ItemID
	{
		set { _itemID = value; }
		get { return _itemID; }
	}

	public int PayItemID
	{
		set { _payItemID = value; }
		get { return _payItemID; }
	}

	/// <summary>
	/// Remaining purchases. The UI treats -1 as unlimited and any other value of 0 or less as sold
	/// out.
	/// </summary>
	public int RemainBuyCount
	{
		set { _remainBuyCount = value; }
		get { return _remainBuyCount; }
	}
}

public class DailyPurchaseRecvData
{
	private int _actID;
	private int _order;
	private int _layout;
	private int _nextResetTime;
	private int _IconID;
	private int _amount;
	private ItemData[] _itemDatas;
	private string _BackgroundPathURL;

	public DailyPurchaseRecvData()
	{
	}

	public int ActID
	{
		set { _actID = value; }
		get { return _actID; }
	}

	public int ShowOrder
	{
		set { _order = value; }
		get { return _order; }
	}

	public int LayoutType
	{
		set { _layout = value; }
		get { return _layout; }
	}

	/// <summary>
	/// Seconds until reset, decremented in place by the manager's timer and resume handler.
	/// </summary>
	public int NextResetTime
	{
		set { _nextResetTime = value; }
		get { return _nextResetTime; }
	}

	public int ItemsAmount
	{
		set { _amount = value; }
		get { return _amount; }
	}

	public int BackgroundID
	{
		set { _IconID = value; }
		get { return _IconID; }
	}

	public ItemData[] ItemsData
	{
		set { _itemDatas = value; }
		get { return _itemDatas; }
	}
}
