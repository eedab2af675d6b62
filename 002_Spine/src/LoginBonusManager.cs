/*
 * Keeps login bonus state for three bonus types and fills it from server packets. Init must run
 * first, because every handler indexes AllBonusData by the type byte read from the packet.
 * OnLoginBonusInfo parses the day counts and the free and paid reward tables, then decides whether
 * to open the beginner activity window and notify listeners. The reward and purchase handlers
 * update the day counts and notify listeners with their own message codes. The two request methods
 * send the same query but set different flags, which OnLoginBonusInfo reads to decide how to
 * react.
 */
using System.Collections;
using System.Collections.Generic;
using TcpNet;
using UnityEngine;

public class LoginBonusManager
{
	private const int TypeBeginner = 1;
	private const int TypeActivity = 2;
	private const int TypeHomecoming = 3;

	private const int RewardTypeCash = 1;
	private const int RewardTypeFrame = 2;
	private const int RewardTypeAvatar = 3;
	private const int RewardTypeAds = 8;

	/// <summary>
	/// Message codes passed to LoginBonusSubject listeners.
	/// </summary>
	private const int MsgLoginGetRewardAck_Continue = 2000;
	private const int MsgLoginInfoAck_Beginner = 2001;
	private const int MsgLoginGetRewardAck_30Day = 3000;
	private const int MsgPayAck_30Day = 3003;

	/// <summary>
	/// Together with QueryInfo, this forms the info request sent by both methods that open the
	/// beginner window.
	/// </summary>
	private const uint OpCode = 82u;
	private const int QueryInfo = 1;

	private const int BeginnerActivityNo = 18;

	/// <summary>
	/// Login status
	/// </summary>
	private bool LoginStatus;
	/// <summary>
	/// The Beginner ! is sustain or not 
	/// </summary>
	private bool IsBeginnerModeWorking;

	/// <summary>
	/// Set by FirstTimeToOpenBeginnerWnd so the next beginner info packet outside the login path
	/// opens the window once; it is then cleared.
	/// </summary>
	private bool _flagWaitDataToOpenBeginnerWnd;

	private Dictionary<int, cs_LoginBonusBaseData> AllBonusData;
	
	public LoginBonusManager()
	{
		LoginStatus = false;
		_flagWaitDataToOpenBeginnerWnd = false;
	}

	/// <summary>
	/// Replaces any earlier state with fresh data objects for the three types, so calling this
	/// again discards anything already parsed.
	/// </summary>
	public void Init()
	{
		if (AllBonusData != null)
		{
			AllBonusData.Clear();
			AllBonusData = null;
		}

		AllBonusData = new Dictionary<int, cs_LoginBonusBaseData>
		{
			{TypeBeginner, new LoginBonusDataBeginner() },
			{TypeActivity, new LoginBonusDataActivity() },
			{TypeHomecoming, new LoginBonusDataHomecoming() },
		};
	}

