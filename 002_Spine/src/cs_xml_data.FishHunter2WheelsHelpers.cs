/*
 * Turns XML table text into in-memory lookup data and answers queries on it. The tables are avatar
 * frames, FH2 bullet bets, fish, forts, paths, cards, gacha and themes, slot wheels, machine icon
 * odds and item cards. Each load method calls initXmlDoc to reload the shared _xmlDoc and reset
 * the alias and define tables. It then walks every /data/row element and reads attributes through
 * SafeGetXmlAttribute, which applies any alias and lets SafeGetAttribute convert the text to the
 * requested type. Some tables are kept in fields created by the init methods, which must run
 * before loading; others are written into FH2Data.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public partial class cs_xml_data
{

	private static cs_xml_data _instance = null;

	public void ClearCommonResourceData ()
	{
		if (_xmlCommonResourceDatas == null) {
			Debug.LogError ("_xmlCommonResourceDatas is null");
			return;
		}
		_xmlCommonResourceDatas.Clear ();
	}

	/// <summary>
	/// Indexes the collection directly with no presence check, unlike GetAvaterFrameData, so an
	/// absent id is not turned into null here.
	/// </summary>
	public cs_common_resource_data_xml GetCommonResourceData (int id)
	{
		if (_xmlCommonResourceDatas == null) {
			Debug.LogError ("_xmlCommonResourceDatas is null");
			return null;
		}
		return _xmlCommonResourceDatas [id];
	}

	#region ---福運大頭貼外框表

	public void ClearAvaterFrameData ()
	{
		if (_xmlAvaterFrameDic == null) {
			Debug.LogError ("_xmlAvaterFrameDic is null");
			return;
		}
		_xmlAvaterFrameDic.Clear ();
	}

	public cs_avater_frame_xml GetAvaterFrameData (int id)
	{
		if (_xmlAvaterFrameDic == null) {
			Debug.LogError ("_xmlAvaterFrameDic is null");
			return null;
		}
		// An unknown id gives null plus a warning, so callers must handle null.
		if (_xmlAvaterFrameDic.ContainsKey (id)) {
			return _xmlAvaterFrameDic [id];
		} else {
			Debug.LogWarning ("_xmlAvaterFrameDic not include the data, id = "+id);
			return null;
		}
	}

	private void InitAvaterFrameDic ()
	{
		_xmlAvaterFrameDic = new Dictionary<int, cs_avater_frame_xml> ();
	}

	public void LoadAvaterFrame (string xml)
	{
		// Passing true makes absent or empty attributes come back as 0 or the empty value instead
		// of logging errors.
		initXmlDoc (xml, true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));
		foreach (XmlElement node in list) {
			cs_avater_frame_xml data = new cs_avater_frame_xml (
				SafeGetXmlAttribute<int> (node, "id"),
				SafeGetXmlAttribute<int> (node, "type"),
				SafeGetXmlAttribute<int> (node, "name_id"),
				SafeGetXmlAttribute<string> (node, "ad_name"),
				SafeGetXmlAttribute<int> (node, "order")
			);
			AddAvaterFrameeData (data);
		}
	}

	private void AddAvaterFrameeData (cs_avater_frame_xml data)
	{
		if (_xmlAvaterFrameDic == null) {
			Debug.LogError ("_xmlAvaterFrameDic is null");
			return;
		}
		// Dictionary.Add throws ArgumentException on a repeated id, so a table with duplicate ids,
		// or a second load without ClearAvaterFrameData, stops partway.
		_xmlAvaterFrameDic.Add (data.Id, data);
	}

	#endregion

	#region ---FH2 BulletBet

	/// <summary>
	/// Replaces all three FH2 collections with new empty ones, dropping whatever an earlier load
	/// put in them.
	/// </summary>
	private void initFH2Dic ()
	{
		_xmlFH2BulletBet = new List<FH2XmlDataBulletBet> ();	
		_xmlFH2Fish = new Dictionary<int, FH2XmlDataFish> ();
		_xmlFH2Fort = new Dictionary<int, FH2XmlDataFort> ();	
	}

	public void loadFH2BulletBet (string xml)
	{
		initXmlDoc (xml, true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));
		// The document is already parsed before this check, so a null list only skips adding rows.
		if (_xmlFH2BulletBet == null) {
			Debug.LogError ("_xmlFH2BulletBet is null");
			return;
		}
		foreach (XmlElement node in list) {
			FH2XmlDataBulletBet data = new FH2XmlDataBulletBet (
				SafeGetXmlAttribute<int> (node, "id"),
				SafeGetXmlAttribute<int> (node, "bet"),
				SafeGetXmlAttribute<int> (node, "interval"),
				SafeGetXmlAttribute<int> (node, "lv"),
				SafeGetXmlAttribute<int> (node, "viplv"),
				SafeGetXmlAttribute<int> (node, "condition")
			);
			// Rows are appended with no id check; loading twice without clearFH2Data leaves every
			// row in the list twice.
			_xmlFH2BulletBet.Add (data);
		}
	}

	public System.Collections.Generic.List<FH2XmlDataBulletBet> GetFH2BulletBetData ()
	{
		// Sorts the stored list in place by bet, ascending, so every caller gets it in bet order.
		// List.Sort is not stable, so rows with equal bets may change relative order.
		_xmlFH2BulletBet.Sort (new System.Comparison<FH2XmlDataBulletBet> ((a, b) => {
			return a.GetBet ().CompareTo (b.GetBet ());
		}));
		// Returns the stored list itself, not a copy, so changes made by a caller change the
		// cached table.
		return _xmlFH2BulletBet;
	}

	public void loadFH2Fish (string xml)
	{
		initXmlDoc (xml, true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));
		if (_xmlFH2Fish == null) {
			Debug.LogError ("_xmlFH2Fish is null");
			return;
		}
		foreach (XmlElement node in list) {
			int id = SafeGetXmlAttribute<int> (node, "id");
			int type = SafeGetXmlAttribute<int> (node, "type");
			int odds = SafeGetXmlAttribute<int> (node, "odds");
			int rotate = SafeGetXmlAttribute<int> (node, "rotate");
			// "naem_id" and "fish_name_id" are read separately and passed as different constructor
			// arguments.
			int fishNameID = SafeGetXmlAttribute<int> (node, "naem_id");
			int fishsize = SafeGetXmlAttribute<int> (node, "fishsize");
			int minaddodds = SafeGetXmlAttribute<int> (node, "min_odds");
			int maxaddodds = SafeGetXmlAttribute<int> (node, "max_odds");
			int previewboss = SafeGetXmlAttribute<int> (node, "preview_boss");
			int cointype = SafeGetXmlAttribute<int> (node, "coin_type");
			int layer = SafeGetXmlAttribute<int> (node, "news_layer");
			FH2XmlDataFish data = new FH2XmlDataFish (id, type, odds, rotate, fishNameID, fishsize, minaddodds, maxaddodds, previewboss, cointype, SafeGetXmlAttribute<int> (node, "fish_name_id"), layer);
			// Removing first lets a later row with the same id replace the earlier one instead of
			// throwing as Dictionary.Add would.
			if (_xmlFH2Fish.ContainsKey (data.GetID ())) {
				_xmlFH2Fish.Remove (data.GetID ());
			}
			_xmlFH2Fish.Add (data.GetID (), data);
		}
	}

	public int CovertFH2FishIDToType (int fishID)
	{
		if (_xmlFH2Fish.ContainsKey (fishID)) {
			return _xmlFH2Fish [fishID].GetFishType ();
		} else {
			// An unknown id is only logged at info level and maps to type 0.
			Debug.Log ("_xmlFH2Fish not contain fish id : " + fishID);
			return 0;
		}
	}

	public int GetFH2FishNumber ()
	{
		// Returns the largest fish id, not the number of entries: ids 1, 2 and 5 give 5. Starting
		// at 0 means an empty table, or one with only ids at or below 0, gives 0.
		int number = 0;
		foreach (KeyValuePair<int, FH2XmlDataFish> data in _xmlFH2Fish) {
			if (data.Value.GetID () > number) {
				number = data.Value.GetID ();
			}
		}
		return number;
	}

	public FH2XmlDataFish GetFH2FishData (int id)
	{
		if (_xmlFH2Fish.ContainsKey (id)) {
			return _xmlFH2Fish [id];
		} else
			return null;
	}

	public void loadFH2Path (string xml)
	{
		// Trimming removes whitespace around the text before LoadXml parses it.
		initXmlDoc (xml.Trim (), true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			int id = SafeGetXmlAttribute<int> (node, "id");
			int count = SafeGetXmlAttribute<int> (node, "PointCount");
			List<Vector2> pointList = new List<Vector2> ();
			string speedFuc = SafeGetXmlAttribute<string> (node, "SpeedFuc");
			// Points come from PosX_0/PosY_0 up to PosX_{PointCount-1}/PosY_{PointCount-1}. A
			// PointCount of 3 reads indices 0, 1 and 2.
			for (int i = 0; i < count; i++) {
				// float.Parse uses the current culture and throws FormatException on text that is
				// not a number. That includes the empty string returned for an absent coordinate.
				float posx = float.Parse (SafeGetXmlAttribute<string> (node, "PosX_" + i));
				float posy = float.Parse (SafeGetXmlAttribute<string> (node, "PosY_" + i));
				Vector2 Pos = new Vector2 (posx, posy);
				pointList.Add (Pos);
			}
			// The id only decides whether the row is kept; SetPath receives just the points and
			// speed-function name.
			if (id > 0)
				FH2Data.PathDataGroup.SetPath (pointList, speedFuc);
		}
	}

	public void loadFH2Card (string xml)
	{
		initXmlDoc (xml.Trim (), true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			int id = SafeGetXmlAttribute<int> (node, "id");
			int order = SafeGetXmlAttribute<int> (node, "order");
			int level = SafeGetXmlAttribute<int> (node, "lv");
			int viplevel = SafeGetXmlAttribute<int> (node, "viplv");
			int condition = SafeGetXmlAttribute<int> (node, "condition");
			int reloadtime = SafeGetXmlAttribute<int> (node, "reloadTime");
			int duration = SafeGetXmlAttribute<int> (node, "duration");
			int type = SafeGetXmlAttribute<int> (node, "type");
			int rank = SafeGetXmlAttribute<int> (node, "rank");
			int number2 = SafeGetXmlAttribute<int> (node, "args2");
			string iconname = SafeGetXmlAttribute<string> (node, "iconName");
			int cardname = SafeGetXmlAttribute<int> (node, "cardName");
			int expsition = SafeGetXmlAttribute<int> (node, "exposition");
			// Only positive ids are stored. Storing by index means a repeated id replaces the
			// earlier card.
			if (id > 0)
				FH2Data.CardListDatas [id] = new FH2EventStruct.CardData (order,
                                            level,
                                           viplevel,
                                           condition,
                                           reloadtime,
                                           duration,
                                           type,
                                           rank,
                                           number2,
                                           iconname,
					cardname,
                                            expsition);


		}
	}

	public void loadFH2GachaData (string xml)
	{
		initXmlDoc (xml.Trim (), true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			int id = SafeGetXmlAttribute<int> (node, "id");
			List<FH2EventStruct.GachaDataSingle> data = new List<FH2EventStruct.GachaDataSingle> ();
			// Reads numbered slots type1..type99 and stops at the first slot whose type is 0 or
			// less. With type1=3, type2=1 and no type3, the row gets two entries. All five
			// attributes are read before that check.
			for (int i = 1; i < 100; i++) {
				int GetType = SafeGetXmlAttribute<int> (node, "type" + i);
				int GetItem = SafeGetXmlAttribute<int> (node, "item" + i);
				int qty = SafeGetXmlAttribute<int> (node, "qty" + i);
				int rare = SafeGetXmlAttribute<int> (node, "rare" + i);
				int stringlist = SafeGetXmlAttribute<int> (node, "stringlist" + i);
				if (GetType <= 0)
					break;
				FH2EventStruct.GachaDataSingle temp = new FH2EventStruct.GachaDataSingle (GetType, GetItem, qty, rare, stringlist);
				data.Add (temp);
			}
			// Rows with id 0 or below are parsed but dropped; a repeated id replaces the earlier
			// list.
			if (id > 0)
				FH2Data.GachaListDatas [id] = data;


		}
	}

	public void loadFH2Theme (string xml)
	{
		initXmlDoc (xml.Trim (), true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			int id = SafeGetXmlAttribute<int> (node, "id");
			int switc = SafeGetXmlAttribute<int> (node, "tournament_switch");
			int tournaID = SafeGetXmlAttribute<int> (node, "tournament_id");
			int icon = SafeGetXmlAttribute<int> (node, "bonus_icon");
			// Unlike the card and gacha loaders there is no id > 0 guard, so every row's id is
			// used as an index into all three tables.
			FH2Data.TournameSwitch [id] = switc;
			FH2Data.TournameID [id] = tournaID;
			FH2Data.BonusIcon [id] = icon;
		}
	}

	public void loadFH2Frot (string xml)
	{
		initXmlDoc (xml.Trim (), true);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			FH2XmlDataFort data = new FH2XmlDataFort (
				SafeGetXmlAttribute<int> (node, "id"),
				SafeGetXmlAttribute<int> (node, "interval"),
				SafeGetXmlAttribute<int> (node, "speed_up")
			);
			// Dictionary.Add throws on a repeated fort id. The fort dictionary must exist, created
			// by initFH2Dic, before this runs.
			_xmlFH2Fort.Add (data.GetID (), data);
		}
	}

	public FH2XmlDataFort GetFortDataFromID (int skinID)
	{
		// Dictionary indexing throws KeyNotFoundException for a skin id that was never loaded.
		return _xmlFH2Fort [skinID];
	}

	public void clearFH2Data ()
	{
		// All three collections are checked before any is cleared, so one null collection leaves
		// the other two untouched. The FH2Data path, card, gacha and theme tables are not cleared
		// here.
		if (_xmlFH2BulletBet == null) {
			Debug.LogError ("_xmlFH2BulletBet is null");
			return;
		}
		if (_xmlFH2Fish == null) {
			Debug.LogError ("_xmlFH2Fish is null");
			return;
		}
		if (_xmlFH2Fort == null) {
			Debug.LogError ("_xmlFH2Fort is null");
			return;
		}
		_xmlFH2BulletBet.Clear ();
		_xmlFH2Fish.Clear ();
		_xmlFH2Fort.Clear ();
	}

	#endregion

	#region ---Wheel

	private void initWheelDataDic ()
	{
		// The list is a reusable result buffer for getWheelData, separate from the dictionary that
		// holds the rows.
		_xmlWheelDataDic = new Dictionary<int, cs_slot_wheel_data_xml> ();
		_list_wheel_data = new List<cs_slot_wheel_data_xml> ();
	}

	public void loadWheelData (string xml)
	{
		initXmlDoc (xml, true);
		XmlNodeList list = _xmlDoc.SelectNodes ("/data/row");
		foreach (XmlElement x in list) {
			// Each row carries up to ten reel strings; absent reels come back as empty because the
			// document was loaded with the empty-value flag set.
			cs_slot_wheel_data_xml wheelData = new cs_slot_wheel_data_xml (
				                                   SafeGetXmlAttribute<int> (x, "id"), 
				                                   SafeGetXmlAttribute<int> (x, "slots_id"),
				                                   SafeGetXmlAttribute<int> (x, "type"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_1"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_2"),
				                                   SafeGetXmlAttribute<string> (x, "reel_3"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_4"),
				                                   SafeGetXmlAttribute<string> (x, "reel_5"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_6"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_7"),
				                                   SafeGetXmlAttribute<string> (x, "reel_8"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_9"), 
				                                   SafeGetXmlAttribute<string> (x, "reel_10") 
			                                   );
			addWheelData (wheelData.ID, wheelData);
		}
	}

	public void clearWheelData ()
	{
		if (_xmlWheelDataDic == null) {
			Debug.LogError ("_xmlWheelDataDic is null");
			return;
		}
		_xmlWheelDataDic.Clear ();
		// The result buffer is emptied as well, so a list a caller got from getWheelData becomes
		// empty too.
		_list_wheel_data.Clear ();
	}

	private void addWheelData (int wheel_id, cs_slot_wheel_data_xml wheel_data)
	{
		if (_xmlWheelDataDic == null) {
			Debug.LogError ("_xmlWheelDataDic is null");
			return;
		}
		// Dictionary.Add throws on a repeated wheel id.
		_xmlWheelDataDic.Add (wheel_id, wheel_data);
	}

	public List<cs_slot_wheel_data_xml> getWheelData (int slot_id)
	{
		if (_xmlWheelDataDic == null) {
			Debug.LogError ("_xmlWheelDataDic is null");
			return null;
		}
		// The shared list is emptied and refilled with the matching rows on each call.
		// The list returned is that same instance.
		_list_wheel_data.Clear ();
		foreach (KeyValuePair<int, cs_slot_wheel_data_xml> data in _xmlWheelDataDic) {
			// Rows are matched on SLOTS_ID, not on the wheel id key, and come out in dictionary
			// enumeration order.
			if (data.Value.SLOTS_ID == slot_id) {
				_list_wheel_data.Add (data.Value);
			}
		}
		// A caller that keeps this list will see it change on the next getWheelData or
		// clearWheelData call, so copy it if it must survive.
		return _list_wheel_data;
	}

	#endregion


	#region ---Machine Icon Odds

	private void initMachineIconOddsDic ()
	{
		_xmlMachineIconOddsDic = new Dictionary<int, cs_machine_icon_odds_xml> ();
		// Reusable result buffer for getMachineIconOddsData.
		_list_MachineIconOdds_data = new List<cs_machine_icon_odds_xml> ();
	}

	public void loadMachineIconOddsData (string xml)
	{
		initXmlDoc (xml, true);
		XmlNodeList list = _xmlDoc.SelectNodes ("/data/row");
		foreach (XmlElement x in list) {
			cs_machine_icon_odds_xml MachineIconOddsData = new cs_machine_icon_odds_xml (
				                                               SafeGetXmlAttribute<int> (x, "id"), 
				                                               SafeGetXmlAttribute<int> (x, "slots_id"),
				                                               SafeGetXmlAttribute<int> (x, "type"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_1"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_2"),
				                                               SafeGetXmlAttribute<string> (x, "pay_3"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_4"),
				                                               SafeGetXmlAttribute<string> (x, "pay_5"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_6"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_7"),
				                                               SafeGetXmlAttribute<string> (x, "pay_8"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_9"), 
				                                               SafeGetXmlAttribute<string> (x, "pay_10")
			                                               );
			// Rows are keyed by their own id; the slot grouping is applied only when querying.
			addMachineIconOddsData (MachineIconOddsData.ID, MachineIconOddsData);
		}
	}

	private void addMachineIconOddsData (int id, cs_machine_icon_odds_xml data)
	{
		if (_xmlMachineIconOddsDic == null) {
			Debug.LogError ("_xmlMachineIconOddsDic is null");
			return;
		}
		// Dictionary.Add throws on a repeated id.
		_xmlMachineIconOddsDic.Add (id, data);
	}

	public List<cs_machine_icon_odds_xml> getMachineIconOddsData (int slot_id)
	{
		if (_xmlMachineIconOddsDic == null) {
			Debug.LogError ("_xmlMachineIconOddsDic is null");
			return null;
		}
		// The shared list is emptied and refilled with the matching rows on each call.
		_list_MachineIconOdds_data.Clear ();
		foreach (KeyValuePair<int, cs_machine_icon_odds_xml> data in _xmlMachineIconOddsDic) {
			if (data.Value.SLOTS_ID == slot_id) {
				_list_MachineIconOdds_data.Add (data.Value);
			}
		}
		// This is the shared buffer, so the next query or clearMachineIconOddsData changes what an
		// earlier caller holds.
		return _list_MachineIconOdds_data;
	}

	public void clearMachineIconOddsData ()
	{
		if (_xmlMachineIconOddsDic == null) {
			Debug.LogError ("_xmlMachineIconOddsDic is null");
			return;
		}
		_xmlMachineIconOddsDic.Clear ();
		_list_MachineIconOdds_data.Clear ();
	}

	#endregion

	private void initXmlDoc (string xml, bool ignoreAttributeEmptyValue = false)
	{
		// Nothing happens, not even resetting the flag, when _xmlDoc is null.
		if (null != _xmlDoc) {
			_xmlDoc.RemoveAll ();
			// A null XmlResolver stops the document from fetching external resources such as DTDs
			// while loading.
			_xmlDoc.XmlResolver = null;
			// LoadXml throws XmlException on malformed text, before the temporary tables below are
			// reset.
			_xmlDoc.LoadXml (xml);
			// The alias and define tables belong to the previous document. Clearing them keeps an
			// earlier file's aliases or named constants from rewriting this file's attribute
			// lookups.
			if (null != _tempXmlAliasDic && _tempXmlAliasDic.Count > 0) {
				_tempXmlAliasDic.Clear ();
			}
			if (_tempXmlDefineDic != null && _tempXmlDefineDic.Count > 0) {
				_tempXmlDefineDic.Clear ();
			}
			if (_tempXmlDefineLongDic != null && _tempXmlDefineLongDic.Count > 0) {
				_tempXmlDefineLongDic.Clear ();
			}
			// Read by SafeGetAttribute to decide whether an empty attribute is silently defaulted
			// or logged as an error.
			_ignoreAttributeEmptyValue = ignoreAttributeEmptyValue;
		}
	}

	/// <summary>
	/// 初始化屬性別名字典
	/// </summary>
	/// <param name="list">List.</param>
	private void initAliasDic (XmlNodeList list)
	{
		if (null != _tempXmlAliasDic && _tempXmlAliasDic.Count > 0) {
			_tempXmlAliasDic.Clear ();
		}
		foreach (XmlElement xmlElement in list) {
			XmlAttributeCollection xmlAttributeCollection = xmlElement.Attributes;
			//遍历
			foreach (XmlAttribute xmlAttribute in xmlAttributeCollection) {
				// Each attribute of the given elements maps a name used in code to the attribute
				// name actually present in rows. Add throws if two elements define the same name.
				_tempXmlAliasDic.Add (xmlAttribute.Name, xmlAttribute.Value);
			}
		}
	}

	/// <summary>
	/// 初始化數值定義字典
	/// </summary>
	/// <param name="list">List.</param>
	private void initDefineDic (XmlNodeList list, bool ignoreCanNotConverted = false)
	{
		if (_tempXmlDefineDic != null && _tempXmlDefineDic.Count > 0) {
			_tempXmlDefineDic.Clear ();
		}
		int defValue;
		foreach (XmlElement xmlElement in list) {
			XmlAttributeCollection xmlAttributeCollection = xmlElement.Attributes;
			//遍历
			foreach (XmlAttribute xmlAttribute in xmlAttributeCollection) {
				// Only integer values are kept. For example, MAX="5" lets a row attribute written
				// as MAX be read as 5 by SafeGetAttribute.
				if (int.TryParse (xmlAttribute.Value, out defValue)) {
					// Dictionary.Add throws on a name defined twice across the elements.
					_tempXmlDefineDic.Add (xmlAttribute.Name, defValue);
				} else {
					// Non-integer values are dropped; the flag only controls whether that is
					// logged.
					if (!ignoreCanNotConverted)
						Debug.LogError ("File :" + _curFileName + ", " + xmlAttribute.Name + " 的數值無法轉換：" + xmlAttribute.Value);
				}
			}
		}
	}

	/// <summary>
	/// 初始化long型數值定義字典
	/// </summary>
	/// <param name="list">List.</param>
	private void initDefineLongDic (XmlNodeList list, bool ignoreCanNotConverted = false)
	{
		if (_tempXmlDefineLongDic != null && _tempXmlDefineLongDic.Count > 0) {
			_tempXmlDefineLongDic.Clear ();
		}
		long defValue;
		foreach (XmlElement xmlElement in list) {
			XmlAttributeCollection xmlAttributeCollection = xmlElement.Attributes;
			//遍历
			foreach (XmlAttribute xmlAttribute in xmlAttributeCollection) {
				// Same as the int version but for values read as long.
				if (long.TryParse (xmlAttribute.Value, out defValue)) {
					_tempXmlDefineLongDic.Add (xmlAttribute.Name, defValue);
				} else {
					if (!ignoreCanNotConverted)
						Debug.LogError ("File :" + _curFileName + ", " + xmlAttribute.Name + " 的數值無法轉換：" + xmlAttribute.Value);
				}
			}
		}
	}

	/// <summary>
	/// get Attribute value
	/// </summary>
	/// <returns>The get XML attribute.</returns>
	/// <param name="xml">Xml.</param>
	/// <param name="attributeName">Attribute name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private T SafeGetXmlAttribute<T> (XmlElement xml, string attributeName, char character = ',')
	{
		if (null != xml) {
			// When an alias exists for the requested name, the row is read under the alias;
			// otherwise the name is used as given.
			if (_tempXmlAliasDic != null && _tempXmlAliasDic.Count > 0 && _tempXmlAliasDic.ContainsKey (attributeName)) {
				string aliasName = _tempXmlAliasDic [attributeName];
				if (!string.IsNullOrEmpty (aliasName)) {
					return SafeGetAttribute<T> (xml, aliasName, character);
				} else {
					// An alias mapped to an empty name falls through to the error below and yields
					// default(T).
					Debug.LogError ("attributeName to aliasName error");
				}
			} else {
				return SafeGetAttribute<T> (xml, attributeName, character);
			}
		}
		Debug.LogError ("File :" + _curFileName + ", XmlElement xml error");
		// Reached for a null element or a bad alias; gives 0, false or null depending on T.
		return default(T);
	}

	/// <summary>
	/// 安全堤取屬性
	/// </summary>
	/// <returns>The get attribute.</returns>
	/// <param name="xml">Xml.</param>
	/// <param name="attributeName">Attribute name.</param>
	/// <param name="character">Character.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private T SafeGetAttribute<T> (XmlElement xml, string attributeName, char character = ',')
	{
		// XmlElement.GetAttribute returns an empty string for an absent attribute, so absent and
		// empty attributes take the same branch.
		string resultStr = xml.GetAttribute (attributeName);
		if (!string.IsNullOrEmpty (resultStr)) {
			if (typeof(T) == typeof(string)) {
				return (T)(System.Object)resultStr;
			} else if (typeof(T) == typeof(int)) {
				int temp = 0;
				if (int.TryParse (resultStr, out temp)) {
					return (T)(System.Object)temp;
				} else {
					// Text that is not a number is looked up as a named constant from
					// initDefineDic. An unknown name falls to the format error below and returns
					// 0.
					if (_tempXmlDefineDic.ContainsKey (resultStr)) {
						temp = _tempXmlDefineDic [resultStr];
						return (T)(System.Object)temp;
					}
				}
			} else if (typeof(T) == typeof(long)) {
				long temp = 0L;
				if (long.TryParse (resultStr, out temp)) {
					return (T)(System.Object)temp;
				} else {
					if (_tempXmlDefineLongDic.ContainsKey (resultStr)) {
						temp = _tempXmlDefineLongDic [resultStr];
						return (T)(System.Object)temp;
					}
				}
			} else if (typeof(T) == typeof(uint)) {
				uint temp = 0;
				if (uint.TryParse (resultStr, out temp)) {
					return (T)(System.Object)temp;
				}
			} else if (typeof(T) == typeof(int[])) {
				int[] temp = null;
				string[] tempStr = resultStr.Split (character);
				temp = new int[tempStr.Length];
				for (int i = 0; i < temp.Length; i++) {
					temp [i] = int.Parse (tempStr [i]);
				}
				return (T)(System.Object)temp;
			} else if (typeof(T) == typeof(double)) {
				double temp = 0;
				if (double.TryParse (resultStr, out temp)) {
					return (T)(System.Object)temp;
				}
			} else if (typeof(T) == typeof(bool)) {
				bool temp = false;
				if (bool.TryParse (resultStr, out temp)) {
					return (T)(System.Object)temp;
				}
			} else if (typeof(T) == typeof(byte)) {
				byte temp;
				// A value containing "0x" is read as hexadecimal after removing the prefix, so
				// "0x1F" gives 31. Values above 255 make Convert.ToByte throw OverflowException.
				if (resultStr.Contains ("0x")) {
					temp = System.Convert.ToByte (resultStr.Replace ("0x", string.Empty), 16);
				} else {
					temp = System.Convert.ToByte (resultStr);
				}
				return (T)(System.Object)temp;
			} else if (typeof(T) == typeof(Vector3)) {
				return (T)(System.Object)StringToVector3 (resultStr);
			} else {
				Debug.LogError ("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Unknown Type");
				return default(T);
			}
			// Reached when an int, long, uint, double or bool value fails to parse and no named
			// constant matches.
			Debug.LogError ("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Format Incorrect, value = " + resultStr);
			return default(T);
		} else {
			// With the flag set, an empty attribute gives a zero-like value without logging. int[]
			// gets a two-element {0, 0} rather than an empty array.
			if (_ignoreAttributeEmptyValue) {
				if (typeof(T) == typeof(string)) {
					return (T)(System.Object)resultStr;
				} else if (typeof(T) == typeof(int)) {
					return (T)(System.Object)0;
				} else if (typeof(T) == typeof(long)) {
					long temp = 0L;
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(uint)) {
					uint temp = 0;
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(int[])) {
					int[] temp = new int[2]{ 0, 0 };
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(double)) {
					double temp = 0.0f;
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(bool)) {
					bool temp = false;
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(byte)) {
					byte temp = 0;
					return (T)(System.Object)temp;
				} else if (typeof(T) == typeof(Vector3)) {
					Vector3 temp = new Vector3 ();
					return (T)(System.Object)temp;
				} else {
					Debug.LogError ("File :" + _curFileName + ", Get XML attribute \"" + attributeName + "\" Unknown Type");
					return default(T);
				}
			} else {
				// Without the flag, string and int[] results here are null, not empty.
				Debug.LogError ("File :" + _curFileName + ", Get XML attrubute \"" + attributeName + "\" Empty Value, Return default value");
				return default(T);
			}
		}
	}

	private Boomlagoon.JSON.JSONArray SafeGetXmlResources (XmlElement xml, string xmlItemFormat, string xmlParamFormat)
	{
		Boomlagoon.JSON.JSONArray result = new Boomlagoon.JSON.JSONArray ();

		// Item names are built from a 1-based counter. With "item{0}", it reads item1, item2 and
		// so on, and stops at the first item whose id is not positive.
		int itemIndex = 0;
		while (true) {
			itemIndex++;
			string xmlResourceName = string.Format (xmlItemFormat, itemIndex);
			Boomlagoon.JSON.JSONArray xmlResource = SafeGetXmlResource (xml, xmlResourceName, xmlParamFormat);

			if (xmlResource.Length > 0) {
				// The result is an array of per-item arrays, each in the layout built by
				// SafeGetXmlResource.
				result.Add (xmlResource);
			} else {
				break;
			}
		}
		return result;
	}

	private Boomlagoon.JSON.JSONArray SafeGetXmlResource (XmlElement xml, string xmlItemName, string xmlParamFormat)
	{
		Boomlagoon.JSON.JSONArray result = new Boomlagoon.JSON.JSONArray ();

		int xmlID = SafeGetXmlAttribute<int> (xml, xmlItemName);
		// An id of 0 or below, which includes an absent attribute when empty values are defaulted,
		// yields an empty array; SafeGetXmlResources stops there.
		if (xmlID > 0) {
			result.Add ((double)xmlID);
			for (int i = 1; i <= 3; i++) {
				// The format gets the item name and an index from 1 to 3. With "{0}_{1}" and item1
				// it reads item1_1, item1_2 and item1_3, giving [id, p1, p2, p3] as doubles.
				string paramName = string.Format (xmlParamFormat, xmlItemName, i);
				result.Add ((double)SafeGetXmlAttribute<double> (xml, paramName));
			}
		}

		return result;
	}

	/// <summary>
	/// 是否為獨特性遊戲ID
	/// </summary>
	/// <returns><c>true</c>, if other game was ised, <c>false</c> otherwise.</returns>
	/// <param name="_otherGameID">O.</param>
	public bool IsOtherGame (int _otherGameID)
	{
		for (int i = 0; i < DefOtherGame.OPEN_MACHINE.Count; i++) {
			// The id must both be listed in OPEN_MACHINE and be at least 10000, so a listed 9999
			// still returns false.
			if (_otherGameID == DefOtherGame.OPEN_MACHINE [i] && _otherGameID >= 10000) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 是否為動畫機台
	/// </summary>
	/// <returns><c>true</c>, if animation slot was ised, <c>false</c> otherwise.</returns>
	/// <param name="_slot_id">S identifier.</param>
	public bool IsAnimationSlot (int _slot_id)
	{
		if (_xmlSlotAnimationSettingData == null) {
			Debug.LogError ("_xmlSlotAnimationSettingData is null");
			return false;
		}
		// A slot counts as animated only when it has an entry in the animation setting data.
		return _xmlSlotAnimationSettingData.ContainsKey (_slot_id);
	}

	public bool CheckSimplifyBonusSlot (int _slot_id)
	{
		// Bonus game type 2 is the only value that returns true.
		if (getInstance.getSlotData (_slot_id).getBonusGameType == 2) {
			return true;
		} else {
			return false;
		}
	}

	public bool CheckFreeSpinGameSlot (int _slot_id)
	{
		// Scatter rule 2 is the only value that returns true.
		if (getInstance.getSlotData (_slot_id).getScatterRule == 2) {
			return true;
		} else {
			return false;
		}
	}

	public Vector3 StringToVector3 (string Vector3String)
	{
		// Needs at least three comma-separated parts; fewer throws IndexOutOfRangeException and
		// extra parts are ignored. "1.5,2,3" gives (1.5, 2, 3).
		string[] strs = Vector3String.Split (",".ToCharArray ());
		// decimal.Parse with NumberStyles.Float accepts signs, decimals and exponents in the
		// current culture, and the value is then narrowed to float.
		float X = System.Convert.ToSingle (decimal.Parse (strs [0], System.Globalization.NumberStyles.Float));
		float Y = System.Convert.ToSingle (decimal.Parse (strs [1], System.Globalization.NumberStyles.Float));
		float Z = System.Convert.ToSingle (decimal.Parse (strs [2], System.Globalization.NumberStyles.Float));
		Vector3 _vector3 = new Vector3 (X, Y, Z);
		return _vector3;
	}

	#region 卡牌系統	Item card

	private void initItemCardDic ()
	{
		_xmlItemCardDatas = new Dictionary<int, cs_item_card_data_xml> ();
	}

	public void loadItemCard (string xml)
	{
		// Unlike the other loaders, empty values are not defaulted silently. Each absent attribute
		// logs an error and gives 0, or null for icon_id.
		initXmlDoc (xml, false);
		XmlNodeList list = _xmlDoc.SelectNodes (string.Format ("/data/{0}", "row"));

		foreach (XmlElement node in list) {
			cs_item_card_data_xml data = new cs_item_card_data_xml (
				                             SafeGetXmlAttribute<int> (node, "id"),
				                             SafeGetXmlAttribute<int> (node, "name_id"),
				                             SafeGetXmlAttribute<int> (node, "title_id"),
				                             SafeGetXmlAttribute<int> (node, "vip_min"),
				                             SafeGetXmlAttribute<int> (node, "bet_max"),
				                             SafeGetXmlAttribute<int> (node, "count_max"),
				                             SafeGetXmlAttribute<int> (node, "life_limited"),
				                             SafeGetXmlAttribute<string> (node, "icon_id"),
				                             SafeGetXmlAttribute<int> (node, "game_id"),
				                             SafeGetXmlAttribute<int> (node, "theme_id")
			                             );
			addItemCardData (data.id, data);
		}
	}

	public void addItemCardData (int id, cs_item_card_data_xml data)
	{
		if (_xmlItemCardDatas == null) {
			Debug.LogError ("_xmlItemCardDatas is null");
			return;
		}
		// Public, so rows can also be added outside loading; Dictionary.Add throws on a repeated
		// id.
		_xmlItemCardDatas.Add (id, data);
	}

	public void clearItemCardData ()
	{
		if (_xmlItemCardDatas == null) {
			Debug.LogError ("_xmlItemCardDatas is null");
			return;
		}
		_xmlItemCardDatas.Clear ();
	}

	public cs_item_card_data_xml getItemCardData (int index)
	{
		if (_xmlItemCardDatas == null) {
			Debug.LogError ("_xmlItemCardDatas is null");
			return null;
		}
		// Direct indexing with no presence check, so an unknown index is not turned into null
		// here.
		return _xmlItemCardDatas [index];
	}

	#endregion

}
