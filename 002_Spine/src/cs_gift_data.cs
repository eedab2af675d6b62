/// <summary>
/// 交換物品封包格式
/// </summary>
using System;

public class cs_gift_data
{
	/// <summary>
	/// Only the low 16 bits are used by the getters. The low byte is the reason and the next byte
	/// is the param.
	/// </summary>
	private UInt32 _wReasonParam;
	private UInt32 _wShopID;
	private UInt32 _wProto;
	private UInt32 _wCount;

	public cs_gift_data()
	{
	}

	/// <summary>
	/// 參數 gift_reason 的 HI byte及LO byte
	/// </summary>
	public UInt32 reasonParam
	{
		get
		{
			return _wReasonParam;
		}
		set
		{
			_wReasonParam = value;
		}
	}

	public UInt32 shopID
	{
		get
		{
			return _wShopID;
		}
		set
		{
			_wShopID = value;
		}
	}

	public UInt32 proto
	{
		get
		{
			return _wProto;
		}
		set
		{
			_wProto = value;
		}
	}

	/// <summary>
	/// 數量，有時候使用 count 作為贈送品的數量，有時候使用 count 作為贈送 coin 的數量
	/// </summary>
	public UInt32 count
	{
		get
		{
			return _wCount;
		}
		set
		{
			_wCount = value;
		}
	}

    /// <summary>
    /// 來自封包 gift_reason 的 LO byte
    /// </summary>
    public UInt32 getReason()
	{
		return ( _wReasonParam & 0x00FF );
	}

	/// <summary>
	/// 來自封包 gift_reason 的 HI byte
	/// </summary>
	public UInt32 getParam()
	{
		// For example, 0x0402 gives param 0x04 and reason 0x02, a sendback of an ask gift.
		return ( ( _wReasonParam & 0xFF00 ) >> 8 );
	}
}
