using System;

using UnityEngine;

/// <summary>
/// 接仲禮物物品
/// </summary>
public class cs_gift_recv_data
{

	/// <summary>
	/// 伺服器端指定的禮物獨特識別碼
	/// </summary>
	private double _nGiftID;

	/// <summary>
	/// 來自送禮者的ACCOUNT ID
	/// </summary>
	private UInt32 _dwSenderAccID;

	/// <summary>
	/// 贈送的禮物代碼
	/// </summary>
	private cs_gift_data _giftData = new cs_gift_data();

	/// <summary>
	/// 送禮者想跟受禮者說的話
	/// </summary>
	private String _message = String.Empty;

	private Int64 _addMoney;
	private Int64 _remainTime;

	/// <summary>
	/// 送禮者名字
	/// </summary>
	private String _senderName = String.Empty;

	/// <summary>
	/// 送裡者目前的等級
	/// </summary>
	private Int32 _senderLevel;

	/// <summary>
	/// 送禮者目前的金額
	/// </summary>
	private Int64 _senderMoney;

	/// <summary>
	/// 內部排序指標
	/// </summary>
	private Int32 _sortLevel;

	// 登入時曾今登入過的網站類型
	private Int32 _loginWebType;

	// 登入曾經上線過的網站使用者編號
	private String _loginWebUID = String.Empty;

	// 伺服器端通過處理的情緒
	private Int32 _response;

	//希望眷幕輸入的頭貼樣式
	private Int32 _avaterFrameId;

	public cs_gift_recv_data()
	{

	}

	/// <summary>
	/// Copies the four values into this object's own cs_gift_data, so later changes to the argument
	/// do not affect it.
	/// </summary>
	public void giftData(cs_gift_data gift)
	{
		reasonParam = gift.reasonParam;
		shopID = gift.shopID;
		proto = gift.proto;
		count = gift.count;
	}

	/// <summary>
	/// Returns the internal instance, not a copy, so changes made through it alter this gift.
	/// </summary>
	public cs_gift_data getGiftData()
	{
		return _giftData;
	}

	/// <summary>
	/// 伺服器端指定的禮物獨特識別碼
	/// </summary>
	public Double giftID
	{
		get
		{
			return _nGiftID;
		}
		set
		{
			_nGiftID = value;
		}
	}

	/// <summary>
	/// 來自送禮者的ACCOUNT ID
	/// </summary>
	public UInt32 senderAccID
	{
		get
		{
			return _dwSenderAccID;
		}
		set
		{
			_dwSenderAccID = value;
		}
	}


	/// <summary>
	/// 參數 gift_reason 的 HI byte及LO byte
	/// </summary>
	public UInt32 reasonParam
	{
		get
		{
			return _giftData.reasonParam;
		}
		set
		{
			_giftData.reasonParam = value;
		}
	}


	public UInt32 shopID
	{
		get
		{
			return _giftData.shopID;
		}
		set
		{
			_giftData.shopID = value;
		}
	}
	// 商店編號與參數

	public UInt32 proto
	{
		get
		{
			return _giftData.proto;
		}
		set
		{
			_giftData.proto = value;
		}
	}

	/// <summary>
	/// 數量，有時候使用 count 作為贈送品的數量，有時候使用 count 作為贈送 coin 的數量
	/// </summary>
	public UInt32 count
	{
		get
		{
			return _giftData.count;
		}
		set
		{
			_giftData.count = value;
		}
	}

	/// <summary>
	/// 來自封包 gift_reason 的 HI byte
	/// </summary>
	public UInt32 param
	{
		get
		{
			return _giftData.getParam();
		}
	}

	/// <summary>
	/// 來自封包 gift_reason 的 LO byte
	/// </summary>
	public UInt32 reason
	{
		get
		{
			return _giftData.getReason();
		}
	}

	/// <summary>
	/// 贈送的禮物有多少錢，如果無則顯示 0
	/// </summary>
	public Int64 addMoney
	{
		get
		{
			return _addMoney;
		}
		set
		{
			_addMoney = value;
		}
	}

	/// <summary>
	/// 還有多少時間刪除，如果無作用則顯示 0
	/// </summary>
	public Int64 remainTime
	{
		get
		{
			return _remainTime;
		}
		set
		{
			_remainTime = value;
		}
	}

	/// <summary>
	/// 送禮者想跟被寄送者說的話
	/// </summary>
	public String message
	{
		get
		{
			return _message;
		}
		set
		{
			_message = value;
		}
	}

	/// <summary>
	/// 送禮者名字
	/// </summary>
	public String senderName
	{
		get
		{
			return _senderName;
		}
		set
		{
			_senderName = value;
		}
	}

	public Int32 senderLevel
	{
		get
		{
			return _senderLevel;
		}
		set
		{
			_senderLevel = value;
		}
	}

	public Int64 senderMoney
	{
		get
		{
			return _senderMoney;
		}
		set
		{
			_senderMoney = value;
		}
	}

	public Int32 sortLevel
	{
		get
		{
			return _sortLevel;
		}
		set
		{
			_sortLevel = value;
		}
	}

	public Int32 AvaterFrameId
	{
		get
		{
			return _avaterFrameId;
		}
		set
		{
			_avaterFrameId = value;
		}
	}

	/// <summary>
	/// 伺服器傳過來的限制
	/// </summary>
	private Boolean[] _mailTypeFlag = new Boolean[2];	//用來判斷封包內的資訊有幾個
	public UInt16 mailTypeFlag
	{
		set
		{
			// Values of 4 or higher are rejected and logged, and the previous flags are kept
			// unchanged.
			if (value >= cs_gift_def.GIFT_MAIL_TYPE_FLAG_MAX)
			{
				Debug.LogError("信件收取的FLAG定義值錯誤");
				return;
			}
			UInt16 flags = value;
			// Reads bit i of the value into slot i. For example, a value of 3 sets both slots to
			// true, and a value of 2 sets only slot 1.
			for (Int32 i = 0; i < _mailTypeFlag.Length; ++i)
				_mailTypeFlag[i] = (((flags >> i) & 1) > 0) ? true : false;
		}
	}
	/// <summary>
	/// true等於不能操作
	/// </summary>
	/// <returns></returns>
	public Boolean CanNotOneClickAllReceive()
	{
		return _mailTypeFlag[0];
	}
	/// <summary>
	/// true等於不能操作
	/// </summary>
	/// <returns></returns>
	public Boolean CanNotClickReceive()
	{
		return _mailTypeFlag[1];
	}

	public Int32 loginWebType
	{
		get
		{
			return _loginWebType;
		}
		set
		{
			_loginWebType = value;
		}
	}

	public String loginWebUID
	{
		get
		{
			return _loginWebUID;
		}
		set
		{
			_loginWebUID = value;
		}
	}

	public Int32 response
	{
		get
		{
			return _response;
		}
		set
		{
			_response = value;
		}
	}
}
