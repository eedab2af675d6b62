/*
 * Holds one coin bank entry: ID, time limit, current and upper coin amounts, payment item and
 * reset counters, plus name, price text and content. The constructor sets only the numeric core,
 * so Name, BeginCoin, PayMoney and Content stay null or zero until assigned.
 */
using System;

public class cs_coinbank_data
{
	private int _ID;
	private String _Name;
	private int _limitTime;
	private double _beginCoin;
	private double _upLimitCoin;
	private double _nowCoin;
	private String _payMoney;
	private String _content;
	private int _nowResetNum;
	private int _maxResetNum;
	/// <summary>
	/// The -1 default is always replaced, because the only constructor assigns _paymentItem.
	/// </summary>
	private int _paymentItem = -1;

	/// <summary>
	/// The arguments map in order to ID, limit time, current coins, upper limit, payment item, used
	/// resets and maximum resets.
	/// </summary>
	public cs_coinbank_data(int _cID, int _nLimitTime, double _dNowCoin, double _dUpLimitCoin, int _nPaymentItem, int _nNowResetNum, int _nMaxResetNum)
	{
		this._ID = _cID;
		this._limitTime = _nLimitTime;
		this._nowCoin = _dNowCoin;
		this._upLimitCoin = _dUpLimitCoin;
		this._paymentItem = _nPaymentItem;
		this._nowResetNum = _nNowResetNum;
		this._maxResetNum = _nMaxResetNum;
	}

	public int ID
	{
		get { return _ID; }
		set { _ID = value; }
	}

	public String Name
	{
		get { return _Name; }
		set { _Name = value; }
	}

	public int LimitTime
	{
		get { return _limitTime; }
		set { _limitTime = value; }
	}

	public double BeginCoin
	{
		get { return _beginCoin; }
		set { _beginCoin = value; }
	}

	public double NowCoin
	{
		get { return _nowCoin; }
		set { _nowCoin = value; }
	}

	public double UpLimitCoin
	{
		get { return _upLimitCoin; }
		set { _upLimitCoin = value; }
	}

	public String PayMoney
	{
		get { return _payMoney; }
		set { _payMoney = value; }
	}

	public String Content
	{
		get { return _content; }
		set { _content = value; }
	}

	public int PaymentItem
	{
		get { return _paymentItem; }
		set { _paymentItem = value; }
	}

	public int NowResetNum
	{
		get { return _nowResetNum; }
		set { _nowResetNum = value; }
	}

	/// <summary>
	/// Exposes the maximum reset count; compare it with NowResetNum to tell how many resets remain.
	/// </summary>
	public int MaxRestNum
	{
		get { return _maxResetNum; }
		set { _maxResetNum = value; }
	}
}
