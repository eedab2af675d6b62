/*
 * Parses a set of XML configuration tables into in-memory containers and answers lookups on them.
 * The tables cover VIP levels, text by id, tournament prizes and settings, themes, emoji byte
 * rows, chat filter words, lottery combos and schedules, coin banks and overall prizes. Every
 * table uses the same cycle: an init method creates the container, and a load method calls
 * initXmlDoc and selects rows from the shared _xmlDoc by XPath. Each parsed row goes to a private
 * add method; get methods then read the container, and clear methods empty it. Some loaders take
 * their row element name from the alias dictionary built by initAliasDic from /root/ALIAS, while
 * others read fixed /data/row or /root/str nodes. Add methods log and drop rows when the container
 * is null, and loads append without clearing, so init must come before load and clear before any
 * reload.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
				
/// <summary>
/// XML 資料解析.
/// </summary>
public partial class cs_xml_data {

	#region 載入 VIP 

	/// <summary>
	/// Loads the vip.
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadVip(string xml) {		
		// The ALIAS nodes of this same document are read before the rows because the row element
		// name comes from the alias entry vipfactor. Loading without an ALIAS section leaves that
		// lookup with nothing to find. This loader passes true to initXmlDoc, while the other
		// loaders in this file pass false.
		initXmlDoc(xml, true);

		XmlNodeList xnList_alias = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(xnList_alias);		
		
		// The XPath is built at runtime: if the alias maps vipfactor to some element name N, rows
		// are selected with /root/N, and each matching child of root becomes one VIP row.
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["vipfactor"]));
		
		foreach (XmlElement xn in xnList) {
			// Attributes are read by name but passed to the constructor by position, so adding,
			// removing or reordering one here must match the cs_vip_factor_data_xml parameter list
			// exactly. vip_machine and slot_bet_max are read as int arrays; the others are scalars
			// of the types shown.
			cs_vip_factor_data_xml data = new cs_vip_factor_data_xml(
				SafeGetXmlAttribute<int>(xn, "id", ','),
		 		SafeGetXmlAttribute<string>(xn, "title", ','),
		 		SafeGetXmlAttribute<int>(xn, "threshhold", ','),
		 		SafeGetXmlAttribute<int>(xn, "pay_scale", ','),
		 		SafeGetXmlAttribute<double>(xn, "fortunetree_resetnum", ','),
		 		SafeGetXmlAttribute<double>(xn, "fortunetree_max", ','),
		 		SafeGetXmlAttribute<int>(xn, "gift_scale", ','),
		 		SafeGetXmlAttribute<int>(xn, "auto_spin_count", ','),
		 		SafeGetXmlAttribute<int>(xn, "daily_reward_scale", ','),
		 		SafeGetXmlAttribute<int>(xn, "coins_to_win_scale", ','),
		 		SafeGetXmlAttribute<int>(xn, "free_chips_scale", ','),
				SafeGetXmlAttribute<int>(xn, "time_reward_time", ','),
				SafeGetXmlAttribute<int>(xn, "free_spin_bet", ','),
				SafeGetXmlAttribute<int>(xn, "exp_scale", ','),
				SafeGetXmlAttribute<int>(xn, "jackpot_scale", ','),
				SafeGetXmlAttribute<int>(xn, "dialy_send", ','),
				SafeGetXmlAttribute<int[]>(xn, "vip_machine", ','),
				SafeGetXmlAttribute<double>(xn, "saving", ','),
				SafeGetXmlAttribute<double>(xn, "saving_max", ','),
				SafeGetXmlAttribute<double>(xn, "donate_max", ','),
				SafeGetXmlAttribute<int[]>(xn, "slot_bet_max", ','),
				SafeGetXmlAttribute<int>(xn, "bingo_auto_times", ','),
				SafeGetXmlAttribute<int>(xn, "monthlycard", ',')
			);

			// Rows are keyed by the parsed object's ID, so getVipData can find a row only by that
			// value, not by its position in the file.
			addVipData(data.ID, data);
		}
	}

	/// <summary>
	/// Adds the vip data.
	/// </summary>
	/// <param name="vip_id">vipid</param>
	/// <param name="data">data</param>
	private void addVipData (int vip_id, cs_vip_factor_data_xml data) {
		// When the table was never created, each row is logged and dropped, so loadVip ends with
		// an empty table after one error per row.
		if (_xmlVipDic == null) {
			Debug.LogError("_xmlVipDic is null");
			return;
		}
		_xmlVipDic.Add(vip_id, data);
	}

	/// <summary>
	/// Gets the vip data.
	/// </summary>
	/// <returns>data</returns>
	/// <param name="vip_id">id</param>
	public cs_vip_factor_data_xml getVipData (int vip_id) {
		// Returns null both for a missing table and for an unknown id, logging an error either
		// way, so every caller has to null-check the result.
		if (_xmlVipDic == null) {
			Debug.LogError("_xmlVipDic is null");
			return null;
		}

		if (!_xmlVipDic.ContainsKey(vip_id)) {
			Debug.LogError(string.Format("_xmlVipDic unknow key {0}", vip_id));
			return null;
		}

		return _xmlVipDic[vip_id];
	}

	/// <summary>
	/// Clears the vip buffer.
	/// </summary>
	public void clearVipBuffer () {
		if (_xmlVipDic == null) {
			Debug.LogError("_xmlVipDic is null");
			return;
		}
		// Empties the table but keeps the same object, so a following loadVip can refill it
		// without calling any init method first.
		_xmlVipDic.Clear();
	}

	/// <summary>
	/// Gets the vip level count.
	/// </summary>
	/// <returns>等級</returns>
	public int getVipLevelCount () {
		// The level count is simply the number of rows added since the last clearVipBuffer, e.g.
		// ten vipfactor rows give 10.
		return _xmlVipDic.Count;
	}

	#endregion
	
	#region	STRING ADD_STRING CLEAR_BUFFER

	/// <summary>
	/// Inits the string dic.
	/// </summary>
	private void initStringDic () {
		// Creates the empty id-to-text table that loadString fills; calling it again discards
		// every string loaded so far.
		_xmlSlotString = new Dictionary<int, string>();
	}

	/// <summary>
	/// Loads the string.
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadString (string xml) {
		// Unlike loadVip, the row element name is fixed as str under root, so no alias section is
		// needed in this document.
		initXmlDoc(xml, true);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/root/{0}", "str")); 
		
		// Each str element supplies one id and its title text; rows are added in document order,
		// which matters for the duplicate rule in addStr.
		foreach (XmlElement xn in xnList) {
			addStr(SafeGetXmlAttribute<int>(xn, "id", ','), 
				   SafeGetXmlAttribute<string>(xn, "title", ','));
		}
	}

	/// <summary>
	/// Adds the string.
	/// </summary>
	/// <param name="str_id">String_id.</param>
	/// <param name="str">String.</param>
	private void addStr (int str_id, string str) {
		if (_xmlSlotString == null) {
			Debug.LogError("_xmlSlotString is null");
			return;	
		}

		// A duplicate id keeps the first text loaded and logs the id, so a later row or file
		// cannot override an earlier string unless clearStringBuffer runs first.
		if (!_xmlSlotString.ContainsKey(str_id)) {
			_xmlSlotString.Add(str_id, str);
		} else {
			Debug.LogError ("_xmlSlotString.ContainsKey(str_id)" + str_id) ;
		}
	}

	/// <summary>
	/// Gets the string.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="str_id">String_id.</param>
	public string getStr (int str_id) {

		// A missing table yields an empty string rather than null, so callers can use the result
		// directly.
		if (_xmlSlotString == null) {

			Debug.LogError("_xmlSlotString is null");
			return string.Empty;	

		}

		// An unknown id falls back to the id's own digits, e.g. getStr(1024) returns "1024", so
		// the caller always receives non-null text even when the table lacks that entry.
		if (!_xmlSlotString.ContainsKey(str_id)) {

			Debug.LogError(string.Format("_xmlSlotString unknow key {0}", str_id));
			return str_id.ToString();

		}
		
		return _xmlSlotString[str_id];
	}

	/// <summary>
	/// Gets the string v2.
	/// </summary>
	/// <returns>The string v2.</returns>
	/// <param name="strId">String identifier.</param>
	public string GetStrV2(int strId)
	{
		// On failure getStr returns either an empty string or the id's digits, never null, so
		// Replace can run without a check. Text stored in the file as A, backslash, n, B becomes
		// two lines, A and B; an unknown id such as 77 comes back as "77" unchanged.
		string str = getStr(strId);

		// 將所有的\n替換成換行
		str = str.Replace("\\n", "\n");

		return str;
	}

	/// <summary>
	/// Containses the string.
	/// </summary>
	/// <returns><c>true</c>, if string was containsed, <c>false</c> otherwise.</returns>
	/// <param name="strId">String identifier.</param>
	public bool ContainsStr(int strId)
	{
		// Lets a caller test for an id first and so avoid the error log and digit fallback that
		// getStr produces for unknown ids.
		return _xmlSlotString.ContainsKey(strId);
	}

	/// <summary>
	/// Clears the string buffer.
	/// </summary>
	public void clearStringBuffer () {
		if (_xmlSlotString == null) {
			Debug.LogError("_xmlSlotString is null");
			return;	
		}
		_xmlSlotString.Clear();
	}
	#endregion

	#region TOURNAMENT_PRIZE
	/// <summary>
	/// Inits the tournament prize list.
	/// </summary>
	public void initTournamentPrizeList()
	{	
		// One flat list holds the prize rows of every tournament; the rows are told apart only by
		// their tournament_id values, which the getters filter on.
		_xmlTournamentPrizeList = new List<cs_tournament_prize_xml>();
	}
	
	/// <summary>
	/// 讀取獎金設定檔
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadTournamentPrize (string xml)
	{
		// Prize rows are fixed /data/row elements, so this document needs no alias section.
		initXmlDoc(xml, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); 
		
		foreach (XmlElement xn in xnList) {
			// Each row's id, tournament_id, rank and prize are read as ints and passed to the
			// constructor by position.
			cs_tournament_prize_xml data = new cs_tournament_prize_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "tournament_id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "rank", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "prize", ','));
			// Rows are appended without a duplicate check, so loading the same file twice doubles
			// every row until clearTournamentPrizeBuffer is called.
			addTournamentPrizeData(data);
		}
	}
	
	/// <summary>
	/// Adds the tournament_prize data.
	/// </summary>
	/// <param name="prize_data">prize_data.</param>
	private void addTournamentPrizeData (cs_tournament_prize_xml prize_data)
	{
		if (_xmlTournamentPrizeList == null) {
			Debug.LogError("_xmlTournamentPrizeList is null");
			return;	
		}
		_xmlTournamentPrizeList.Add(prize_data);
	}

	/// <summary>
	/// Gets the tournament_prize data.
	/// </summary>
	/// <returns>獎池.</returns>
	/// <param name="tournament_id">競賽ID</param>
	public cs_tournament_prize_xml[] getTournamentPrizeData (int tournament_id)
	{
		if (_xmlTournamentPrizeList == null) {
			Debug.LogError("_xmlTournamentPrizeList is null");
			return null;
		}

		// Collects matching rows into a new array in load order. An unknown tournament id returns
		// an empty array, while a missing list returns null.
		List<cs_tournament_prize_xml> prize_list = new List<cs_tournament_prize_xml>();
		for(int i = 0; i < _xmlTournamentPrizeList.Count; i++)
		{
			if(_xmlTournamentPrizeList[i].getTournamentId == tournament_id)
			{
				prize_list.Add(_xmlTournamentPrizeList[i]);
			}
		}
		cs_tournament_prize_xml[] data = prize_list.ToArray();
		
		return data;
	}

	/// <summary>
	/// Gets the tournament prize by rank.
	/// </summary>
	/// <returns>獎池.</returns>
	/// <param name="rank">Rank.</param>
	/// <param name="tournament_id">競賽ID</param>
	public int getTournamentPrizeByRank (int rank, int tournament_id)
	{
		if (_xmlTournamentPrizeList == null) {
			Debug.LogError("_xmlTournamentPrizeList is null");
			return 0;
		}
		// The loop never stops early, so if several rows share the tournament and rank, the last
		// one in load order wins. No match returns 0, e.g. asking for rank 5 when only ranks 1 to
		// 3 are loaded gives 0.
		int prize = 0;

		for(int i = 0; i < _xmlTournamentPrizeList.Count; i++)
		{
			if(_xmlTournamentPrizeList[i].getTournamentId == tournament_id && 
			   _xmlTournamentPrizeList[i].getRank == rank)
			{
				prize = _xmlTournamentPrizeList[i].getPrize;
			}
		}

		return prize;
	}	
	
	/// <summary>
	/// Clears the tournament prize buffer.
	/// </summary>
	public void clearTournamentPrizeBuffer ()
	{
		if (_xmlTournamentPrizeList == null) {
			Debug.LogError("_xmlTournamentPrizeList is null");
			return;	
		}
		_xmlTournamentPrizeList.Clear();
	}

	#endregion

	#region TOURNAMENT_DATA
	/// <summary>
	/// 初始化competition List
	/// </summary>
	public void initTournamentDataList()
	{	
		// Creates the settings list. Each row holds one tournament id with its timer, rate,
		// location, type and per-game flag values.
		_xmlTournamentDataList = new List<cs_tournament_data_xml>();
	}
	
	/// <summary>
	/// 讀取競賽設定檔
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadTournamentData (string xml)
	{
		// Settings rows are fixed /data/row elements with no alias lookup.
		initXmlDoc(xml, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); 
		
		foreach (XmlElement xn in xnList) {
			// Nineteen attributes are passed by position: the ids and two second counts, the
			// is_open value, two rate values and three further ids. They are followed by eight
			// per-game flags, which getTournamentGame and getTournamentIDByGameType compare
			// against 1, and the sort_string text last.
			cs_tournament_data_xml data = new cs_tournament_data_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "tournament_id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "running_sec", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "cool_down_sec", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "is_open", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "activity_multiple", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "lucky_multiple", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "activity_id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "land_id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "type_id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_slot", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_bingo", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_horse", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_scratch", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_mjbingo", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_fishhunter", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_xiangqimj", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "game_fish2", ','),
			          		                                                       SafeGetXmlAttribute<string>(xn, "sort_string", ','));
			// Appended in document order with no duplicate check, so a reload without
			// clearTournamentDataBuffer leaves two rows per tournament, and the last-match lookups
			// below then read the newer copy.
			addTournamentData(data);
		}
	}
	
	/// <summary>
	/// 加入競賽資料
	/// </summary>
	/// <param name="data">競賽資料.</param>
	private void addTournamentData (cs_tournament_data_xml data)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return;	
		}
		_xmlTournamentDataList.Add(data);
	}
	/// <summary>
	/// Determines whether this instance is tournament open.
	/// </summary>
	/// <returns>true: 競賽開啟, false: 競賽關閉.</returns>
	public bool isTournamentOpen()
	{
		// Starts true and turns false if any row has an is_open value of 0, so one closed row
		// marks the whole result closed. An empty list returns true, while a missing list returns
		// false.
		bool result = true;
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return false;	
		}

		for(int i = 0; i < _xmlTournamentDataList .Count; i++)
		{
			if(_xmlTournamentDataList[i].getIsOpen == 0)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Gets the tournament run time.
	/// </summary>
	/// <returns>The tournament run time.</returns>
	public int getTournamentRunTime(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}

		// Like the other per-id lookups in this region, the loop does not stop at the first match:
		// the last row with this tournament id supplies the value, and an unknown id yields 0.
		int run_time = 0;

		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				run_time = _xmlTournamentDataList[i].getRunSec;
			}
		}
		
		return run_time;
	}

	/// <summary>
	/// Gets the tournament cool down time.
	/// </summary>
	/// <returns>The tournament cool down time.</returns>
	/// <param name="tournament_id">ID.</param>
	public int getTournamentCoolDownTime(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}
		
		// Follows the same last-match rule as getTournamentRunTime; an unknown id gives 0 seconds.
		int cool_time = 0;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				cool_time = _xmlTournamentDataList[i].getCDSec;
			}
		}
		return cool_time;
	}

	/// <summary>
	/// Gets the tournament bonus rate.
	/// </summary>
	/// <returns>The tournament bonus rate.</returns>
	/// <param name="tournament_id">Tournament_id.</param>
	public float getTournamentBonusRate(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 1.00f;	
		}
		
		// The stored value is treated as a percentage: a row holding 150 gives 150 * 0.01 = 1.5f.
		// A missing list returns 1.00f but an unknown id returns 0.0f, so callers that multiply by
		// the result see different outcomes for the two cases.
		float race_rate = 0.0f;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				race_rate = _xmlTournamentDataList[i].getBonusRate;
				race_rate = race_rate * 0.01f;
			}
		}
		return race_rate;
	}

	/// <summary>
	/// Gets the tournament luckystar rate.
	/// </summary>
	/// <returns>The tournament luckystar rate.</returns>
	public float getTournamentLuckystarRate()
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 1.00f;	
		}
		
		// Takes no tournament id: the result is the first row's value scaled by 0.01, e.g. 200
		// gives 2.0f. An empty list skips the loop and returns 0.0f, not the 1.00f returned for a
		// missing list.
		float race_rate = 0.0f;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			race_rate = _xmlTournamentDataList[0].getLuckystarRate;
			race_rate = race_rate * 0.01f;
		}
		return race_rate;
	}

	/// <summary>
	/// Gets the tournament topic type.
	/// </summary>
	/// <returns>The tournament topic type.</returns>
	/// <param name="tournament_id">Tournament_id.</param>
	public int getTournamentTopicType(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}
		
		// The last row with this id supplies the topic type; an unknown id gives 0.
		int topic_type = 0;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				topic_type = _xmlTournamentDataList[i].getTopicType;
			}
		}
		return topic_type;
	}

	/// <summary>
	/// 取得競賽類型
	/// </summary>
	/// <returns>The tournament type.</returns>
	/// <param name="tournament_id">競賽ID.</param>
	public int getTournamentType(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}
		
		// The last row with this id supplies its type value; an unknown id or a missing list gives
		// 0.
		int type = 0;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				type = _xmlTournamentDataList[i].getTypeId;
			}
		}
		return type;
	}

	/// <summary>
	/// Gets the tournament map.
	/// </summary>
	/// <returns>The tournament map.</returns>
	/// <param name="tournament_id">Tournament_id.</param>
	public int getTournamentMap(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}

		// The map value is the row's land id, taken from the last row with this tournament id, or
		// 0 when none matches.
		int map = 0;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				map = _xmlTournamentDataList[i].getLandId;
			}
		}
		return map;
	}

	/// <summary>
	/// 該類型遊戲正在競賽
	/// </summary>
	/// <returns><c>true</c>, if game is tournament was gotted, <c>false</c> otherwise.</returns>
	/// <param name="game_type">遊戲ID.</param>
	public bool getGameIsTournament(int game_type)
	{
		// Only tournament ids 1 to 3 are probed, each with a full scan through getTournamentGame.
		// For example, game_type 1 with tournament 2's bingo flag set to 1 returns true on the
		// second probe. A flag on a tournament with any other id is never seen here.
		for(int id = 1; id <= 3; id++)
		{
			int type = getTournamentGame(id, game_type);
			if(type == 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 根據game type取得該game的tournament id
	/// </summary>
	/// <returns>競賽ID.</returns>
	/// <param name="game_type">遊戲ID.</param>
	public int getTournamentIDByGameType(int game_type)
	{
		if (_xmlTournamentDataList == null) 
		{
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}
		
		// Returns the id of the first row, in load order, whose flag for this game type equals 1,
		// or 0 when no row has it set.
		int tournament_id = 0;
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{	
			bool isOk = false;
			cs_tournament_data_xml tournament_data = _xmlTournamentDataList[i];
			// game_type is the 0 to 7 index these cases use, which the default message marks as
			// distinct from a game id.
			switch (game_type) 
			{
			case 0:  if(tournament_data.getGameSlot == 1) { isOk = true; }                 break;//是否slot競賽
			case 1:  if(tournament_data.getGameBingo == 1) { isOk = true; }                break;//是否bingo競賽
			case 2:  if(tournament_data.getGameHorseRacing == 1) { isOk = true; }          break;//是否horse競賽
			case 3:  if(tournament_data.getGameScratch == 1) { isOk = true; }              break;//是否scratch競賽
			case 4:  if(tournament_data.getGameMJBingo == 1) { isOk = true; }              break;//是否mjbingo競賽
			case 5:  if(tournament_data.getGameFishHunter == 1) { isOk = true; }           break;//是否fishhunter競賽
			case 6:  if(tournament_data.getGameXiangqiMJ == 1) { isOk = true; }            break;//是否xiangqimj競賽
			case 7:  if(tournament_data.getGameFish2 == 1) { isOk = true; }                break;//是否fish2競賽
			// An unsupported game_type reaches this branch once per loaded row, so it logs one
			// error per row and the result stays 0.
			default: Debug.LogError("此遊戲類型沒有開啟競賽, game type( != gameID) = " + game_type); break;//錯誤
			}
			if(isOk)
			{
				tournament_id = tournament_data.getTournamentId;
				if(GameConfig.DEBUG)
				{
					Debug.LogWarning("遊戲類型 " + game_type + ", 群組 " + tournament_id + " 開起競賽");
				}
				// This break sits outside the switch, so it leaves the for loop and makes the
				// first match win, unlike the last-match lookups elsewhere in this region.
				break;
			}
		}
		return tournament_id;
	}

	/// <summary>
	/// Gets the tournament game.
	/// </summary>
	/// <returns>The tournament game.</returns>
	/// <param name="tournament_id">Tournament_id.</param>
	/// <param name="game_type">遊戲種類.</param>
	public int getTournamentGame(int tournament_id, int game_type)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return 0;	
		}
		
		// Returns the raw flag for this game type from the last row with the tournament id. An
		// unknown tournament, or a game_type outside 0 to 7 that matches no case, leaves it at 0.
		int type = 0;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{ 
				switch (game_type) 
				{
				case 0:  type = _xmlTournamentDataList[i].getGameSlot;  break;//是否slot競賽
				case 1:  type = _xmlTournamentDataList[i].getGameBingo;	  break;//是否bingo競賽
				case 2:  type = _xmlTournamentDataList[i].getGameHorseRacing;	  break;//是否horse競賽
				case 3:  type = _xmlTournamentDataList[i].getGameScratch;  break;//是否scratch競賽
				case 4:  type = _xmlTournamentDataList[i].getGameMJBingo;  break;//是否mjbingo競賽
				case 5:  type = _xmlTournamentDataList[i].getGameFishHunter;  break;//是否fishhunter競賽
				case 6:  type = _xmlTournamentDataList[i].getGameXiangqiMJ;  break;//是否xiangqimj競賽
				case 7:  type = _xmlTournamentDataList[i].getGameFish2;  break;//是否fish2競賽
				}
			}
		}
		return type;
	}

	/// <summary>
	/// Gets the tournament sort string. 
	/// </summary>
	/// <returns>The tournament sort string.</returns>
	/// <param name="tournament_id">Tournament_id.</param>
	public string getTournamentSortString(int tournament_id)
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return "null";	
		}
		
		// A missing list returns the literal text null, while an unknown id returns an empty
		// string; otherwise the last matching row's sort_string is used.
		string catalogue = string.Empty;
		
		for(int i = 0; i < _xmlTournamentDataList.Count; i++)
		{
			if(_xmlTournamentDataList[i].getTournamentId == tournament_id)
			{
				catalogue = _xmlTournamentDataList[i].getSortString;
			}
		}
		return catalogue;
	}

	/// <summary>
	/// 清除競賽資料
	/// </summary>
	public void clearTournamentDataBuffer ()
	{
		if (_xmlTournamentDataList == null) {
			Debug.LogError("_xmlTournamentDataList is null");
			return;	
		}
		_xmlTournamentDataList.Clear();
	}
	
	#endregion

	#region THEMES

	/// <summary>
	/// 初始化 themes Dic
	/// </summary>
	private void initThemesList() {
		// Themes are keyed by their name attribute, so names have to be unique across everything
		// loaded between clears.
		_xmlThemesDataList = new Dictionary<string, cs_themes_data_xml>();
	}
	
	/// <summary>
	/// 讀取themes
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadThemes (string xml) {
		
		// As in loadVip, the row element name comes from the alias entry themes, so the ALIAS
		// nodes of this document must be read before the rows are selected.
		initXmlDoc(xml, false); 
		
		XmlNodeList xnList_alias = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(xnList_alias);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["themes"]));
		
		foreach (XmlElement xn in xnList) {
		
			// name, filename and ver are read in that order and passed by position; only ver is
			// parsed as an int.
			cs_themes_data_xml data = new cs_themes_data_xml(SafeGetXmlAttribute<string>(xn, "name", ','),
			                                                 SafeGetXmlAttribute<string>(xn, "filename", ','),
			                                                 SafeGetXmlAttribute<int>(xn, "ver", ','));
			addThemes(data);
		}
	}

	/// <summary>
	/// 設定themes
	/// </summary>
	/// <param name="data">資料</param>
	private void addThemes(cs_themes_data_xml data) {
		
		if (_xmlThemesDataList == null) {
			Debug.LogError("_xmlThemesDataList is null");
			return;	
		}
		
		// Dictionary.Add throws on a duplicate name, which ends loadThemes partway with the
		// earlier rows already stored, so a reload needs clearThemesData first.
		_xmlThemesDataList.Add(data.getName, data);
	}
	
	/// <summary>
	/// 取得themes data
	/// </summary>
	/// <param name="name">名稱.</param>
	public cs_themes_data_xml getThemesData(string name) {
		
		if (_xmlThemesDataList == null) {
			Debug.LogError("_xmlThemesDataList is null");
			return null;	
		}	
		// An unknown name logs and returns null, the same result as a missing table.
		if (!_xmlThemesDataList.ContainsKey(name)) 
		{
			Debug.LogError(string.Format("_xmlThemesDataList overflow {0}", name));
			return null;
		}	
		return _xmlThemesDataList[name];
	}

	/// <summary>
	/// 清除themes資料
	/// </summary>
	public void clearThemesData () {
		
		if (_xmlThemesDataList == null) {
			Debug.LogError("_xmlThemesDataList is null");
			return;	
		}
		_xmlThemesDataList.Clear();
	}

	#endregion

	#region Emoji UTF8

	/// <summary>
	/// Initializes the emojiutf8 data.
	/// </summary>
	private void initEmojiUtf8Data()
	{
		// The emoji list is read by position, so the order of rows in the file decides each
		// entry's index.
		_xmlEmojiUtf8DataList = new List<cs_emojiutf8_data_xml>();
	}
	/// <summary>
	/// 載入Emoji UTF8
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadEmojiUtf8 (string xml) {
		
		initXmlDoc(xml, false);
		
		// Emoji rows are fixed /data/row elements with no alias lookup.
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); 
		
		foreach (XmlElement xn in xnList) {
			
			// All five attributes are parsed as byte, so each value lies in 0 to 255. They go to
			// the constructor in the order id, len, bytes_1, bytes_2, bytes_3.
			cs_emojiutf8_data_xml data = new cs_emojiutf8_data_xml(SafeGetXmlAttribute<byte>(xn, "id", ','),
			                                                       SafeGetXmlAttribute<byte>(xn, "len", ','),
			                                                       SafeGetXmlAttribute<byte>(xn, "bytes_1", ','),
			                                                       SafeGetXmlAttribute<byte>(xn, "bytes_2", ','),
			                                                       SafeGetXmlAttribute<byte>(xn, "bytes_3", ','));
			// Rows are stored in document order, and getEmojiUtf8Data looks them up by that
			// position, not by their id attribute.
			addEmojiUtf8Data(data);
		}
	}

	/// <summary>
	/// 加入Emoji UTF8資料
	/// </summary>
	/// <param name="data">資料.</param>
	private void addEmojiUtf8Data(cs_emojiutf8_data_xml data) {
		
		if (_xmlEmojiUtf8DataList == null) {
			Debug.LogError("_xmlEmojiUtf8DataList is null");
			return;	
		}
		
		_xmlEmojiUtf8DataList.Add(data);
	}	
	
	/// <summary>
	/// 取出Emoji UTF8資料
	/// </summary>
	/// <param name="index">Index.</param>
	public cs_emojiutf8_data_xml getEmojiUtf8Data(int index) {
		
		if (_xmlEmojiUtf8DataList == null) {
			Debug.LogError("_xmlEmojiUtf8DataList is null");
			return null;	
		}	
		// An index at or past the end logs and returns null; e.g. with 40 rows loaded, index 40 is
		// rejected and 39 is the last valid one.
		if (index >= _xmlEmojiUtf8DataList.Count) 
		{
			Debug.LogError(string.Format("_xmlEmojiUtf8DataList out of range {0}", index));
			return null;
		}	
		
		return _xmlEmojiUtf8DataList[index];
	}

	/// <summary>
	/// 取得emoji數量 
	/// </summary>
	/// <returns>The emoji count.</returns>
	public int getEmojiCount()
	{
		// Gives the number of loaded emoji rows, which is the exclusive upper bound for the index
		// passed to getEmojiUtf8Data.
		return _xmlEmojiUtf8DataList.Count;
	}

	/// <summary>
	/// 清除Emojiutf8資料
	/// </summary>
	public void clearEmojiUtf8Data () {
		
		if (_xmlEmojiUtf8DataList == null) {
			Debug.LogError("_xmlEmojiUtf8DataList is null");
			return;	
		}
		_xmlEmojiUtf8DataList.Clear();
	}

	#endregion

	#region CHAT FILTER
	
	private void initChatFilterData()
	{
		// Creates the word list; a missing list makes every addChatFilterData call log and drop
		// its row.
		_xmlChatFilterDataList = new List<cs_chat_filter_data_xml>();
	}
	 /// <param name="xml">Xml.</param>
	public void loadChatFilterData(string xml) {
		// Filter rows are fixed /data/row elements, each holding an int id and a content string.
		initXmlDoc(xml, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); 
		
		foreach (XmlElement xn in xnList) {
			
			cs_chat_filter_data_xml data = new cs_chat_filter_data_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			                                                       SafeGetXmlAttribute<string>(xn, "content", ','));
			addChatFilterData(data);
		}
	}
	
	public string[] getChatFilterWords()
	{
		if (_xmlChatFilterDataList == null) {
			Debug.LogError("_xmlChatFilterDataList is null");
			return null;	
		}
		
		// Copies each row's content into a new array in load order, so changing the returned array
		// does not touch the stored rows. A missing list returns null and an empty list returns an
		// empty array.
		List<string> words = new List<string>();
		int count = _xmlChatFilterDataList.Count;
		
		for(int i = 0; i < count; i++)
		{
			words.Add(_xmlChatFilterDataList[i].getContent);
		}

		return words.ToArray();
	}
	
	/// <param name="data">Data.</param>
	private void addChatFilterData(cs_chat_filter_data_xml data) {
		
		if (_xmlChatFilterDataList == null) {
			Debug.LogError("_xmlChatFilterDataList is null");
			return;	
		}
		
		// Words are appended with no duplicate check, so repeated loads repeat words in the
		// returned array.
		_xmlChatFilterDataList.Add(data);
	}	
	
	/// <summary>
	/// 清除Chatfilter資料
	/// </summary>
	public void clearChatFilterData () {
		
		if (_xmlChatFilterDataList == null) {
			Debug.LogError("_xmlChatFilterDataList is null");
			return;	
		}
		_xmlChatFilterDataList.Clear();
	}
	#endregion

	#region Lottery Combo

	/// <summary>
	/// Lottery Combo 初始
	/// </summary>
	private void initLotteryCombo()
	{
		// Combos are keyed by their id, so each id may appear only once between clears.
		_xmlLotteryComboList = new Dictionary<int, cs_lottery_combo_xml>();
	}

	/// <summary>
	/// Lottery Combo 資料載入
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadLotteryCombo(string xml) {
		
		initXmlDoc(xml, false);
		
		// The XPath is a fixed literal; combo rows need no alias section.
		XmlNodeList xnList = _xmlDoc.SelectNodes("/data/row"); 
		
		foreach (XmlElement xn in xnList) {
			// The six total_ticket_match_N attributes are packed into one int array with match_1
			// at index 0 and match_6 at index 5, so the array always has six entries.
			cs_lottery_combo_xml data = new cs_lottery_combo_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			                                                     SafeGetXmlAttribute<int>(xn, "total_sel_number", ','),
			                                                     SafeGetXmlAttribute<int>(xn, "total_winning_number", ','),
			                                                     SafeGetXmlAttribute<int>(xn, "total_ticket", ','),
			                                                     new int[] {
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_1", ','),
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_2", ','),
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_3", ','),
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_4", ','),	
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_5", ','),
																			SafeGetXmlAttribute<int>(xn, "total_ticket_match_6", ',')
																		 });
			addLotteryCombo(data);
		}
	}

	/// <summary>
	/// Adds the lottery combo.
	/// </summary>
	/// <param name="data">Data.</param>
	private void addLotteryCombo(cs_lottery_combo_xml data) {
		
		if (_xmlLotteryComboList == null) {
			Debug.LogError("_xmlLotteryComboList is null");
			return;	
		}
		
		// The key is the parsed id; Dictionary.Add throws on a repeated id, ending the load at
		// that row with the earlier rows kept.
		_xmlLotteryComboList.Add(data.getId, data);
	}	
	
	/// <summary>
	/// 取得Lottery Combo資料
	/// </summary>
	/// <param name="id">Identifier.</param>
	public cs_lottery_combo_xml getLotteryCombo(int id) {
		
		if (_xmlLotteryComboList == null) {
			Debug.LogError("_xmlLotteryComboList is null");
			return null;	
		}	
		// An unknown id logs and returns null, the same result as a missing table.
		if (!_xmlLotteryComboList.ContainsKey(id)) 
		{
			Debug.LogError(string.Format("_xmlLotteryComboList overflow {0}", id));
			return null;
		}	
		return _xmlLotteryComboList[id];
	}

	/// <summary>
	/// 清除Lottery Combo資料
	/// </summary>
	public void clearLotteryCombo () {
		
		if (_xmlLotteryComboList == null) {
			Debug.LogError("_xmlLotteryComboList is null");
			return;	
		}
		_xmlLotteryComboList.Clear();
	}
	#endregion

	#region Lottery Info

	/// <summary>
	/// Lottery Info 初始
	/// </summary>
	private void initLotteryInfo()
	{
		// Schedule rows are keyed by id, so each id may appear only once between clears.
		_xmlLotteryInfoList = new Dictionary<int, cs_lottery_info_xml>();
	}
	
	/// <summary>
	/// Lottery Info 資料載入
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadLotteryInfo(string xml) {
		
		initXmlDoc(xml, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes("/data/row"); 
		
		foreach (XmlElement xn in xnList) {
			// Each row gives id, draw weekday, hour and minute, cool_down_sec and ticket_pay, all
			// parsed as ints and passed by position.
			cs_lottery_info_xml data = new cs_lottery_info_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			                                                   SafeGetXmlAttribute<int>(xn, "draw_time_week_day", ','),
			                                                   SafeGetXmlAttribute<int>(xn, "draw_time_hour", ','),
			                                                   SafeGetXmlAttribute<int>(xn, "draw_time_min", ','),
			                                                   SafeGetXmlAttribute<int>(xn, "cool_down_sec", ','),
			                                                   SafeGetXmlAttribute<int>(xn, "ticket_pay", ','));
			addLotteryInfo(data);
		}
	}
	
	/// <summary>
	/// Adds the lottery info.
	/// </summary>
	/// <param name="data">Data.</param>
	private void addLotteryInfo(cs_lottery_info_xml data) {
		
		if (_xmlLotteryInfoList == null) {
			Debug.LogError("_xmlLotteryInfoList is null");
			return;	
		}
		
		// The key is the parsed id; a repeated id makes Dictionary.Add throw and stops the load at
		// that row.
		_xmlLotteryInfoList.Add(data.getId, data);
	}	
	
	/// <summary>
	/// 取得Lottery Info資料
	/// </summary>
	/// <returns>資料.</returns>
	/// <param name="id">Identifier.</param>
	public cs_lottery_info_xml getLotteryInfo(int id) {
		
		if (_xmlLotteryInfoList == null) {
			Debug.LogError("_xmlLotteryInfoList is null");
			return null;	
		}	
		// An unknown id logs and returns null, so callers must check before reading fields.
		if (!_xmlLotteryInfoList.ContainsKey(id)) 
		{
			Debug.LogError(string.Format("_xmlLotteryInfoList overflow {0}", id));
			return null;
		}	
		return _xmlLotteryInfoList[id];
	}
	
	/// <summary>
	/// 清除Lottery Info資料
	/// </summary>
	public void clearLotteryInfo () {
		
		if (_xmlLotteryInfoList == null) {
			Debug.LogError("_xmlLotteryInfoList is null");
			return;	
		}
		_xmlLotteryInfoList.Clear();
	}
	#endregion

	#region CoinBank

	/// <summary>
	/// Initializes the coinbank dic.
	/// </summary>
	private void initCoinBankDic()
	{
		// Coin bank rows are keyed by the ID of the parsed object.
		_xmlCoinBankDataDic = new Dictionary<int, cs_coinbank_data_xml>();
	}

	/// <summary>
	/// Loads the coin bank.
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadCoinBank (string xml) {
		// This loader uses both the ALIAS and DEFINE sections of its document: the alias entry
		// coinbank names the row element, and initDefineDic runs on the DEFINE nodes before any
		// row is parsed.
		initXmlDoc(xml, false);
		
		XmlNodeList xnList_alias = _xmlDoc.SelectNodes("/root/ALIAS");
		initAliasDic(xnList_alias);
		
		XmlNodeList xnList_define = _xmlDoc.SelectNodes("/root/DEFINE");
		initDefineDic(xnList_define, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["coinbank"]));
		
		foreach (XmlElement xn in xnList) {
			// theme is read as an int, and bottle1 and littleTexture as strings, passed in that
			// order.
			cs_coinbank_data_xml data = new cs_coinbank_data_xml(SafeGetXmlAttribute<int>(xn, "theme", ','),
			                                                     SafeGetXmlAttribute<string>(xn, "bottle1", ','),
			                                                     SafeGetXmlAttribute<string>(xn, "littleTexture", ','));
			// Keyed by the object's getID value; Dictionary.Add throws if two rows share it, so
			// reloads need clearCoinBankData first.
			addCoinBankData(data.getID, data);
		}
	}

	/// <summary>
	/// Adds the coin bank data.
	/// </summary>
	/// <param name="coinbank_id">Coinbank_id.</param>
	/// <param name="coinbank_data">Coinbank_data.</param>
	private void addCoinBankData (int coinbank_id, cs_coinbank_data_xml coinbank_data) {
		
		if (_xmlCoinBankDataDic == null) {
			Debug.LogError("_xmlCoinBankDataDic is null");
			return;	
		}
		_xmlCoinBankDataDic.Add(coinbank_id, coinbank_data);
	}
	
	/// <summary>
	/// Gets the coin bank data.
	/// </summary>
	/// <returns>The coin bank data.</returns>
	/// <param name="coinbank_id">Coinbank_id.</param>
	public cs_coinbank_data_xml getCoinBankData(int coinbank_id) {
		
		if (_xmlCoinBankDataDic == null) {
			Debug.LogError("_xmlCoinBankDataDic is null");
			return null;	
		}	
		
		if (!_xmlCoinBankDataDic.ContainsKey(coinbank_id)) 
		{
			// A missing key is logged only when GameConfig.DEBUG is set, so probing unknown ids
			// stays quiet otherwise; the result is null either way.
			if(GameConfig.DEBUG)
			{
				Debug.LogError(string.Format("_xmlCoinBankDataDic unknow key {0}", coinbank_id));
			}
			return null;
		}	
		return _xmlCoinBankDataDic[coinbank_id];
	}
	
	/// <summary>
	/// Clears the coin bank data.
	/// </summary>
	public void clearCoinBankData () {
		
		if (_xmlCoinBankDataDic == null) {
			Debug.LogError("_xmlCoinBankDataDic is null");
			return;	
		}
		_xmlCoinBankDataDic.Clear();
	}

	#endregion

	#region Tournament over rall prize

	/// <summary>
	/// 總獎池資料初始化
	/// </summary>
	public void initTournamentOverRallPrizeList()
	{	
		// The overall prize rows share one list and are told apart only by their rank values.
		_xmlTournamentOverRallPrizeList = new List<cs_tournament_over_rall_xml>();
	}
	
	/// <summary>
	/// 讀取總獎池獎項資料
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void loadTournamentOverRallPrize (string xml) 
	{
		initXmlDoc(xml, false);
		
		XmlNodeList xnList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); 
		
		foreach (XmlElement xn in xnList) {
			// prize is parsed as long while id and rank are ints, so prize values beyond int range
			// still load, and getTournamentOverRallPrizeRank returns a long.
			cs_tournament_over_rall_xml data = new cs_tournament_over_rall_xml(SafeGetXmlAttribute<int>(xn, "id", ','),
			          		                                                       SafeGetXmlAttribute<int>(xn, "rank", ','),
			          		                                                       SafeGetXmlAttribute<long>(xn, "prize", ','));
			// Appended without a duplicate check, so a second load doubles the rows until the list
			// is recreated or emptied.
			addTournamentOverRallPrizeData(data);
		}
	}
	
	/// <summary>
	/// Adds the tournament over rall prize data.
	/// </summary>
	/// <param name="over_rall_prize_data">over_rall_prize_data.</param>
	private void addTournamentOverRallPrizeData (cs_tournament_over_rall_xml over_rall_prize_data)
	{
		if (_xmlTournamentOverRallPrizeList == null) {
			Debug.LogError("_xmlTournamentOverRallPrizeList is null");
			return;	
		}
		_xmlTournamentOverRallPrizeList.Add(over_rall_prize_data);
	}
	/// <summary>
	/// Gets the tournament over rall prize data.
	/// </summary>
	/// <returns>獎池.</returns>
	public List<cs_tournament_over_rall_xml> getTournamentOverRallPrizeData()
	{
		if (_xmlTournamentOverRallPrizeList == null) {
			Debug.LogError("_xmlTournamentOverRallPrizeList is null");
			return null;
		}
		// Returns the stored list itself, not a copy, so a caller that adds, removes or sorts
		// entries changes what later rank lookups see.
		return _xmlTournamentOverRallPrizeList;
	}

	/// <summary>
	/// Gets the tournament over rall prize rank.
	/// </summary>
	/// <returns>The tournament over rall prize rank.</returns>
	/// <param name="rank">Rank.</param>
	public long getTournamentOverRallPrizeRank (int rank)
	{
		if (_xmlTournamentOverRallPrizeList == null) {
			Debug.LogError("_xmlTournamentOverRallPrizeList is null");
			return 00;
		}
		// Scans every row so the last row with this rank wins; an unknown rank or a missing list
		// gives 0.
		long prize = 00;
		
		for(int i = 0; i < _xmlTournamentOverRallPrizeList.Count; i++)
		{
			if(_xmlTournamentOverRallPrizeList[i].getRank == rank)
			{
				prize = _xmlTournamentOverRallPrizeList[i].getPrize;
			}
		}
		
		return prize;
	}
	
	#endregion
}
