/*
 * Loads three XML tables (slot machines, VIP change-show rows and player levels) into the shared
 * dictionaries and lists of cs_xml_data, and answers lookups over them. Each load method parses
 * the text through initXmlDoc and reads the ALIAS and DEFINE nodes first, because the element name
 * of the data rows is taken from the alias dictionary those nodes fill. Slot rows feed a slot-ID
 * dictionary, a bet-to-slot map, an order-to-bet map and VIP, non-VIP and big-icon ID lists; the
 * lookup methods chain these to convert between bet ID, slot ID and order. Every section has an
 * init method that must run before its load, and a clear method to run before a reload, since rows
 * are stored with Dictionary.Add.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public partial class cs_xml_data
{
	#region friends

	/// <summary>
	/// Slot IDs of the loaded non-VIP rows, in document order; rows with sp_state 3 never reach
	/// this list.
	/// </summary>
	public List<int> XmlMachineList
	{
		get { return _xmlMachineList; }
	}
	/// <summary>
	/// Slot IDs of the loaded rows whose VIP value is above zero, in document order.
	/// </summary>
	public List<int> XmlVipMachineList
	{
		get { return _xmlVipMachineList; }
	}
	/// <summary>
	/// Slot IDs of loaded rows flagged big, whether VIP or not, so an ID here also appears in one
	/// of the two lists above.
	/// </summary>
	public List<int> XmlBigIconMachineList
	{
		get;
		set;
	}

	#endregion


	#region public

	#region Slot

	/// <summary>
	/// Must run before loadSlot: the add helpers only log an error and drop the row when their
	/// container is still null.
	/// </summary>
	private void initSlotDic()
	{
		_xmlSlotDataDic = new Dictionary<int, cs_slots_data_xml>();
		_betID_to_slotID = new Dictionary<int, int>();
		_order_to_betID = new Dictionary<int, int>();
		_xmlMachineList = new List<int>();
		_xmlVipMachineList = new List<int>();
		XmlBigIconMachineList = new List<int>();
	}

	/// <summary>
	/// Rows are stored in document order. A duplicate slot ID, bet or order makes Dictionary.Add
	/// throw after the log, which ends the load at that row with earlier rows already stored.
	/// </summary>
	public void loadSlot(string xml)
	{
		initXmlDoc(xml, true);

		XmlNodeList alias_nodes = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(alias_nodes);

		XmlNodeList define_nodes = _xmlDoc.SelectNodes("/root/DEFINE");
		initDefineDic(define_nodes, false);

		// The row element name comes from the ALIAS entry "slots"; the dictionary indexer throws
		// KeyNotFoundException if that alias is absent.
		XmlNodeList nodes = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["slots"]));
		foreach (XmlElement node in nodes)
		{
			int id = SafeGetXmlAttribute<int>(node, "id");
			string theme = SafeGetXmlAttribute<string>(node, "theme");
			string theme_tw = SafeGetXmlAttribute<string>(node, "theme_tw");
			int machine_type = SafeGetXmlAttribute<int>(node, "mac_type");
			int sp_state = SafeGetXmlAttribute<int>(node, "sp_state");
			int bet = SafeGetXmlAttribute<int>(node, "bet");
			int order = SafeGetXmlAttribute<int>(node, "order");
			int level = SafeGetXmlAttribute<int>(node, "level");
			int symbol = SafeGetXmlAttribute<int>(node, "symbol");
			int reel = SafeGetXmlAttribute<int>(node, "reel");
			int row = SafeGetXmlAttribute<int>(node, "row");
			int line = SafeGetXmlAttribute<int>(node, "line");
			int bigwin_mul_copper = SafeGetXmlAttribute<int>(node, "bigwin_mul_copper");
			int bigwin_mul_silver = SafeGetXmlAttribute<int>(node, "bigwin_mul_silver");
			int tournament_id = SafeGetXmlAttribute<int>(node, "tournament_id");
			int tournament_machine = SafeGetXmlAttribute<int>(node, "tournament_machine");
			int vip_machine = SafeGetXmlAttribute<int>(node, "vip_machine");
			int vip_lv = SafeGetXmlAttribute<int>(node, "vip_lv");
			int bonus_game_type = SafeGetXmlAttribute<int>(node, "bonus_game_type");
			int scatter = SafeGetXmlAttribute<int>(node, "scatter");
			int bonus = SafeGetXmlAttribute<int>(node, "bonus");
			int amountpay1shownum = SafeGetXmlAttribute<int>(node, "amountpay1shownum");
            int delayplaypayouttime = SafeGetXmlAttribute<int>(node, "delayplaypayouttime");
            int unions_battle_ui = SafeGetXmlAttribute<int>(node, "unions_battle_ui");

            int is_big = SafeGetXmlAttribute<int>(node, "is_big");

            cs_slots_data_xml data = new cs_slots_data_xml(
				id,
				theme,
				theme_tw,
				machine_type,
				sp_state,
				bet,
				order,
				level,
				symbol,
				reel,
				row,
				line,
				bigwin_mul_copper,
				bigwin_mul_silver,
				tournament_id,
				tournament_machine,
				vip_machine,
				vip_lv,
				bonus_game_type,
				scatter,
				bonus,
				amountpay1shownum,
				delayplaypayouttime,
                unions_battle_ui,
                is_big);

			// paytable
			string[] paytable = new string[10];
			// Reads attributes paytable1 through paytable10 into slots 0 to 9, so paytable[0]
			// holds paytable1.
			for (int i = 0; i < paytable.Length; i++)
			{
				string paytableString = "paytable" + (i + 1);
				paytable[i] = SafeGetXmlAttribute<string>(node, paytableString);
			}
			data.initPaytableInfo(paytable);

			// amount pay
			string amount_pay = string.Empty;
			amount_pay = SafeGetXmlAttribute<string>(node, "amountpay1");
			data.initAmountPayData(amount_pay);

			// early play symbol
			string early_play_symbol = string.Empty;
			early_play_symbol = SafeGetXmlAttribute<string>(node, "earlyplaysymbol");
			data.initEarlyPlaySymbolData(early_play_symbol);

            // symbol_list
            string symbol_list = string.Empty;
            symbol_list = SafeGetXmlAttribute<string>(node, "symbol_list");
            data.initSymbolListData(symbol_list);

            // The order matters: addMapList2 looks up the current bet in the bet-to-slot map when
            // it reports a duplicate order, so addMapList must already have stored it.
            addSlotData(data.getID, data);
			addMapList(data.getBet, data.getID);
			addMapList2(data.getOrder, data.getBet);
		}
	}
	/// <summary>
	/// Null or empty input gives 0; any other text goes to int.Parse, which throws FormatException
	/// on non-numeric text and OverflowException outside the int range.
	/// </summary>
	public int initStringDataToInt( string info )
	{
		if( string.IsNullOrEmpty( info ) )
		{
			return 0;
		}
		return int.Parse( info );
	}
	/// <summary>
	/// Counts stored rows only, so rows skipped for sp_state 3 are not included.
	/// </summary>
	public int getSlotMaxNum()
	{
		return _xmlSlotDataDic.Count;
	}

	private void addSlotData(int slot_id, cs_slots_data_xml slot_data)
	{
		if (_xmlSlotDataDic == null)
		{
			Debug.LogError("_xmlSlotDataDic is null");
			return;
		}
		// Rows with sp_state 3 are left out of the dictionary and every ID list, yet loadSlot
		// still maps their bet and order, so getSlotID can return a slot ID for which getSlotData
		// gives null.
		if (slot_data.getSpState != 3)
		{
			_xmlSlotDataDic.Add(slot_id, slot_data);
			if (slot_data.getIsVip > 0)
			{
				_xmlVipMachineList.Add(slot_id);
			}
			else
			{
				_xmlMachineList.Add(slot_id);
			}
            if (slot_data.IsBig)
            {
                XmlBigIconMachineList.Add(slot_id);
            }
        }
    }
	private void addMapList(int bet_id, int slot_id)
	{
		if (_betID_to_slotID == null)
		{
			Debug.LogError("_betID_to_slotID is null");
			return;
		}

		if (_betID_to_slotID.ContainsKey(bet_id))
		{
			//有重複
			int exist_slot_id = _betID_to_slotID[bet_id];
			// After this log the Add below throws ArgumentException for the repeated bet, so the
			// first row's mapping stays.
			Debug.LogError(string.Format("File: slot.xml, Duplicate bet = {0}, exist slot id = {1}, duplicate slot id = {2}", bet_id, exist_slot_id, slot_id));
		}

		_betID_to_slotID.Add(bet_id, slot_id);
	}
	private void addMapList2(int order, int bet_id)
	{
		if (_order_to_betID == null)
		{
			Debug.LogError("_order_to_betID is null");
			return;
		}

		if (_order_to_betID.ContainsKey(order))
		{
			//有重複
			int exist_bet_id = _order_to_betID[order];
			string exist_des_string = "slot";
			int exist_id = 0;
			int duplicate_id = 0;

			// When both bets are mapped, the message names the two slot IDs; otherwise it falls
			// back to naming the bet IDs.
			if (_betID_to_slotID.ContainsKey(exist_bet_id) && _betID_to_slotID.ContainsKey(bet_id))
			{
				exist_id = _betID_to_slotID[exist_bet_id];
				duplicate_id = _betID_to_slotID[bet_id];
			}
			else
			{
				exist_des_string = "bet";
				exist_id = exist_bet_id;
				duplicate_id = bet_id;
			}

			Debug.LogError(string.Format("File: slot.xml, Duplicate order = {0}, exist " + exist_des_string + " id = {1}, duplicate " + exist_des_string + " id = {2}", order, exist_id, duplicate_id));
		}

		_order_to_betID.Add(order, bet_id);
	}


	public cs_slots_data_xml getSlotData(int slot_id)
	{
		if (_xmlSlotDataDic == null)
		{
			Debug.LogError("_xmlSlotDataDic is null");
			return null;
		}
		else if (!_xmlSlotDataDic.ContainsKey(slot_id))
		{
			// A missing key is logged only when GameConfig.DEBUG is set; callers receive null in
			// both cases.
			if (GameConfig.DEBUG) Debug.LogError(string.Format("_xmlSlotDataDic unknow key {0}", slot_id));
			return null;
		}
		return _xmlSlotDataDic[slot_id];
	}

	// 取得對應 level 的非 VIP 機台的資料
	public List<cs_slots_data_xml> GetSlotDatasByLevel(int level)
	{
		// Rows skipped for sp_state 3 never appear, since they are not in the dictionary.
		var slots = new List<cs_slots_data_xml>();
		foreach (KeyValuePair<int, cs_slots_data_xml> keyValuePair in _xmlSlotDataDic)
		{
			if (keyValuePair.Value.getLevel == level && keyValuePair.Value.getIsVip == 0)
			{
				slots.Add(keyValuePair.Value);
			}
		}

		return slots;
	}

	public int getSlotMachineType(int slot_id)
	{
		cs_slots_data_xml slots_data = getSlotData(slot_id);
		if (slots_data != null)
		{
			return slots_data.getMachineType;
		}
		else
		{
			// -1 marks an unknown slot; GetSlotGameId sends it to its default case.
			return -1;
		}
	}
	

	public int getSlotID(int bet_id)
	{
		if (_betID_to_slotID == null)
		{
			Debug.LogError("_betID_to_slotID is null");
			return -1;
		}
		else if (!_betID_to_slotID.ContainsKey(bet_id))
		{
			return -1;
		}
		return _betID_to_slotID[bet_id];
	}
	
	/// <summary>
	/// Maps the slot's machine type to a game ID; for example mac_type 4 or 24 gives 8, and any
	/// unlisted type, including -1 for an unknown slot, gives 3.
	/// </summary>
	public int GetSlotGameId( int slotId )
	{
		
		int machineType = getSlotMachineType(slotId);
		switch ( machineType )
		{
			case 3:
				return 7;
			case 4:
			case 24:
				return 8;
			case 15:
				return 19;
			case 5:
				return 10;
			case 6:
				return 12;
			case 2:
			case 11:
			case 23:
				return 14;
			case 7:
				return 13;
			case 9:
				return 17;
			case 31:
				return 24;
			default: // 一般老虎機為這
				return 3;
		}
		
	}

	/// <summary>
	/// Checks bet IDs 1 through the number of map entries and keeps the largest slot ID among them;
	/// with bets 1, 2 and 3 mapped to slots 10, 30 and 20 it returns 30.
	/// </summary>
	public int GetMaxSlotID()
	{
		int maxSlot = 0;
		for( int i = 1; i <= this._betID_to_slotID.Count; i++ )
		{
			if (_betID_to_slotID.ContainsKey(i))
			{
				if (_betID_to_slotID[i] > maxSlot)
				{
					maxSlot = _betID_to_slotID[i];
				}
			}
		}
		return maxSlot;
	}
	

	/// <summary>
	/// Reverse lookup: ContainsValue and the loop below each scan the whole map, and the first key
	/// whose slot matches is returned.
	/// </summary>
	public int getBetID(int slot_id)
	{
		if (_betID_to_slotID == null)
		{
			Debug.LogError("_betID_to_slotID is null");
			return -1;
		}
		else if (!_betID_to_slotID.ContainsValue(slot_id))
		{
			// Slot IDs with no mapped bet fall through to fixed IDs that return themselves; any ID
			// from 70000 to 79999 returns 70000, so 70500 gives 70000.
			if (slot_id == 10000)
			{
				return 10000;
			}
			else if (slot_id == 20000)
			{
				return 20000;
			}
			else if (slot_id == 30000)
			{
				return 30000;
			}
			else if (slot_id == 40000)
			{
				return 40000;
			}
			else if (slot_id == 60000)
			{
				return 60000;
			}
			else if( slot_id >= 70000 && slot_id < 80000 )
			{
				return 70000;
			}
			else if( slot_id == 80000 )
			{
				return 80000;
			}
			else if( slot_id == 80001 )
			{
				return 80001;
			}
			else if( slot_id == 90001 )
			{
				return 90001;
			}
			else if( slot_id == 100001 )
			{
				return 100001;
			}
			else if( slot_id == 110001 )
			{
				return 110001;
			}
			else if( slot_id == 120001 )
			{
				return 120001;
			}


			// Any other unmapped slot ID is logged and gives -1.
			Debug.LogError(string.Format("_betID_to_slotID unknow Value {0}", slot_id));
			return -1;
		}

		foreach(var kvp in _betID_to_slotID)
		{
			if( kvp.Value == slot_id )
				return kvp.Key;
		}

		return -1;
	}

	public int getBetIDByOrder(int order)
	{
		// Orders come from the order attribute of each slot row; an unknown order gives -1 without
		// logging.
		if (_order_to_betID == null)
		{
			Debug.LogError("_order_to_betID is null");
			return -1;
		}
		else if (!_order_to_betID.ContainsKey(order))
		{
			return -1;
		}
		return _order_to_betID[order];
	}
	public int getOrder(int slot_id)
	{
		cs_slots_data_xml slots_data = getSlotData(slot_id);
		if (slots_data != null)
		{
			return slots_data.getOrder;
		}
		else
		{
			return -1;
		}
	}
	
	// 根據 xml 老虎機介紹取得老虎機名稱
	public string getSlotsFullGameNameBySlotsDataID(int slot_id)
	{
		// 文件裡的 Slot ID 是從 3000 開始的
		// 處理方式是把文件裡的 slot_id 各加 3000 後再做字串查詢。
		string ret = getStr(3000 + slot_id);
		// For example slot ID 5 looks up string ID 3005; a missing string is logged and shown as
		// "undefined".
		if (ret == null)
		{
			Debug.LogError("GameData::getSlotsFullGameNameBySlotsDataID - Theme name does not be defined in string.");
			return "undefined";
		}
		return ret;
	}
	public string getSlotsShortGameNameBySlotsDataID(int slot_id)
	{
		//文件裡的 Slot ID 是從 4000 開始的
		//處理方式是把文件裡的 slot_id 各加 4000 後再做字串查詢。
		string ret = getStr(4000 + slot_id);
		if (ret == null)
		{
			Debug.LogError("GameData::getSlotsShortGameNameBySlotsDataID - Theme name does not be defined in string.");
			return "undefined";
		}
		return ret;
	}

	public string getSlotsFullGameNameByBet(int bet_id)
	{
		// An unknown bet makes getSlotID return -1, getSlotData then returns null and the name
		// becomes "NoData".
		cs_slots_data_xml slots_data = getSlotData(getSlotID(bet_id));
		if (slots_data == null)
		{
			return "NoData";
		}
		return getSlotsFullGameNameBySlotsDataID(slots_data.getID);
	}

	public string getSlotsShortGameNameByBet(int bet_id)
	{
		cs_slots_data_xml slots_data = getSlotData(getSlotID(bet_id));
		if (slots_data == null)
		{
			return "NoData";
		}
		return getSlotsShortGameNameBySlotsDataID(slots_data.getID);
	}

	// 取得屬於特定競賽類別的全部 Bet ID
	public List<int> getTournamentSlotsBetIdByType( int tournament_type )
	{
		// Walks non-VIP then VIP slots, keeping those with the given tournament type whose
		// tournament flag is 1; the final sort returns their bets in ascending order whatever the
		// list order.
		List<int> tournamentSlotsBetId = new List<int>();

		// 一般機台
		for (int i = 0; i < _xmlMachineList.Count; i++)
		{
			cs_slots_data_xml data = getSlotData(_xmlMachineList[i]);
			if (data != null && data.getTournamentType == tournament_type && data.getIsTournament == 1)
			{
				tournamentSlotsBetId.Add(data.getBet);

				if (GameConfig.DEBUG) Debug.Log("競賽聽_" + tournament_type + " 機台bet_id 列表:" + data.getBet);
			}
		}

		// vip 機台
		for (int i = 0; i < _xmlVipMachineList.Count; i++)
		{
			cs_slots_data_xml data = getSlotData(_xmlVipMachineList[i]);
			if (data != null && data.getTournamentType == tournament_type && data.getIsTournament == 1)
			{
				tournamentSlotsBetId.Add(data.getBet);

				if (GameConfig.DEBUG) Debug.Log("競賽聽(VIP)_" + tournament_type + " 機台bet_id 列表:" + data.getBet);
			}
		}

		tournamentSlotsBetId.Sort();
		return tournamentSlotsBetId;
	}
	
	/// <summary>
	/// Returns the row's VIP value, or 0 for an unknown slot.
	/// </summary>
	public int isVipSlot(int slot_id)
	{
		int ret = 0;
		cs_slots_data_xml slots_data = getSlotData(slot_id);
		if (slots_data != null)
		{
			ret = slots_data.getIsVip;
		}
		return ret;
	}

	/// <summary>
	/// Scans every VIP slot without stopping, so when several match the bet of the last one in list
	/// order wins; -1 when none match.
	/// </summary>
	public int getBetIDByIsVipSlot(int isVipSlot)
	{
		int ret = -1;
		for (int i = 0; i < _xmlVipMachineList.Count; i++)
		{
			cs_slots_data_xml data = getSlotData(_xmlVipMachineList[i]);
			if (data != null && data.getIsVip == isVipSlot)
			{
				ret = data.getBet;
			}
		}
		return ret;
	}
	public int getSlotsVipLevel( int bet_id )
	{
		// Bets at or above DefSlotID.PROGRESSIVE_MAX_BET return -1 without any lookup; an unknown
		// bet below it also gives -1.
		if ( bet_id >= DefSlotID.PROGRESSIVE_MAX_BET )
			return -1;

		int lv = -1;
		cs_slots_data_xml slots_data = getSlotData( getSlotID( bet_id ) );
		if ( slots_data != null )
		{
			lv = slots_data.getVipLevel;
		}
		return lv;
	}
	
	public bool isNSMachine(int slot_id)
	{
		return DefSlotID.NS_MACHINE.Contains(slot_id);
	}
	
	/// <summary>
	/// Linear scan of DefSlotID.PS_MACHINE; true on the first equal entry.
	/// </summary>
	public bool isPSMachine(int slot_id)
	{
		for (int i = 0; i < DefSlotID.PS_MACHINE.Length; i++)
		{
			int psSlotId = DefSlotID.PS_MACHINE[i];
			if (psSlotId == slot_id)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Linear scan of DefSlotID.CSPRITE_MACHINE; true on the first equal entry.
	/// </summary>
	public bool isCSPRITEMachine(int slot_id)
	{
		for (int i = 0; i < DefSlotID.CSPRITE_MACHINE.Length; i++)
		{
			int csSlotId = DefSlotID.CSPRITE_MACHINE[i];
			if (csSlotId == slot_id)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool isMario2(int slot_id)
	{
		return slot_id == 72;
	}

	/// <summary>
	/// Linear scan of DefSlotID.MATCH4; true on the first equal entry.
	/// </summary>
	public bool isMatch4(int slot_id)
	{
		for (int i = 0; i < DefSlotID.MATCH4.Length; i++)
		{
			int m4SlotId = DefSlotID.MATCH4[i];
			if (m4SlotId == slot_id)
			{
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Empties all six slot containers so a following loadSlot can add the same keys again without
	/// Add throwing.
	/// </summary>
	public void clearSlotData()
	{
		if (_xmlSlotDataDic == null)
		{
			Debug.LogError("_xmlSlotDataDic is null");
			return;
		}
		if (_betID_to_slotID == null)
		{
			Debug.LogError("_betID_to_slotID is null");
			return;
		}
		if (_order_to_betID == null)
		{
			Debug.LogError("_order_to_betID is null");
			return;
		}
		_xmlSlotDataDic.Clear();
		_xmlMachineList.Clear();
		_xmlVipMachineList.Clear();
		XmlBigIconMachineList.Clear();
		_betID_to_slotID.Clear();
		_order_to_betID.Clear();
	}
#endregion

	#region Vip Change Show Data

	/// <summary>
	/// Must run before loadVipChangeShow, or every row is logged and dropped.
	/// </summary>
	private void initVipChangeShowList()
	{
		_xmlVipChangeShowList = new List<cs_changeshow_data_xml>();
	}
	/// <summary>
	/// Same parse, alias and define steps as loadSlot, with the row element named by the
	/// "changeshow" alias.
	/// </summary>
	public void loadVipChangeShow(string xml)
	{
		initXmlDoc(xml, true);

		XmlNodeList alias_nodes = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(alias_nodes);

		XmlNodeList define_nodes = _xmlDoc.SelectNodes("/root/DEFINE");
		initDefineDic(define_nodes, false);

		XmlNodeList nodes = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["changeshow"]));
		foreach (XmlElement node in nodes)
		{
			int id = SafeGetXmlAttribute<int>(node, "id");
			int theme_id = SafeGetXmlAttribute<int>(node, "theme_id");
			int change_show_type = SafeGetXmlAttribute<int>(node, "change_show_type");
			string symbol_fake_1 = SafeGetXmlAttribute<string>(node, "symbol_fake_1");
			int symbol_true_1 = SafeGetXmlAttribute<int>(node, "symbol_true_1");
			string symbol_fake_2 = SafeGetXmlAttribute<string>(node, "symbol_fake_2");
			int symbol_true_2 = SafeGetXmlAttribute<int>(node, "symbol_true_2");
			string symbol_fake_3 = SafeGetXmlAttribute<string>(node, "symbol_fake_3");
			int symbol_true_3 = SafeGetXmlAttribute<int>(node, "symbol_true_3");
			int sp_symbol_row = SafeGetXmlAttribute<int>(node, "sp_symbol_row");
			// The show trigger type is read from the gb_show_trigger_1 attribute.
			int show_trigger_type = SafeGetXmlAttribute<int>(node, "gb_show_trigger_1");
			string m_param_1 = SafeGetXmlAttribute<string>(node, "m_param_1");
			string m_param_2 = SafeGetXmlAttribute<string>(node, "m_param_2");
			string m_param_3 = SafeGetXmlAttribute<string>(node, "m_param_3");
			string m_param_4 = SafeGetXmlAttribute<string>(node, "m_param_4");
			string m_param_5 = SafeGetXmlAttribute<string>(node, "m_param_5");

			cs_changeshow_data_xml data = new cs_changeshow_data_xml(
				id,
				theme_id,
				change_show_type,
				symbol_fake_1,
				symbol_true_1,
				symbol_fake_2,
				symbol_true_2,
				symbol_fake_3,
				symbol_true_3,
				sp_symbol_row,
				show_trigger_type,
				m_param_1,
				m_param_2,
				m_param_3,
				m_param_4,
				m_param_5);

			// Rows are appended without any duplicate check, so several rows can share a theme or
			// row ID; lookups that stop at a match return the first such row.
			addVipChangeShowData(data);
		}
	}
	private void addVipChangeShowData(cs_changeshow_data_xml data)
	{
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return;
		}
		_xmlVipChangeShowList.Add(data);
	}
	// 取得偽裝老虎機資料。正本、副本的 symbol 圖指向，並不包含於此XML內，需於client端運算function內，根據不同回饋類型，呈現各種偽裝方式。
	public cs_changeshow_data_xml getVipChangeShowData(string id_type, int data_id)
	{
		// id_type "slot_id" matches on theme ID and "xml_id" on row ID; any other string compares
		// 0 with data_id, so a data_id of 0 then matches the first row.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return null;
		}
		cs_changeshow_data_xml idSearch = null;
		for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
		{
			int findThemeID = 0;
			if (id_type == "slot_id")
			{
				findThemeID = _xmlVipChangeShowList[i].getThemeID;
			}
			else if (id_type == "xml_id")
			{
				findThemeID = _xmlVipChangeShowList[i].getId;
			}

			if (findThemeID == data_id)
			{
				idSearch = _xmlVipChangeShowList[i];
				break;
			}

		}
		return idSearch;
	}
	/// <summary>
	/// 拿取偽裝類別2、3的machine.xml的id屬性所有的fake值
	/// 類別2、3中，symbol_fake_1為專屬圖檔，不共用
	/// 類別2中，symbol_fake_1 ~ symbol_fake_3為魚類，會共用
	/// </summary>
	public int[] getVipShowAllFake(int slot_id)
	{
		// The show type comes from the first row whose theme ID equals slot_id; with no such row,
		// or a type other than 1, 2 or 3, the result is an empty array.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return null;
		}

		cs_changeshow_data_xml changeShowSlotXML = getInstance.getVipChangeShowData("slot_id", slot_id);
		int showType = 0;
		if (changeShowSlotXML != null)
		{
			showType = changeShowSlotXML.getShowType;
		}

		List<int> list = new List<int>();
		// Type 1 splits symbol_fake_1 of the last matching row on commas, so "12,15,18" becomes
		// 12, 15 and 18; int.Parse throws FormatException on a non-numeric entry.
		if (showType == 1)
		{
			string[] temp = null;
			for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
			{
				int findThemeId_1 = _xmlVipChangeShowList[i].getThemeID;
				if (findThemeId_1 == slot_id)
				{
					string _symbol_fake_1 = _xmlVipChangeShowList[i].getSymbolFake1;
					temp = _symbol_fake_1.Split(',');
				}
			}
			for (int i = 0; i < temp.Length; i++)
			{
				list.Add(int.Parse(temp[i]));
			}

		}
		else if (showType == 2)
		{
			// Type 2 gathers symbol_fake_1 to 3 across all matching rows, skipping "0" and repeats
			// in first-seen order; rows ("5","7","0") and ("5","9","0") give 5, 7, 9.
			for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
			{
				int findThemeId_2 = _xmlVipChangeShowList[i].getThemeID;
				if (findThemeId_2 == slot_id)
				{
					if (_xmlVipChangeShowList[i].getSymbolFake1 != "0" && chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake1), list) == false)
					{
						list.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake1));
					}

					if (_xmlVipChangeShowList[i].getSymbolFake2 != "0" && chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake2), list) == false)
					{
						list.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake2));
					}

					if (_xmlVipChangeShowList[i].getSymbolFake3 != "0" && chkIsIncluded(int.Parse(_xmlVipChangeShowList[i].getSymbolFake3), list) == false)
					{
						list.Add(int.Parse(_xmlVipChangeShowList[i].getSymbolFake3));
					}
				}
			}
		}
		else if (showType == 3)
		{
			// Type 3 reads the last matching row's symbol_fake_1 the same way as type 1.
			string[] symbol_fake_1 = null;
			for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
			{
				int findThemeId_3 = _xmlVipChangeShowList[i].getThemeID;
				if (findThemeId_3 == slot_id)
				{
					string _symbol_fake_1 = _xmlVipChangeShowList[i].getSymbolFake1;
					symbol_fake_1 = _symbol_fake_1.Split(',');
				}
			}
			for (int i = 0; i < symbol_fake_1.Length; i++)
			{
				list.Add(int.Parse(symbol_fake_1[i]));
			}
		}

		return list.ToArray();
	}
	/// <summary>
	/// Linear membership test used to keep type 2 results free of repeats.
	/// </summary>
	private bool chkIsIncluded(int symbol, List<int> symbolList)
	{
		bool isIncluded = false;
		for (int i = 0; i < symbolList.Count; i++)
		{
			int includedSymbol = symbolList[i];
			if (symbol == includedSymbol)
			{
				isIncluded = true;
				break;
			}
		}
		return isIncluded;
	}
	/// <summary>
	/// Looks up by row ID, not theme ID; isSpecial picks symbol_fake_1, otherwise symbol_fake_2,
	/// parsed to int. -1 when no row has that ID.
	/// </summary>
	public int getVipShowType2Fake(int vipXml_id, bool isSpecial = false)
	{
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return -1;
		}
		int show_fake = -1;
		for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
		{
			int _xml_id = _xmlVipChangeShowList[i].getId;
			if (_xml_id == vipXml_id)
			{
				if (isSpecial)
				{
					show_fake = int.Parse(_xmlVipChangeShowList[i].getSymbolFake1);
				}
				else
				{
					show_fake = int.Parse(_xmlVipChangeShowList[i].getSymbolFake2);
				}
				break;
			}
		}
		return show_fake;
	}
	/// <summary>
	/// Same row-ID lookup as getVipShowType2Fake, returning symbol_true_1 or symbol_true_2 as
	/// stored ints.
	/// </summary>
	public int getVipShowType2True(int vipXml_id, bool isSpecial = false)
	{
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return -1;
		}
		int show_true = -1;
		for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
		{
			int _xml_id = _xmlVipChangeShowList[i].getId;
			if (_xml_id == vipXml_id)
			{
				if (isSpecial)
				{
					show_true = _xmlVipChangeShowList[i].getSymbolTrue1;
				}
				else
				{
					show_true = _xmlVipChangeShowList[i].getSymbolTrue2;
				}
				break;
			}
		}
		return show_true;
	}
	// 取得偽裝老虎機特殊參數資料
	public string getVipShowParam(int slot_id, int param_id)
	{
		// Every row with the theme ID is visited, so the last one wins; param_id outside 1 to 5
		// logs per matching row and keeps the earlier value. Returns an empty string when no row
		// matches.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return null;
		}
		string show_param = string.Empty;
		for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
		{
			int findThemeID = _xmlVipChangeShowList[i].getThemeID;
			if (findThemeID == slot_id)
			{
				if (param_id == 1)
				{
					show_param = _xmlVipChangeShowList[i].getShowParam1;
				}
				else if (param_id == 2)
				{
					show_param = _xmlVipChangeShowList[i].getShowParam2;
				}
				else if (param_id == 3)
				{
					show_param = _xmlVipChangeShowList[i].getShowParam3;
				}
				else if (param_id == 4)
				{
					show_param = _xmlVipChangeShowList[i].getShowParam4;
				}
				else if (param_id == 5)
				{
					show_param = _xmlVipChangeShowList[i].getShowParam5;
				}
				else
				{
					Debug.LogError("getVipShowParam_error param_id =  " + param_id);
				}
			}
		}
		return show_param;
	}

	// 取得一個機台的 all fake data
	public List<cs_changeshow_data_xml> getVipShowDataBySlot(int slotId)
	{
		// Collects all rows with the theme ID, in load order; empty when none match.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return null;
		}

		List<cs_changeshow_data_xml> data = new List<cs_changeshow_data_xml>();

		_xmlVipChangeShowList.ForEach((d) =>
		{
			if (d.getThemeID == slotId)
			{
				data.Add(d);
			}
		});

		return data;
	}
	
	// 清理老虎機偽裝資料
	public void clearVipChangeShow()
	{
		// Emptying the list makes every lookup above behave as if no rows were loaded until the
		// next loadVipChangeShow.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return;
		}
		_xmlVipChangeShowList.Clear();
	}

	// 回傳該 SlotID 是否是偽裝老虎機
	public bool isChangeShowSlot(int slot_id)
	{
		// The first row with the theme ID decides: show type 0 gives false, any other value true;
		// no row gives false.
		if (_xmlVipChangeShowList == null)
		{
			Debug.LogError("_xmlVipChangeShowList is null");
			return false;
		}
		for (int i = 0; i < _xmlVipChangeShowList.Count; i++)
		{
			int findThemeID = 0;
			findThemeID = _xmlVipChangeShowList[i].getThemeID;
			if (findThemeID == slot_id)
			{
				if (_xmlVipChangeShowList[i].getShowType == 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		return false;
	}
#endregion

	#region Level

	/// <summary>
	/// Must run before loadLevel; the limit and lock dictionaries created here are filled by the
	/// generate methods that loadLevel calls.
	/// </summary>
	private void initLevelDic()
	{
		_xmlLevelDataDic = new Dictionary<int, cs_level_data_xml>();
		_enterGameLimitDic = new Dictionary<int, int>();
		_enterRouletteLimitDic = new Dictionary<int, int>();
		_enterBlackJackLimitDic = new Dictionary<int, int>();
		_enterRouletteLockLVDic = new Dictionary<int, int>();
		_enterBlackJackLockLVDic = new Dictionary<int, int>();
		_enterPachiSlotLockLVDic = new Dictionary<int, int>();
		_buyPlayBet = 0;
	}

	public void loadLevel(string xml)
	{
		initXmlDoc(xml, true);

		XmlNodeList alias_nodes = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(alias_nodes);

		XmlNodeList define_nodes = _xmlDoc.SelectNodes("/root/DEFINE");
		initDefineDic(define_nodes, false);

		// Row element name comes from the "level" alias; exp is read as a double and scaled later
		// by getLevelUpExp.
		XmlNodeList nodes = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["level"]));
		foreach (XmlElement node in nodes)
		{
			int id = SafeGetXmlAttribute<int>(node, "id");
			double exp = SafeGetXmlAttribute<double>(node, "exp");

			int time_reward = SafeGetXmlAttribute<int>(node, "time_reward");

			int point = SafeGetXmlAttribute<int>(node, "point");
			int game1 = SafeGetXmlAttribute<int>(node, "game1");
			int limit1 = SafeGetXmlAttribute<int>(node, "limit1");
			int game2 = SafeGetXmlAttribute<int>(node, "game2");
			int limit2 = SafeGetXmlAttribute<int>(node, "limit2");
			int game3 = SafeGetXmlAttribute<int>(node, "game3");
			int limit3 = SafeGetXmlAttribute<int>(node, "limit3");
			int game4 = SafeGetXmlAttribute<int>(node, "game4");
			int limit4 = SafeGetXmlAttribute<int>(node, "limit4");

			cs_level_data_xml data = new cs_level_data_xml(id,
																				 exp,
																				 time_reward,
																				 point,
																				 game1,
																				 limit1,
																				 game2,
																				 limit2,
																				 game3,
																				 limit3,
																				 game4,
																				 limit4);
			// Keyed by the level the data object reports; a repeated level makes Add throw and
			// stops the load.
			addLevelData(data.getLevel, data);
		}

		// Runs only after every level row is stored, so the generators see the complete table.
		generateEnterRouletteLimitForLevel();
		generateEnterBlackJackLimitForLevel();
	}


	private void addLevelData(int level_id, cs_level_data_xml level_data)
	{
		if (_xmlLevelDataDic == null)
		{
			Debug.LogError("_xmlLevelDataDic is null");
			return;
		}
		_xmlLevelDataDic.Add(level_id, level_data);
	}
	public cs_level_data_xml getLevelData(int level_id)
	{
		if (_xmlLevelDataDic == null)
		{
			Debug.LogError("_xmlLevelDataDic is null");
			return null;
		}
		else if (!_xmlLevelDataDic.ContainsKey(level_id))
		{
			Debug.LogError(string.Format("_xmlLevelDataDic unknow key {0}", level_id));
			return null;
		}
		return _xmlLevelDataDic[level_id];
	}
	/// <summary>
	/// Finds i where threshold(i) is at most exp and threshold(i+1) is above it. With levels 1 to 3
	/// at 0, 100 and 200, exp 150 gives 2. With rows 1, 2 and 4 only, level 3 reads 0 and the
	/// result is 1.
	/// </summary>
	public int getLevelByExp(double exp)
	{
		double current_exp = 0;
		double next_exp = 0;
		int level = 1;

		// Negative experience is treated as 0, which lands in the first band.
		if (exp < 0)
		{
			exp = 0;
		}

		// The walk stops at the last row, whose threshold is the top's: past it the player stays
		// at the level below it.
		for (int i = 1; i < _xmlLevelDataDic.Count; i++)
		{
			current_exp = getLevelUpExp(i);
			next_exp = getLevelUpExp(i + 1);
			// A threshold of 0 means level i + 1 has no row.
			if (next_exp == 0)
			{
				level = i - 1;
				break;
			}
			level = i;
			if (current_exp <= exp && next_exp > exp)
			{
				break;
			}
		}

		// Raises a result of 0, from a gap right after level 1 or an empty table, to 1.
		if (level < 1)
		{
			level = 1;
		}
		return level;
	}

	/// <summary>
	/// The XML stores experience in units of 100, so a value of 2.5 returns 250. A missing level
	/// returns 0, and getLevelByExp reads that 0 as a gap in the table.
	/// </summary>
	public double getLevelUpExp(int level)
	{
		cs_level_data_xml level_data = getLevelData(level);

		if (level_data != null)
		{
			return (level_data.getExp * 100);
		}
		else
		{
			return 0;
		}
	}

	public Dictionary<int, int> getRouletteLockLV()
	{
		return _enterRouletteLockLVDic;
	}
	/// <summary>
	/// The bound check compares index with the entry count, so it relies on keys running from 0 to
	/// Count - 1; index values at or past that give -1.
	/// </summary>
	public int getRouletteLockLV(int index)
	{
		if (_enterRouletteLockLVDic == null)
		{
			Debug.LogError("_enterRouletteLockLVDic is null");
			return -1;
		}
		else if (index >= _enterRouletteLockLVDic.Count)
		{
			Debug.LogError("_enterRouletteLockLVDic out of range");
			return -1;
		}
		return _enterRouletteLockLVDic[index];
	}

	public Dictionary<int, int> getBlackJackLockLV()
	{
		return _enterBlackJackLockLVDic;
	}
	/// <summary>
	/// Same count-based bound check as getRouletteLockLV, on the blackjack lock dictionary.
	/// </summary>
	public int getBlackJackLockLV(int index)
	{
		if (_enterBlackJackLockLVDic == null)
		{
			Debug.LogError("_enterBlackJackLockLVDic is null");
			return -1;
		}
		else if (index >= _enterBlackJackLockLVDic.Count)
		{
			Debug.LogError("_enterBlackJackLockLVDic out of range");
			return -1;
		}
		return _enterBlackJackLockLVDic[index];
	}


	/// <summary>
	/// Empties all seven level containers so a following loadLevel can add the same levels again
	/// without Add throwing.
	/// </summary>
	public void clearLevelData()
	{
		if (_xmlLevelDataDic == null)
		{
			Debug.LogError("_xmlLevelDataDic is null");
			return;
		}
		if (_enterGameLimitDic == null)
		{
			Debug.LogError("_enterGameLimitDic is null");
			return;
		}
		if (_enterRouletteLimitDic == null)
		{
			Debug.LogError("_enterRouletteLimitDic is null");
			return;
		}
		if (_enterBlackJackLimitDic == null)
		{
			Debug.LogError("_enterBlackJackLimitDic is null");
			return;
		}
		if (_enterPachiSlotLockLVDic == null)
		{
			Debug.LogError("_enterPachiSlotLockLVDic is null");
			return;
		}
		_xmlLevelDataDic.Clear();
		_enterGameLimitDic.Clear();
		_enterRouletteLimitDic.Clear();
		_enterBlackJackLimitDic.Clear();
		_enterRouletteLockLVDic.Clear();
		_enterBlackJackLockLVDic.Clear();
		_enterPachiSlotLockLVDic.Clear();
	}

	#endregion

	#region Vip

	/// <summary>
	/// Creates the VIP factor dictionary; nothing in this part of the class fills it.
	/// </summary>
	private void initVipDic()
	{
		_xmlVipDic = new Dictionary<int, cs_vip_factor_data_xml>();
	}

	#endregion
	#endregion
}
