/*
 * Declares login bonus types as integer constants for bonus kind, reward action and payment
 * status, plus one reward item and the shared bonus record. The three bonus classes add no fields;
 * each constructor only sets Type to its matching LoginBonusType constant.
 */
using System;
using System.Collections.Generic;

public class LoginBonusType{
	public const int BEGINNER		= 1;
	public const int ACTIVITY		= 2;
	public const int HOMECOMING		= 3;
}

public class LoginBonusRewardAct{
	public const int None	= 0;
	public const int FREE	= 1;
	public const int PAY	= 2;
}

public class LoginBonusPaymentStatus{
	public const int BAN		= 0;
	public const int NOTYET		= 1;
	public const int BOUGHT		= 2;
}

public class LoginBonusItemData{
	public int			RewardType;
	public long			RewardParam1;
	public uint			RewardParam2;
	public uint			RewardParam3;
}

/// <summary>
/// Abstract, so a record exists only through a subclass, which fixes Type at construction.
/// </summary>
public abstract class cs_LoginBonusBaseData{
	public int			Type;
	public int			FinishedTime;
	public int			LoginDayCount;
	public int			ReceivedDayCount;
	public int			PaymentStatus;
	public uint			PayItemID;
	public uint			SpCheckCode;

	public uint			LastTime;
	public uint			ChangeDateTime;

	public int					FreeRewardDayNum;
	public int					PayRewardDayNum;

	public int					StartDayToReceive;

	/// <summary>
	/// Both reward tables start empty rather than null. Each maps an integer key to an array of
	/// reward items for the free and paid tracks.
	/// </summary>
	public Dictionary<int, LoginBonusItemData[]>	FreeRewardData		= new Dictionary<int, LoginBonusItemData[]>();
	public Dictionary<int, LoginBonusItemData[]>	PayRewardData		= new Dictionary<int, LoginBonusItemData[]>();
}

//= = ==== ==== ==== ==== ==== ==== ==== 初心者
public class LoginBonusDataBeginner:cs_LoginBonusBaseData
{
	public LoginBonusDataBeginner()
	{
		Type = LoginBonusType.BEGINNER;
	}
}

//= = ==== ==== ==== ==== ==== ==== ==== 活動
public class LoginBonusDataActivity:cs_LoginBonusBaseData
{
	public LoginBonusDataActivity()
	{
		Type = LoginBonusType.ACTIVITY;
	}
}

//= = ==== ==== ==== ==== ==== ==== ==== 返鄉
public class LoginBonusDataHomecoming:cs_LoginBonusBaseData
{
	public LoginBonusDataHomecoming()
	{
		Type = LoginBonusType.HOMECOMING;
	}
}