	/// <summary>
	/// Fields are read in wire order. An unknown type byte throws on the dictionary lookup before
	/// anything else is read.
	/// </summary>
	public void OnLoginBonusInfo(FlashResponseBase prt)
	{
		int LoginBonusType = prt.readC_BYTE();

		// Set first
		cs_LoginBonusBaseData data = AllBonusData[LoginBonusType];


		data.LoginDayCount = prt.readC_int();
		data.ReceivedDayCount = prt.readC_int();
		data.PaymentStatus = prt.readC_BYTE();
		data.PayItemID = prt.readC_DWORD();
		data.SpCheckCode = prt.readC_DWORD();
		data.LastTime = prt.readC_DWORD();
		data.ChangeDateTime = prt.readC_DWORD();
		if(GameConfig.DEBUG)
		{
			Debug.LogWarning("[OnLoginBonusInfo] LoginDayConut = " + data.LoginDayCount + " ! ReceivedDayConut = " + data.ReceivedDayCount);
		}

		// Free
		data.FreeRewardDayNum = prt.readC_int();
		/// RewardType
		int type;
		/// RewardParamNum
		int Param_num;

		// Each day starts with an entry count. An array of that size is created only when the day
		// index is new, and later packets reuse the existing array.
		for (int i = 0; i < data.FreeRewardDayNum; i++)
		{
			Param_num = prt.readC_BYTE();

			if(!data.FreeRewardData.ContainsKey(i))
			{
				data.FreeRewardData.Add(i, new LoginBonusItemData[Param_num]);
			}
			for (int j = 0; j < Param_num; j++)
			{
				data.FreeRewardData[i][j] = new LoginBonusItemData();
				// Each entry is a type byte and a long first parameter. The type decides whether
				// one or two further fields follow, so it controls where the next entry begins.
				type = prt.readByte();
				data.FreeRewardData[i][j].RewardType = type;
				data.FreeRewardData[i][j].RewardParam1 = prt.readC_DWORDLONG();

				// Cash type && Ads type only have 8 byte (long type)
				if(type == RewardTypeCash || type == RewardTypeAds)
				{ continue; }
				data.FreeRewardData[i][j].RewardParam2 = prt.readC_DWORD();

				// Avatar && Frame only have 12 byte (long type + int type)
				if(type == RewardTypeFrame || type == RewardTypeAvatar)
				{ continue; }
				data.FreeRewardData[i][j].RewardParam3 = prt.readC_DWORD();
			}
		}

		// Pay
		data.PayRewardDayNum = prt.readC_int();

		// Uses the same layout as the free table, except that only cash stops after the first
		// parameter; an ads entry here reads both further fields.
		for (int k = 0; k < data.PayRewardDayNum; k++)
		{
			Param_num = prt.readC_BYTE();

			if(!data.PayRewardData.ContainsKey(k))
			{
				data.PayRewardData.Add(k, new LoginBonusItemData[Param_num]);
			}
			for (int l = 0; l < Param_num; l++)
			{
				data.PayRewardData[k][l] = new LoginBonusItemData();
				type = prt.readByte();
				data.PayRewardData[k][l].RewardType = type;
				data.PayRewardData[k][l].RewardParam1 = prt.readC_DWORDLONG();

				if(type == RewardTypeCash)
				{ continue; }
				data.PayRewardData[k][l].RewardParam2 = prt.readC_DWORD();

				if(type == RewardTypeFrame || type == RewardTypeAvatar)
				{ continue; }
				data.PayRewardData[k][l].RewardParam3 = prt.readC_DWORD();
			}
		}

		// For the beginner type, LoginStatus marks the reply to PlayerLoginAutoOpenBeginnerWnd.
		// The window opens only when the two counts differ, for example login 3 and received 2;
		// otherwise beginner mode is cleared, and LoginStatus is reset in both cases. Any other
		// beginner reply notifies listeners and opens the window only if
		// FirstTimeToOpenBeginnerWnd asked for it.
		if(LoginBonusType == TypeBeginner)
		{
			if(LoginStatus) // Player login game
			{
				if(data.LoginDayCount != data.ReceivedDayCount /* day increase */)
				{
					// always open when player login the game.
					cs_main.getInstance.getActivityMng.OpenActUIFromNo(BeginnerActivityNo);
					
					LoginBonusSubject.Instance.SubjectNotify(MsgLoginInfoAck_Beginner, new ArrayList());
				}
				else if(data.LoginDayCount == data.ReceivedDayCount)
				{
					IsBeginnerModeWorking = false;
				}

				LoginStatus = false;
			}
			else // Other trigger to get data 
			{
				if(_flagWaitDataToOpenBeginnerWnd)
				{
					cs_main.getInstance.getActivityMng.OpenActUIFromNo(BeginnerActivityNo);
					_flagWaitDataToOpenBeginnerWnd = false;
				}

				LoginBonusSubject.Instance.SubjectNotify(MsgLoginInfoAck_Beginner, new ArrayList());
			}
		}
		else if(LoginBonusType == TypeActivity)
		{
			// 因為此權限是給活動使用，因此監聽回應改為在活動伺服器監聽。
			cs_main.getInstance.getActivityMng.GetEvtLoginbonusActivity.OnGetServerDataToShowUI();
		}

		// The load page is hidden after every parsed info packet, whatever its type.
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();
	}

