/*
 * Keeps the client's rank board state and fills it from server rank packets. init must run first:
 * it builds the three board dictionaries (regional, global, hall of fame) and their combined map,
 * the fixed-size index-based ladder and personal arrays, and the award list. SetRankLadderData
 * reads a whole board for one main and sub type and stamps its arrival time, while
 * SetRankPersonalData keeps only the player's own row in SelfRankData. The Req methods send rank
 * actions through cs_net_sender, and OnServerReq routes the replies to RankSubject notifications
 * or to OpenAward.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class cs_rank_manager
{
	private int _nRankThisWeek;
	private int _nRankLastWeek;
	private double _fLastWeekScore;

	/// <summary>
	/// Index-based boards, one per type from 0 to TYPEOthers-1, each made with COUNT rows in init
	/// and written by the set...DataInfo methods. They are separate from the keyed boards in
	/// _AllRankData.
	/// </summary>
	private cs_rank_data_list[] _dataRankLadder;
	private cs_rank_data_list[] _dataRankPersonal;

	/// <summary>
	/// init places these same dictionary instances in _AllRankData, so a board added through
	/// _AllRankData is visible here too.
	/// </summary>
	private Dictionary<int, cs_rank_data_list> _DataRankRegional;
	public Dictionary<int, cs_rank_data_list> DataRankRegional
	{
		get { return _DataRankRegional; }
	}

	private Dictionary<int, cs_rank_data_list> _DataRankGlobal;
	public Dictionary<int, cs_rank_data_list> DataRankGlobal
	{
		get { return _DataRankGlobal; }
	}

	private Dictionary<int, cs_rank_data_list> _DataRankHallOfFame;
	public Dictionary<int, cs_rank_data_list> DataRankHallOfFame
	{
		get { return _DataRankHallOfFame; }
	}

	private Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, cs_rank_data_list>> _AllRankData;
	public Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, cs_rank_data_list>> AllRankData
	{
		get { return _AllRankData; }
	}

	/// <summary>
	/// The player's own row for each main and sub type, replaced whole by SetRankPersonalData.
	/// </summary>
	public Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, cs_rank_player_info>> SelfRankData;

	/// <summary>
	/// The last remaining-time value read from a ladder packet for each main type, in whatever unit
	/// the server sends.
	/// </summary>
	public Dictionary<cs_rank_def.MAIN_TYPE, int> RemainTime;
	/// <summary>
	/// Set each time a ladder packet arrives, and read back as elapsed seconds by
	/// GetTimeIntervalForAskServer.
	/// </summary>
	private Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, DateTime>> TimeIntervalForAskServer; // 主類型、子類型、Time

	private bool _IsOpen;
	/// <summary>
	/// _nAwardList holds AWARDMAX amounts; _nAwardGetIndex is the slot holding the won amount, or
	/// -1 while there is none.
	/// </summary>
	private int[] _nAwardList;
	private Boolean _bCanAward;
	private int _nAwardLevel;
	private int _nGetAward;
	private int _nAwardGetIndex;

	public int RankThisWeek
	{
		get { return _nRankThisWeek; }
	}

	public int RankLastWeek
	{
		get { return _nRankLastWeek; }
	}

	public double LastWeekScore
	{
		get { return _fLastWeekScore; }
	}

	/// <summary>
	/// True once the player has asked to open the rank board (ReqOpen); the lobby then stops
	/// showing its rank hint.
	/// </summary>
	public bool HasBeenOpenRank { get; private set; }

	public bool IsOpen
	{
		get { return _IsOpen; }
		set { _IsOpen = value; }
	}

	/// <summary>
	/// Leaves every collection null, so init must be called before any other member is used.
	/// </summary>
	public cs_rank_manager()
	{
	}
	//----------------------------------------
	public void init()
	{
		SelfRankData = new Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, cs_rank_player_info>>();
		SelfRankData.Add(cs_rank_def.MAIN_TYPE.REGIONAL, new Dictionary<int, cs_rank_player_info>());
		SelfRankData.Add(cs_rank_def.MAIN_TYPE.GLOBAL, new Dictionary<int, cs_rank_player_info>());
		SelfRankData.Add(cs_rank_def.MAIN_TYPE.HALL_OF_FAME, new Dictionary<int, cs_rank_player_info>());

		_DataRankRegional = new Dictionary<int, cs_rank_data_list>();
		_DataRankGlobal = new Dictionary<int, cs_rank_data_list>();
		_DataRankHallOfFame = new Dictionary<int, cs_rank_data_list>();

		_AllRankData = new Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, cs_rank_data_list>>();
		_AllRankData.Add(cs_rank_def.MAIN_TYPE.REGIONAL, _DataRankRegional);
		_AllRankData.Add(cs_rank_def.MAIN_TYPE.GLOBAL, _DataRankGlobal);
		_AllRankData.Add(cs_rank_def.MAIN_TYPE.HALL_OF_FAME, _DataRankHallOfFame);

		RemainTime = new Dictionary<cs_rank_def.MAIN_TYPE, int>();

		TimeIntervalForAskServer = new Dictionary<cs_rank_def.MAIN_TYPE, Dictionary<int, DateTime>>();
		//------------------------------------------------------------
		_IsOpen = true;
		_nRankThisWeek = 0;
		_nRankLastWeek = 0;
		// Every row object is created here, so the set...DataInfo methods can write fields without
		// null checks.
		_dataRankLadder = new cs_rank_data_list[(int)cs_rank_def.RANK_COUNT.TYPEOthers];
		_dataRankPersonal = new cs_rank_data_list[(int)cs_rank_def.RANK_COUNT.TYPEOthers];
		for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.TYPEOthers; ++i)
		{
			_dataRankLadder[i] = new cs_rank_data_list((int)cs_rank_def.RANK_COUNT.COUNT);
			_dataRankPersonal[i] = new cs_rank_data_list((int)cs_rank_def.RANK_COUNT.COUNT);
		}

		_nAwardList = new int[(int)cs_rank_def.RANK_COUNT.AWARDMAX];
		for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.AWARDMAX; ++i)
		{
			_nAwardList[i] = 0;
		}
		_bCanAward = false;
		_nAwardLevel = 0;
		_nGetAward = 0;
		_nAwardGetIndex = -1;

	}

	/// <summary>
	/// The flag is set before the request goes out, so it stays true even if the server never
	/// answers.
	/// </summary>
	public void ReqOpen()
	{
		Debug.LogWarning ("[RankManager] ReqOpen() ~~~~ ");
		HasBeenOpenRank = true;
		cs_net_sender.getInstance.sendRankActType ((int)cs_rank_def.RANK_ACT_TYPE.REQ_OPEN, 0);
	}

	public void ReqOpenAward()
	{
		cs_net_sender.getInstance.sendRankActType ((int)cs_rank_def.RANK_ACT_TYPE.REQ_OPEN_AWARD, 0);
	}

	/// <summary>
	/// CanAward turns false locally before the request is sent, so a repeated claim sees no award
	/// without waiting for a reply.
	/// </summary>
	public void GetAward()
	{
		_bCanAward = false;
		cs_net_sender.getInstance.sendRankActType((int)cs_rank_def.RANK_ACT_TYPE.REQ_GET_AWARD, 0);
	}

	public void OnServerReq(int nType, int nValue) 
	{ 
		// RANK_REQ codes not listed here are ignored; NORESPONSE and GETAWARD are accepted but do
		// nothing.
		switch (nType)
		{
			case (int)cs_rank_def.RANK_REQ.RANK_REQ_NORESPONSE:
				{
				}
				break;
			case (int)cs_rank_def.RANK_REQ.RANK_REQ_OPEN: 
				{
					Debug.Log("開啟排行榜 cs_rank_def.RANK_REQ_OPEN ");
					RankSubject.Instance.SubjectNotify((int)RankSubject.EnumNotifyID.RANK_OPEN, new System.Collections.ArrayList() { nValue });
				}
				break;
			case (int)cs_rank_def.RANK_REQ.RANK_REQ_OPENAWARD:
				{
					if (GameConfig.DEBUG)
						Debug.Log("開啟領獎介面");
					OpenAward();
				}
				break;
			case (int)cs_rank_def.RANK_REQ.RANK_REQ_GETAWARD:
				{
				}
				break;
		}
	}

	public void openRank(int time)
	{
		// Raises the same RANK_OPEN notification as a server OPEN reply, with time as its only
		// argument.
		RankSubject.Instance.SubjectNotify((int)RankSubject.EnumNotifyID.RANK_OPEN, new System.Collections.ArrayList() { time });
	}

	public void OpenAward()
	{
		// Scans personal board COUNT-1 for rows whose account ID equals the player's and queues
		// one RankAward message per match, each carrying that row. If nothing matches, nothing is
		// queued.
		for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.COUNT; ++i)
		{
			if (_dataRankPersonal[((int)cs_rank_def.RANK_COUNT.COUNT - 1)]._info[i]._nAccID == cs_player_self_data.getInstance.full_show_info.accID)
			{
				{
					ArrayList temp = new ArrayList ();
					temp.Add (_dataRankPersonal [((int)cs_rank_def.RANK_COUNT.COUNT - 1)]._info [i]);
					cs_main.getInstance.getCsMM.addMessage ((int)cs_message_manager.ENUM_MSG_ID.RankAward, temp, MsgUniqueType.NORMAL, null);
				}
			}
		}
	}

	public void SetRankLadderData(TcpNet.FlashResponseBase prt)
	{
		if (prt == null)
		{
			UnityEngine.Debug.LogError("[Rank] PRT_RANK_LADDER Error! prt == null");
			return;
		}

		// Every read advances the packet, so this order must match the server layout exactly: the
		// types, the remaining time, two string widths, the entry count, and then the records.
		cs_rank_def.MAIN_TYPE _MainType = (cs_rank_def.MAIN_TYPE)prt.readC_WORD();
		int _SubType = prt.readC_WORD();

		if (GameConfig.DEBUG)
			UnityEngine.Debug.LogWarning("[RANK] PRT_RANK_LADDER 傳送天梯排行資料 MainType = " + _MainType.ToString() + " ! SubType = " + _SubType.ToString());

		// The main type must be one of the three dictionaries added in init, or this indexer
		// throws KeyNotFoundException. A sub type seen for the first time gets a new board of
		// COUNT_NEW rows.
		if (_AllRankData[_MainType].ContainsKey(_SubType) == false)
			_AllRankData[_MainType].Add(_SubType, new cs_rank_data_list((int)cs_rank_def.RANK_COUNT.COUNT_NEW));

		if (RemainTime.ContainsKey(_MainType))
			RemainTime[_MainType] = prt.readC_int();
		else
			RemainTime.Add(_MainType, prt.readC_int());

		int nSendLength = prt.readC_WORD();
		// These two widths are reused for the UID and nickname string reads of every record.
		int nNickNameLength = prt.readC_WORD();
		int nMaxcount = prt.readC_WORD();

		_AllRankData[_MainType][_SubType].OnUpdate(_SubType, nMaxcount);

		bool bIsGlobalScore = false;
		// Global (or main type 0) with sub type 0 marks a board whose scores are divided by 10^10
		// and floored, so 123456789012345 becomes 12345.
		if (_MainType == cs_rank_def.MAIN_TYPE.GLOBAL || _MainType == (cs_rank_def.MAIN_TYPE)0)
		{
			if (_SubType == 0)
				bIsGlobalScore = true;
		}		

		// Loops over the full COUNT_NEW capacity: rows past nMaxcount are reset with InitData, so
		// a shorter list does not leave behind rows from an earlier, longer one.
		for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.COUNT_NEW; ++i)
		{
			cs_rank_player_info tempPlayerData = _AllRankData[_MainType][_SubType]._info[i];
			if (i < nMaxcount)
			{
				tempPlayerData._nAccID = (int)prt.readC_DWORD();
				tempPlayerData._sNickName = prt.readUTFBytesCheckZero(nNickNameLength);
				tempPlayerData._nLevel = prt.readC_WORD();
				tempPlayerData._profileImage = prt.readUnsignedByte();
				tempPlayerData.AvaterFrameId = prt._TestReadAvaterID();
				tempPlayerData._ClubID = prt.readC_DWORD();
				tempPlayerData._nLoginType = prt.readC_WORD();

				tempPlayerData._sWebUID = prt.readUTFBytesCheckZero(nSendLength);
				tempPlayerData._fScore = prt.readDouble();
				tempPlayerData._nRank = prt.readC_DWORD();
				tempPlayerData._nRelative = prt.readC_DWORD();
				tempPlayerData._ClubColor = prt.readC_DWORD();
				tempPlayerData._ClubPattern = prt.readC_WORD();
				tempPlayerData._ClubBanner = prt.readC_WORD();

				if (bIsGlobalScore)
				{
					tempPlayerData._fScore = Math.Floor(tempPlayerData._fScore / 10000000000);
				}
			}
			else
			{
				tempPlayerData.InitData();
			}
		}

		// The timestamp is taken only after the board has been fully read.
		UpdateTimeIntervalForAskServer(_MainType, _SubType);
	}

	/// <summary>
	/// Reads exactly COUNT records (the packet has no count field) and keeps only the row whose
	/// account ID is the player's, the last one if it appears twice; the other rows are discarded.
	/// If the player is absent, it logs an error and leaves SelfRankData unchanged.
	/// </summary>
	public void SetRankPersonalData(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			UnityEngine.Debug.Log("[RANK] PRT_RANK_PERSONAL 傳送玩家前後名次資訊");

		if (prt == null)
		{
			UnityEngine.Debug.LogError("[Rank] PRT_RANK_PERSONAL  Error! prt == null");
			return;
		}

		cs_rank_def.MAIN_TYPE _MainType = (cs_rank_def.MAIN_TYPE)prt.readC_WORD();
		int _SubType = prt.readC_WORD();

		bool bIsGlobalScore = false;
		if (_MainType == cs_rank_def.MAIN_TYPE.GLOBAL || _MainType == (cs_rank_def.MAIN_TYPE)0)
		{
			if (_SubType == 0)
				bIsGlobalScore = true;
		}	

		int nSendLength = prt.readC_WORD();
		int nNickNameLength = prt.readC_WORD();

		int SelfIdx = -1;
		// A new array and new row objects are made for each packet, so the stored self row is
		// never a row shared with _AllRankData.
		cs_rank_player_info[] temp = new cs_rank_player_info[(int)cs_rank_def.RANK_COUNT.COUNT];
		for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.COUNT; ++i)
		{
			temp[i] = new cs_rank_player_info();
			temp[i]._nAccID = (int)prt.readC_DWORD();
			temp[i]._sNickName = prt.readUTFBytesCheckZero(nNickNameLength);
			temp[i]._nLevel = prt.readC_WORD();
			temp[i]._profileImage = prt.readUnsignedByte();
			temp[i].AvaterFrameId = prt._TestReadAvaterID();
			temp[i]._ClubID = prt.readC_DWORD();
			temp[i]._nLoginType = prt.readC_WORD();
			temp[i]._sWebUID = prt.readUTFBytesCheckZero(nSendLength);
			temp[i]._fScore = prt.readDouble();
			temp[i]._nRank = prt.readC_DWORD();
			temp[i]._nRelative = prt.readC_DWORD();
			temp[i]._ClubColor = prt.readC_DWORD();
			temp[i]._ClubPattern = prt.readC_WORD();
			temp[i]._ClubBanner = prt.readC_WORD();

			if (bIsGlobalScore)
			{
				temp[i]._fScore = Math.Floor(temp[i]._fScore / 10000000000);
			}

			if (temp[i]._nAccID == cs_player_self_data.getInstance.full_show_info.accID)
			{
				SelfIdx = i;
			}
		}

		if (SelfIdx <= -1)
		{
			UnityEngine.Debug.LogError("[Rank] PRT_RANK_PERSONAL ! Couldn't find myself in SelfRankData");
			return;
		}

		// The indexer adds or replaces the sub type entry. The main type must again be one of the
		// three from init.
		SelfRankData[_MainType][_SubType] = temp[SelfIdx];
	}

	// 設定天梯資料
	public void setRankLadderDataInfo(int nType, int nIndex, int nAccID, String sNickName, int nLevel, int profileImage, int avaterFrameId, string sWebUID, double fScore, int nRank, int nRelative)
	{
		// Types outside 0 to TYPEOthers-1 are dropped silently. For type 0 the score is stored
		// divided by 100, so 12345 becomes 123.45; other types keep it as given.
		if (nType >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers)
		{
			if (nIndex >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers)
			{
				_dataRankLadder[nType]._info[nIndex]._nAccID = nAccID;
				_dataRankLadder[nType]._info[nIndex]._sWebUID = sWebUID;
				_dataRankLadder[nType]._info[nIndex]._sNickName = sNickName;
				_dataRankLadder[nType]._info[nIndex]._nLevel = nLevel;
				_dataRankLadder[nType]._info[nIndex]._profileImage = profileImage;
				_dataRankLadder[nType]._info[nIndex].AvaterFrameId = avaterFrameId;

				if (nType == 0)
				{
					_dataRankLadder[nType]._info[nIndex]._fScore = fScore / 100;
				}
				else
				{
					_dataRankLadder[nType]._info[nIndex]._fScore = fScore;
				}
			}
		}
	}
	// 更新
	public void setLadderNew(int nType, int nSize)
	{
		// Sizes outside 0 to COUNT, the row capacity made in init, are ignored, as are bad types.
		if (nType >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers && nSize >= 0 && nSize <= (int)cs_rank_def.RANK_COUNT.COUNT)
		{
			_dataRankLadder[nType].OnUpdate(nType, nSize);
		}
	}

	// 設定玩家前後資料
	public void setRankPersonalDataInfo(int nType, int nIndex, int nAccID, String sNickName, int nLevel, int profileImage, int avaterFrameId, string sWebUID, double fScore, int nRank, int nRelative)
	{
		// Same type check and type-0 divide-by-100 rule as setRankLadderDataInfo, applied to the
		// personal boards.
		if (nType >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers)
		{
			if (nIndex >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers)
			{
				_dataRankPersonal[nType]._info[nIndex]._nAccID = nAccID;
				_dataRankPersonal[nType]._info[nIndex]._sWebUID = sWebUID;
				_dataRankPersonal[nType]._info[nIndex]._sNickName = sNickName;
				_dataRankPersonal[nType]._info[nIndex]._nLevel = nLevel;
				_dataRankPersonal[nType]._info[nIndex]._profileImage = profileImage;
				_dataRankPersonal[nType]._info[nIndex].AvaterFrameId = avaterFrameId;
				_dataRankPersonal[nType]._info[nIndex]._fScore = fScore;
				if (nType == 0)
				{
					_dataRankPersonal[nType]._info[nIndex]._fScore = fScore / 100;
				}
				else
				{
					_dataRankPersonal[nType]._info[nIndex]._fScore = fScore;
				}

			}
		}
	}

	// 更新
	public void setPersonalNew(int nType)
	{
		if (nType >= 0 && nType < (int)cs_rank_def.RANK_COUNT.TYPEOthers)
		{
			// Unlike setLadderNew, the size passed here is always the full COUNT.
			_dataRankPersonal[nType].OnUpdate(nType, (int)cs_rank_def.RANK_COUNT.COUNT);
		}
	}

	// 取得天梯資料
	public cs_rank_data_list getDataLadder(int nType)
	{
		// There is no range check here: an nType outside 0 to TYPEOthers-1 throws
		// IndexOutOfRangeException.
		return _dataRankLadder[nType];
	}

	// 取得玩家前後資料
	public cs_rank_data_list getDataPersonal(int nType)
	{
		return _dataRankPersonal[nType];
	}

	public bool IsLoadingLadder(cs_rank_def.MAIN_TYPE _MainType, int _SubType)
	{
		// Returns true when the sub type's board exists and its IsNothing returns false; an
		// unknown sub type gives false.
		if(_AllRankData[_MainType].ContainsKey(_SubType))
			return !_AllRankData[_MainType][_SubType].IsNothing();
		
		return false;
	}

	public void ClearDataLadder(cs_rank_def.MAIN_TYPE _MainType, int _SubType)
	{
		// The board object and its key are kept; a missing sub type is a no-op.
		if (_AllRankData[_MainType].ContainsKey(_SubType))
			_AllRankData[_MainType][_SubType].ClearData();
	}

	public bool isLoadingPersonal(int nType)
	{
		return !_dataRankPersonal[nType].IsNothing();
	}

	public bool IsLoadingSelfRankData(cs_rank_def.MAIN_TYPE _MainType, int _SubType)
	{
		// A row counts as loaded only when its account ID is non-zero, which InitData resets to 0.
		// So after ClearDataSelfRank this returns false while the key remains.
		if (SelfRankData[_MainType].ContainsKey(_SubType) && SelfRankData[_MainType][_SubType]._nAccID != 0)
			return true;
		else
			return false;
	}

	public void ClearDataSelfRank(cs_rank_def.MAIN_TYPE _MainType, int _SubType)
	{
		if (SelfRankData[_MainType].ContainsKey(_SubType))
			SelfRankData[_MainType][_SubType].InitData();
	}

	public void setSelfRank(int nRankWTW, int nRankWLW = -1)
	{
		// Negative values leave the stored rank unchanged, and the last-week default of -1 lets a
		// caller update only this week's rank.
		if (nRankWTW >= 0)
			_nRankThisWeek = nRankWTW;

		if (nRankWLW >= 0)
			_nRankLastWeek = nRankWLW;
	}

	public void SetLastWeekScore(double lastweekScore = 0.0)
	{
		_fLastWeekScore = lastweekScore;
	}

	public int[] GetAwardList
	{
		get { return _nAwardList; }
	}
	public Boolean CanAward
	{
		get { return _bCanAward; }
	}
	public int GetAwardLevel
	{
		get { return _nAwardLevel; }
	}
	public int GetAwardMoney
	{
		get { return _nGetAward; }
	}
	public int GetAwardGetIndex
	{
		get { return _nAwardGetIndex; }
	}
	/// <summary>
	/// Shuffles the server's list, copies its first AWARDMAX amounts and records the slot equal to
	/// nGetMoney, the last one if the amount repeats. A disabled award or a null list still resets
	/// the index to -1 but keeps the previous amounts.
	/// </summary>
	public void setAward(Boolean bEnable, int nAwardLevel = 0, int[] vListInt = null, int nGetMoney = 0)
	{
		cs_random.RandomShuffleVectorInt( vListInt);
		_nAwardGetIndex = -1;
		_bCanAward = bEnable;
		_nAwardLevel = nAwardLevel;
		_nGetAward = nGetMoney;
		if (_bCanAward && _nAwardList != null && vListInt != null)
		{
			for (int i = 0; i < (int)cs_rank_def.RANK_COUNT.AWARDMAX; ++i)
			{
				// vListInt needs at least AWARDMAX entries, or this index throws.
				_nAwardList[i] = vListInt[i];
				if (_nAwardList[i] == nGetMoney)
				{
					_nAwardGetIndex = i;
				}
			}

			// When the won amount is missing from the list, slot 0 is overwritten with it, so the
			// won amount always sits at a known index.
			if (_nAwardGetIndex == -1)
			{
				_nAwardList[0] = nGetMoney;
				_nAwardGetIndex = 0;
				UnityEngine.Debug.LogError("[Rank] Award money(from Server) isn't in AwardList(from Server) !");
			}
		}
	}
	
	// 取得指定排行榜的Player數量
	public int GetPlayerCount(cs_rank_def.MAIN_TYPE MainType, int SubType)
	{
		// An unknown sub type logs an error and returns 0 instead of throwing.
		if(_AllRankData[MainType].ContainsKey(SubType) == false)
		{
			Debug.LogError("[Rank] GetPlayerCount, but SubType is not exist! subType = " + SubType.ToString());
			return 0;
		}

		return _AllRankData[MainType][SubType].Size;
	}

	// 更新要求排行版Data的Time
	void UpdateTimeIntervalForAskServer(cs_rank_def.MAIN_TYPE MainType, int SubType)
	{
		// Creates the inner map and entry when a board first arrives; otherwise overwrites the
		// entry with the current local time.
		if (TimeIntervalForAskServer.ContainsKey(MainType) == false)
			TimeIntervalForAskServer.Add(MainType, new Dictionary<int, DateTime>());

		if (TimeIntervalForAskServer[MainType].ContainsKey(SubType) == false)
		{
			TimeIntervalForAskServer[MainType].Add(SubType, DateTime.Now);
		}
		else
		{
			TimeIntervalForAskServer[MainType][SubType] = DateTime.Now;
		}	
	}

	// 取得要求排行版Data的Time
	public double GetTimeIntervalForAskServer(cs_rank_def.MAIN_TYPE MainType, int SubType)
	{
		// Returns the elapsed seconds since that board last arrived. A board that never arrived
		// returns 0.0, the same as one that has just arrived.
		if (TimeIntervalForAskServer.ContainsKey(MainType) == false)
			return 0.0;
		if (TimeIntervalForAskServer[MainType].ContainsKey(SubType) == false)
			return 0.0;

		return (DateTime.Now - TimeIntervalForAskServer[MainType][SubType]).TotalSeconds;
	}
};
/// <summary>
/// One ranking row as read from the server. IsLoadingSelfRankData treats a row whose account ID is
/// 0 as empty.
/// </summary>
public class cs_rank_player_info
{
	public int _nAccID;
	public int _nLevel;
	public double _fScore;
	public uint _nRank;
	public uint _nRelative;
	public int _profileImage;
	public uint _ClubID;
	public int _ClubBanner;
	public int _ClubPattern;
	public uint _ClubColor;
	public int _nLoginType = -1;

	public string _sWebUID = string.Empty;
	public string _sNickName
    {
        get { return nickName; }
        // Every assigned nickname passes through GMethod.HorseFy before it is stored, so reads
        // return that result rather than the raw packet string.
        set { nickName = GMethod.HorseFy(value); }
    }
	private string nickName = string.Empty;
	public int AvaterFrameId
	{
		get;
		set;
	}

	/// <summary>
	/// Resets each field to its declared default. The nickname is cleared directly and then again
	/// through the setter, so it ends up as HorseFy's result.
	/// </summary>
	public void InitData()
	{
		_nAccID = 0;
		_nLoginType = -1;
		_sWebUID = string.Empty;
		nickName = string.Empty;
		_sNickName = string.Empty;
		_nLevel = 0;
		_fScore = 0.0;
		_nRank = 0;
		_nRelative = 0;
		_profileImage = 0;
		AvaterFrameId = 0;
		_ClubID = 0;
		_ClubBanner = 0;
		_ClubPattern = 0;
		_ClubColor = 0;
	} 
};
