// 子彈威力資料

public class FH2XmlDataBulletBet
{
	private int _ID; //砲彈ID
	private int _bet;//威力
	private int _interval;//間隔
	private int _lv;//最低開放等級
	private int _vipLv;//最低開放VIP等級
	private int _condition;//成就條件

	/// <summary>
	/// Plain table row. Level, VIP level and condition are thresholds that gate when this bullet
	/// bet becomes usable.
	/// </summary>
	public FH2XmlDataBulletBet( int ID , int bet, int interval, int lv, int vipLv, int condition )
	{
		_ID = ID;
		_bet = bet;
		_interval = interval;
		_lv = lv;
		_vipLv = vipLv;
		_condition = condition;
	}

	/// <summary>
	/// 回傳子彈ID
	/// </summary>
	public int GetID()
	{
		return _ID;
	}

	/// <summary>
	/// 回傳威力
	/// </summary>
	public int GetBet()
	{
		return _bet;
	}

	/// <summary>
	/// 回傳間隔
	/// </summary>
	public int GetInterval()
	{
		return _interval;
	}

	/// <summary>
	/// 回傳最低開放等級
	/// </summary>
	public int GetLv()
	{
		return _lv;
	}

	/// <summary>
	/// 回傳最低開放Vip等級
	/// </summary>
	public int GetVipLv()
	{
		return _vipLv;
	}

	/// <summary>
	/// 回傳成就條件
	/// </summary>
	public int GetCondition()
	{
		return _condition;
	}
}