	/// <summary>
	/// The load page is hidden before parsing, so a failed reward still clears it. On success the
	/// type's ReceivedDayCount is updated and listeners receive the type and day number. The
	/// message code depends on whether the type is beginner or activity, and the homecoming type is
	/// updated without any notification.
	/// </summary>
	public void OnLoginBonusReward(FlashResponseBase prt)
	{
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();


		int LoginBonusType = prt.readC_BYTE();
		bool success = prt.readC_BOOL();
		if(!success)
		{
			// Normal under this case. because sometime player not press button to get the rewards energy.
			Debug.LogWarning("[LoginBonus] OnLoginBonusReward failed!");
			return;
		}

		cs_LoginBonusBaseData data = AllBonusData[LoginBonusType];

		int day_num = prt.readC_BYTE();
		data.ReceivedDayCount = prt.readC_int();
		
		if (LoginBonusType == TypeBeginner) 
		{
			LoginBonusSubject.Instance.SubjectNotify(MsgLoginGetRewardAck_Continue, new ArrayList { LoginBonusType, day_num} );
		}
		else if (LoginBonusType == TypeActivity) 
		{
			LoginBonusSubject.Instance.SubjectNotify(MsgLoginGetRewardAck_30Day, new ArrayList { LoginBonusType, day_num} );
		}
	}

	/// <summary>
	/// On success this sets the type's LoginDayCount from the packet, not ReceivedDayCount. Only
	/// the activity type notifies listeners.
	/// </summary>
	public void OnLoginBonusBuyItem(FlashResponseBase prt)
	{
		int LoginBonusType = prt.readC_BYTE();
		bool success = prt.readC_BOOL();
		if (!success)
		{
			Debug.LogWarning("[OnLoginBonusBuyItem] Pay failed");
			return;
		}
		
		// Set day num
		int day_num = prt.readC_BYTE();
		AllBonusData[LoginBonusType].LoginDayCount = prt.readC_int();

		if(LoginBonusType == TypeActivity)
			LoginBonusSubject.Instance.SubjectNotify(MsgPayAck_30Day, new ArrayList());
	}

	
	/// <summary>
	/// Returns null both for an unknown type and for a type whose free and paid day counts are both
	/// zero.
	/// </summary>
	public cs_LoginBonusBaseData GetLoginBonusData(int BonusType)
	{
		if(!AllBonusData.ContainsKey(BonusType))
		{
			Debug.LogError("[LoginBonusManager] Get bonus data error ! LoginBonusType is not exist! LoginBonusType = " + BonusType);
			return null;
		}

		if(AllBonusData[BonusType].FreeRewardDayNum == 0 && AllBonusData[BonusType].PayRewardDayNum ==0 )
		{
			return null;
		}

		return AllBonusData[BonusType];
	}

	/// <summary>
	/// Overwrites both counters directly; an unknown type throws.
	/// </summary>
	public void SetDayNumber(int BonusType, int LoginDay, int ReceivedDay)
	{
		AllBonusData[BonusType].LoginDayCount = LoginDay;
		AllBonusData[BonusType].ReceivedDayCount = ReceivedDay;
	}

	//==============================================================================

	public void PlayerLoginAutoOpenBeginnerWnd()
	{
		// Marks the next beginner info reply as the login check and treats beginner mode as active
		// until that reply or NotifyBeginnerWndIsClosed clears it.
		LoginStatus = true;
		IsBeginnerModeWorking = true;
		cs_net_sender.getInstance.sendClientAction(OpCode, QueryInfo, 0);
	}

	public void FirstTimeToOpenBeginnerWnd()
	{
		// Unlike the login path, this leaves LoginStatus alone, so the reply takes the branch for
		// other triggers.
		_flagWaitDataToOpenBeginnerWnd = true;
		cs_net_sender.getInstance.sendClientAction(OpCode, QueryInfo, 0);
	}

	public bool IsBeginnerWorking()
	{
		return IsBeginnerModeWorking;
	}

	public void NotifyBeginnerWndIsClosed()
	{
		IsBeginnerModeWorking = false;
	}


}
