/// <summary>
/// 砲台
/// </summary>
public class FH2XmlDataFort
{
    private int _id;        // 砲台ID
    private int _interval; // 射擊間隔時間	
	private int _speedUp; // 射擊間隔時間

    /// <summary>
    /// The speedUp value is stored unchanged. Its getter's summary is the only description of what
    /// it means.
    /// </summary>
    public FH2XmlDataFort(int id, int interval, int speedUp)
    {
        _id = id;
        _interval = interval;
		_speedUp = speedUp;
    }

    /// <summary>
    /// 回傳ID
    /// </summary>
    public int GetID()
    {
        return _id;
    }

    /// <summary>
    /// 射擊間隔時間
    /// </summary>
    public int GetInterval()
    {
        return _interval;
    }

	/// <summary>
	/// 超級子彈魚游泳間隔時間
	/// </summary>
	public int GetSpeedUp()
	{
		return _speedUp;
	}
}
