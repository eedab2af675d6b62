/*
 * Loads XML tables into the fields of this partial class and serves them through getters: club
 * settings and rank rewards, pachislot movie, light, reward, symbol and sound data, and bingo
 * group, line and item-pack lists. Each loader passes its text to initXmlDoc and reads rows from
 * the shared _xmlDoc, so loads run one at a time. The pachislot tables other than lights keep two
 * stores: a full collection filled by a load call, and a per-theme view that a later set call
 * builds and the getters read. The init methods must run before the loads, because the add helpers
 * log an error and skip the row when their checked collection is null. The clear methods empty
 * collections but keep the instances for reuse.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;

public partial class cs_xml_data
{
	/// <summary>
	/// Returns 0 with an error log when the list was never created, so a result of 0 can mean
	/// either an empty list or a missing one.
	/// </summary>
	public int getTournamentOverRallMember() 
	{
		if( _xmlTournamentOverRallPrizeList == null )
		{
			Debug.LogError( "_xmlTournamentOverRallPrizeList is null" );
			return 0;
		}

		return _xmlTournamentOverRallPrizeList.Count;

	}

	/// <summary>
	/// Empties the existing list in place rather than replacing it, so any caller holding the list
	/// sees it become empty.
	/// </summary>
	public void clearTournamentOverRallPrizeBuffer()
	{
		if( _xmlTournamentOverRallPrizeList == null )
		{	
			Debug.LogError( "_xmlTournamentOverRallPrizeList is null" );
			return;
		}

		_xmlTournamentOverRallPrizeList.Clear();
	}   
    


    // club setting
    private void ClearClubSetting()
    {
        // The dictionary exists only after loadClubSetting has run, so this clear is a no-op
        // before the first load.
        if (_xmlClubSettingDic != null)
        {
            _xmlClubSettingDic.Clear();
        }
    }

    /// <summary>
    /// Replaces the dictionary on each call, so a reload drops all earlier settings. It parses the
    /// text, builds the alias and define tables from ALIAS and DEFINE nodes, then reads the rows
    /// whose element name the alias "clubsetting" gives. Each stored setting is keyed by the
    /// integer that DEFINE assigns to its name, not by the name itself.
    /// </summary>
    public void loadClubSetting(string xml)
    {
        _xmlClubSettingDic = new Dictionary<int, cs_club_setting_data_xml>();
        initXmlDoc(xml);
        XmlNodeList aliases = _xmlDoc.SelectNodes("/root/ALIAS");
        initAliasDic(aliases);
        XmlNodeList defines = _xmlDoc.SelectNodes("/root/DEFINE");
        initDefineDic(defines);
        // The row element name is not fixed here; it is the ALIAS entry for "clubsetting", so that
        // entry must be present in the same XML.
        XmlNodeList allRowInfo = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["clubsetting"]));

        foreach (XmlElement rowInfo in allRowInfo)
        {
            // A row needs at least the setting_name and setting_value attributes; rows with fewer
            // than two attributes are skipped without a log.
            if (rowInfo.Attributes.Count < 2)
                continue;

            string name = SafeGetXmlAttribute<string>(rowInfo, "setting_name", ',');
            string value = SafeGetXmlAttribute<string>(rowInfo, "setting_value", ',');

            // Only names declared in DEFINE are stored. Callers look settings up by that DEFINE
            // number, for example ClubSetting.RANK_REWARDED_MAX, so a name that is missing from
            // DEFINE cannot be read back.
            if (_tempXmlDefineDic.ContainsKey(name))
            {
                int index = _tempXmlDefineDic[name];
                long result;
                // The first row for an index wins. The else branch is reached both for a repeated
                // index and for a value that is not a whole number, and both cases log the same
                // warning text.
                if (!_xmlClubSettingDic.ContainsKey(index) && long.TryParse(value, out result))
                {
                    // Int64.Parse cannot throw here because TryParse has already accepted the same
                    // string; for example, "250" is stored as 250.
                    _xmlClubSettingDic.Add(
                        index,
                        new cs_club_setting_data_xml()
                        {
                            name = name,
                            value = System.Int64.Parse(value)
                        }
                    );
                }
                else
                {
                    Debug.LogWarning("[loadClubSetting] duplicate key: " + name);
                }
            }
            else
            {
                Debug.LogWarning("[loadClubSetting] key not found in xml DEFINE: " + name);
            }
        }
    }

    /// <summary>
    /// Needs loadClubSetting to have created the dictionary. A key that is absent returns 0, which
    /// a caller cannot tell apart from a setting stored as 0.
    /// </summary>
    public long getClubSetting(int key)
    {
        if (_xmlClubSettingDic.ContainsKey(key))
            return _xmlClubSettingDic[key].value;

        return 0;
    }



    // club rank rewards
    private void ClearClubRankRewardData()
    {
        // The list exists only after loadClubRankReward has run.
        if (_xmlClubRankRewardList != null)
        {
            _xmlClubRankRewardList.Clear();
        }
    }

    /// <summary>
    /// Replaces the list, keeps rows in file order, then checks that their rank ranges chain
    /// together and that they match a club setting. Call it after loadClubSetting, because the
    /// final check reads RANK_REWARDED_MAX through getClubSetting.
    /// </summary>
    public void loadClubRankReward(string xml)
    {
        _xmlClubRankRewardList = new List<cs_club_rank_reward_data_xml>();
        initXmlDoc(xml);
        XmlNodeList aliases = _xmlDoc.SelectNodes("/root/ALIAS");
        initAliasDic(aliases);
        XmlNodeList allRowInfo = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["clubrankreward"]));

        foreach (XmlElement rowInfo in allRowInfo)
        {
            // Ten attributes are rank_start, rank_end and reward1 through reward8. A row with
            // fewer is dropped and is left out of the row count used in the error log below.
            if (rowInfo.Attributes.Count < 10)
                continue;

            cs_club_rank_reward_data_xml data = new cs_club_rank_reward_data_xml();
            data.RankMin = SafeGetXmlAttribute<int>(rowInfo, "rank_start", ',');
            data.RankMax = SafeGetXmlAttribute<int>(rowInfo, "rank_end", ',');
            // Always holds eight entries, with reward1 at index 0 through reward8 at index 7.
            data.RewardVarieties = new List<long>();
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward1", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward2", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward3", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward4", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward5", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward6", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward7", ','));
            data.RewardVarieties.Add(SafeGetXmlAttribute<long>(rowInfo, "reward8", ','));

            _xmlClubRankRewardList.Add(data);
        }

        // Each range must start exactly one past the previous range's end, and the first must
        // start at 1. For rows 1-3 and 4-10, nextRank goes 1, then 4, then 11. For rows 1-3 and
        // 5-10, row #1 fails because 5 is not 4, and the loop stops with nextRank still 4.
        int nextRank = 1;
        for (int i = 0; i < _xmlClubRankRewardList.Count; i++)
        {
            cs_club_rank_reward_data_xml xData = _xmlClubRankRewardList[i];
            if (nextRank != xData.RankMin)
            {
                // The index i counts only kept rows, so it can differ from the row's position in
                // the raw XML.
                Debug.LogError("[ClubRankReward] xml error on valid(10+ attributes) row #" + i);
                break;
            }
            nextRank = xData.RankMax + 1;
        }

        // nextRank - 1 is the last rank the ranges cover without a gap: 10 in the 1-3, 4-10
        // example, or 3 if a gap stopped the loop at the second row. A mismatch is only logged,
        // and the list stays loaded as parsed.
        if (getClubSetting(ClubSetting.RANK_REWARDED_MAX) != (nextRank - 1))
        {
            Debug.LogError(string.Format(
                "[ClubRankReward] total rank ({0}) does not match club setting ({1}). ",
                nextRank - 1,
                getClubSetting(ClubSetting.RANK_REWARDED_MAX)
            ));
        }
    }

    /// <summary>
    /// Returns the live list, so callers share it with this class. Before any load it returns a new
    /// empty list, and anything a caller adds to that list is not kept here.
    /// </summary>
    public List<cs_club_rank_reward_data_xml> getClubRankRewardList()
    {
        if (_xmlClubRankRewardList != null)
            return _xmlClubRankRewardList;

        return new List<cs_club_rank_reward_data_xml>();
    }



    // pachislot movie
    private void initPachislotSettingDic()
    {
        // Creates the full movie table, the per-theme movie view and the light table together. The
        // guard in addPachiSlotSetting relies on this, because it tests the view while writing to
        // the full table.
        _xmlAllPachiSlotMovieSettingDic = new Dictionary<int, cs_pachislotmovie_data_xml>();
        _xmlPachiSlotMovieSettingDic = new Dictionary<int, cs_pachislotmovie_data_xml>();
        _xmlPachislotLightSettingDic = new Dictionary<int, cs_pachislot_light_data_xml>();
    }

    /// <summary>
    /// Each row /data/row goes into the full table keyed by its id. Dictionary.Add throws on a
    /// repeated id, which stops the load partway through. The per-theme view stays unchanged until
    /// setPachiSlotSetting is called.
    /// </summary>
    public void loadPachiSlotMovieSetting(string xml)
    {
        initXmlDoc(xml, true);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_pachislotmovie_data_xml data = new cs_pachislotmovie_data_xml(
                    SafeGetXmlAttribute<int>(rowInfo, "id", ',')
                    , SafeGetXmlAttribute<int>(rowInfo, "theme_id", ',')
                    , SafeGetXmlAttribute<int>(rowInfo, "sp_event", ',')
                    , SafeGetXmlAttribute<int>(rowInfo, "sp_event_param", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "sp_event_param2", ',')
                    , SafeGetXmlAttribute<int>(rowInfo, "hold1_jump", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "standby_movie", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "spin_movie", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "hold1_movie", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "hold2_movie", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "hold3_movie", ',')
                    , SafeGetXmlAttribute<string>(rowInfo, "wait_movie", ',')
                );

            addPachiSlotSetting(data);
        }
    }

    /// <summary>
    /// Parses attributes with int.Parse and float.Parse directly, so a missing or non-numeric
    /// attribute throws and stops the load. float.Parse uses the current culture's number format.
    /// </summary>
    public void loadPachislotLightSetting(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_pachislot_light_data_xml data = new cs_pachislot_light_data_xml(
                    int.Parse(rowInfo.GetAttribute("id"))
                        , int.Parse(rowInfo.GetAttribute("light_num"))
                        , int.Parse(rowInfo.GetAttribute("beat_num"))
                        , float.Parse(rowInfo.GetAttribute("beat"))
                        , int.Parse(rowInfo.GetAttribute("loop"))
                        , rowInfo.GetAttribute("notation")
                        , rowInfo.GetAttribute("pattern")
                );

            addPachislotLightSetting(data);
        }
    }

    private void addPachiSlotSetting(cs_pachislotmovie_data_xml pachislotmovieData)
    {
        // Tests the per-theme view, but the Add below writes to the full table. Both are created
        // together in initPachislotSettingDic.
        if (_xmlPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlPachiSlotMovieSettingDic is null");
            return;
        }

        // A repeated id throws ArgumentException from Dictionary.Add.
        _xmlAllPachiSlotMovieSettingDic.Add(pachislotmovieData.ID, pachislotmovieData);
    }

    private void addPachislotLightSetting(cs_pachislot_light_data_xml pachislotLightData)
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            Debug.LogError("_xmlPachislotLightSettingDic is null");
            return;
        }

        // Lights have no per-theme view; getters read this table directly by id, and a repeated id
        // throws.
        _xmlPachislotLightSettingDic.Add(pachislotLightData.ID, pachislotLightData);
    }

    /// <summary>
    /// Rebuilds the per-theme view from the full table, keeping the same id keys. For example, with
    /// ids 5 and 6 in theme 2 and id 7 in theme 3, calling this with 2 leaves {5, 6}. It must
    /// follow loadPachiSlotMovieSetting, or the view stays empty.
    /// </summary>
    public void setPachiSlotSetting(int _themeID)
    {
        if (_xmlAllPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlAllPachiSlotMovieSettingDic is null");
            return;
        }

        // Clearing first means the view only ever holds the most recent theme.
        _xmlPachiSlotMovieSettingDic.Clear();

        foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> pair in _xmlAllPachiSlotMovieSettingDic)
        {
            if (pair.Value.THEME_ID == _themeID && !_xmlPachiSlotMovieSettingDic.ContainsKey(pair.Key))
            {
                _xmlPachiSlotMovieSettingDic.Add(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// Reads the per-theme view only, so an id that belongs to another theme returns null just like
    /// an unknown id. The error is logged only when GameConfig.DEBUG is set.
    /// </summary>
    public cs_pachislotmovie_data_xml getPachiSlotMovieSetting(int _id)
    {

        if (_xmlPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }
        if (!_xmlPachiSlotMovieSettingDic.ContainsKey(_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogError(string.Format("_xmlPachiSlotMovieSettingDic unknow key {0}", _id));
            return null;
        }

        return _xmlPachiSlotMovieSettingDic[_id];
    }

    public cs_pachislot_light_data_xml getPachislotLightSetting(int _id)
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            Debug.LogError("_xmlPachislotLightSettingDic is null");
            return null;
        }
        if (!_xmlPachislotLightSettingDic.ContainsKey(_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogError(string.Format("_xmlPachislotLightSettingDic unknow key {0}", _id));
            return null;
        }

        return _xmlPachislotLightSettingDic[_id];
    }

    /// <summary>
    /// Returns the first entry in the per-theme view whose SP_EVENT equals the argument. If several
    /// match, the one returned depends on the dictionary's enumeration order.
    /// </summary>
    public cs_pachislotmovie_data_xml getPachiSlotMovieSpiecalSetting(int _spiecal_rewardID)
    {
        int _nKey = -1;

        if (_xmlPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }

        foreach (KeyValuePair<int, cs_pachislotmovie_data_xml> pair in _xmlPachiSlotMovieSettingDic)
        {
            if (pair.Value.SP_EVENT == _spiecal_rewardID)
            {
                _nKey = pair.Key;
                break;
            }
        }

        // _nKey stays -1 when no entry matched, and this lookup then takes the null path.
        if (!_xmlPachiSlotMovieSettingDic.ContainsKey(_nKey))
        {
            if (GameConfig.DEBUG)
                Debug.LogError(string.Format("_xmlPachiSlotMovieSettingDic unknow key {0}", _nKey));
            return null;
        }

        return _xmlPachiSlotMovieSettingDic[_nKey];

    }

    /// <summary>
    /// Returns the live per-theme view, not a copy, so a later setPachiSlotSetting or clear changes
    /// what the caller holds.
    /// </summary>
    public Dictionary<int, cs_pachislotmovie_data_xml> getAllPachiSlotMovieSetting()
    {
        if (_xmlPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlPachiSlotDataDic is null");
            return null;
        }

        return _xmlPachiSlotMovieSettingDic;
    }

    public Dictionary<int, cs_pachislot_light_data_xml> getAllPachislotLightSetting()
    {
        if (_xmlPachislotLightSettingDic == null)
        {
            Debug.LogError("_xmlPachislotLightSettingDic is null");
            return null;
        }

        return _xmlPachislotLightSettingDic;
    }

    /// <summary>
    /// Clears lights first and without a log. It then returns before clearing either movie table
    /// when the per-theme view was never created. After a clear, the load and set calls must run
    /// again.
    /// </summary>
    public void clearPachiSlotSetting()
    {
        if (_xmlPachislotLightSettingDic != null)
        {
            _xmlPachislotLightSettingDic.Clear();
        }

        if (_xmlPachiSlotMovieSettingDic == null)
        {
            Debug.LogError("_xmlPachiSlotMovieSettingDic is null");
            return;
        }
        _xmlPachiSlotMovieSettingDic.Clear();
        _xmlAllPachiSlotMovieSettingDic.Clear();
    }


    // pachislot reward
    private void initPachiSlotRewardDataDic()
    {
        // The full reward table is keyed by row id, while the per-theme view is keyed by
        // reward_no, so getters below take a reward number.
        _xmlAllPachiSlotRewardData = new Dictionary<int, cs_pachislot_reward_data_xml>();
        _xmlPachiSlotRewardData = new Dictionary<int, cs_pachislot_reward_data_xml>();
    }

    /// <summary>
    /// Fills only the full table; a repeated id throws from Dictionary.Add and stops the load.
    /// </summary>
    public void loadPachiSlotRewardData(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            //int id, int theme_id, int reward_no, int symbol_1, int symbol_2, int symbol_3, int normal_mul, int regular_mul, int super_mul

            cs_pachislot_reward_data_xml data = new cs_pachislot_reward_data_xml(
                    SafeGetXmlAttribute<int>(rowInfo, "id", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "theme_id", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "reward_no", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "symbol_1", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "symbol_2", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "symbol_3", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "normal_mul", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "regular_mul", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "super_mul", ',')
                );
            addAllPachiSlotRewardData(data);
        }
    }

    private void addAllPachiSlotRewardData(cs_pachislot_reward_data_xml pachislotData)
    {
        if (_xmlAllPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlAllPachiSlotRewardData is null");
            return;
        }

        _xmlAllPachiSlotRewardData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// Clears and rebuilds the per-theme view from the full table. For example, theme 1 rows id 10
    /// with reward_no 1 and id 11 with reward_no 2 give the keys {1, 2}. It must follow
    /// loadPachiSlotRewardData.
    /// </summary>
    public void setPachiSlotRewardSetting(int _themeID)
    {
        if (_xmlAllPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlAllPachiSlotRewardData is null");
            return;
        }

        _xmlPachiSlotRewardData.Clear();

        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> pair in _xmlAllPachiSlotRewardData)
        {
            if (pair.Value.THEME_ID == _themeID && !_xmlPachiSlotRewardData.ContainsKey(pair.Value.REWARDNO))
            {
                addPachiSlotRewardData(_xmlAllPachiSlotRewardData[pair.Key]);
            }
        }
    }

    private void addPachiSlotRewardData(cs_pachislot_reward_data_xml pachislotData)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return;
        }

        // The themed view is keyed by reward number, not by row id. Of two rows of one theme with
        // the same reward_no, only the first reaches this Add.
        _xmlPachiSlotRewardData.Add(pachislotData.REWARDNO, pachislotData);
    }

    /// <summary>
    /// Builds a new dictionary on each call, mapping each reward number in the current theme to the
    /// array getRewardData returns for it.
    /// </summary>
    public Dictionary<int, int[]> getAllPachiSlotRewardData()
    {
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        Dictionary<int, int[]> tempDic = new Dictionary<int, int[]>();

        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> pair in _xmlPachiSlotRewardData)
        {
            int[] iSymbol = getPachiSlotRewardData(pair.Key);

            tempDic.Add(pair.Key, iSymbol);
        }

        return tempDic;
    }

    /// <summary>
    /// Same walk as getAllPachiSlotRewardData, but each value comes from getPayData.
    /// </summary>
    public Dictionary<int, int[]> getAllPachiSlotPayData()
    {
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        Dictionary<int, int[]> tempDic = new Dictionary<int, int[]>();

        foreach (KeyValuePair<int, cs_pachislot_reward_data_xml> pair in _xmlPachiSlotRewardData)
        {
            int[] iPayValue = getPachiSlotPayData(pair.Key);

            tempDic.Add(pair.Key, iPayValue);
        }

        return tempDic;
    }

    /// <summary>
    /// _key is a reward number. A number missing from the current theme throws KeyNotFoundException
    /// from the dictionary indexer.
    /// </summary>
    public int[] getPachiSlotRewardData(int _key)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        return _xmlPachiSlotRewardData[_key].getRewardData(_key);
    }

    /// <summary>
    /// _key is a reward number; a missing one throws KeyNotFoundException, as in
    /// getPachiSlotRewardData.
    /// </summary>
    public int[] getPachiSlotPayData(int _key)
    {
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return null;
        }

        return _xmlPachiSlotRewardData[_key].getPayData(_key);
    }

    public void clearPachiSlotRewardData()
    {
        // The guard tests only the per-theme view before both tables are cleared;
        // initPachiSlotRewardDataDic creates them together.
        if (_xmlPachiSlotRewardData == null)
        {
            Debug.LogError("_xmlPachiSlotRewardData is null");
            return;
        }

        _xmlAllPachiSlotRewardData.Clear();
        _xmlPachiSlotRewardData.Clear();
    }

    // pachislot symbol
    private void initPachiSlotSymbolDataDic()
    {
        // The per-theme symbol view is a List, not a keyed table, so it keeps every matching row
        // in enumeration order with no de-duplication.
        _xmlAllPachiSlotSymbolData = new Dictionary<int, cs_pachislot_symbol_data_xml>();
        _xmlPachiSlotSymbolData = new List<cs_pachislot_symbol_data_xml>();
    }

    public void loadPachiSlotSymbolData(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_pachislot_symbol_data_xml data = new cs_pachislot_symbol_data_xml(
                    SafeGetXmlAttribute<int>(rowInfo, "id", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "theme_id", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "roller_no", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "symbol_pos", ','),
                    SafeGetXmlAttribute<int>(rowInfo, "symbol_no", ',')
                );
            addAllPachiSlotSymbolData(data);
        }
    }

    private void addAllPachiSlotSymbolData(cs_pachislot_symbol_data_xml pachislotData)
    {
        if (_xmlAllPachiSlotSymbolData == null)
        {
            Debug.LogError("_xmlAllPachiSlotSymbolData is null");
            return;
        }

        _xmlAllPachiSlotSymbolData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// Appends matching rows only while loadSymbolData is true, then sets it false. Only the first
    /// call after clearPachiSlotSymbolData adds anything, and later calls, even for another theme,
    /// leave the list unchanged. The list is not cleared here.
    /// </summary>
    public void setPachiSlotSymbolSetting(int _themeID)
    {
        if (_xmlAllPachiSlotSymbolData == null)
        {
            Debug.LogError("_xmlAllPachiSlotSymbolData is null");
            return;
        }

        foreach (KeyValuePair<int, cs_pachislot_symbol_data_xml> pair in _xmlAllPachiSlotSymbolData)
        {
            if (pair.Value.THEME_ID == _themeID && loadSymbolData)
            {
                _xmlPachiSlotSymbolData.Add(_xmlAllPachiSlotSymbolData[pair.Key]);
            }
        }
        loadSymbolData = false;
    }

    public List<cs_pachislot_symbol_data_xml> getPachiSlotSymbolData()
    {
        if (_xmlPachiSlotSymbolData == null)
        {
            Debug.LogError("_xmlPachiSlotSymbolData is null");
            return null;
        }

        return _xmlPachiSlotSymbolData;
    }

    public void clearPachiSlotSymbolData()
    {
        if (_xmlPachiSlotSymbolData == null)
        {
            Debug.LogError("_xmlPachiSlotSymbolData is null");
            return;
        }

        // Re-arms the flag so that the next setPachiSlotSymbolSetting fills the emptied list.
        loadSymbolData = true;
        _xmlAllPachiSlotSymbolData.Clear();
        _xmlPachiSlotSymbolData.Clear();
    }

    private void initPachiSlotSoundDataDic()
    {
        // Both sound tables are keyed by the string id, whose part before the first '_' names the
        // theme.
        _xmlAllPachiSlotSoundData = new Dictionary<string, cs_pachislot_sound_data>();
        _xmlPachiSlotSoundData = new Dictionary<string, cs_pachislot_sound_data>();
    }

    public void loadPachiSlotSoundData(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_pachislot_sound_data data = new cs_pachislot_sound_data(
                    SafeGetXmlAttribute<string>(rowInfo, "id", ','),
                    SafeGetXmlAttribute<string>(rowInfo, "music", ','),
                    SafeGetXmlAttribute<string>(rowInfo, "sound0", ','),
                    SafeGetXmlAttribute<string>(rowInfo, "sound1", ',')
                );
            addAllPachiSlotSoundData(data);
        }
    }

    private void addAllPachiSlotSoundData(cs_pachislot_sound_data pachislotData)
    {
        if (_xmlAllPachiSlotSoundData == null)
        {
            Debug.LogError("_xmlAllPachiSlotSoundData is null");
            return;
        }

        _xmlAllPachiSlotSoundData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// An id such as "T1_win" splits to "T1" and matches theme "T1"; an id with no '_' is compared
    /// whole. Unlike the other set calls, this one does not clear the view first, so entries from
    /// several themes pile up until clearPachiSlotSoundData runs. The ContainsKey test keeps a
    /// repeat call from throwing.
    /// </summary>
    public void setPachiSlotSoundSetting(string _themeName)
    {
        if (_xmlAllPachiSlotSoundData == null)
        {
            Debug.LogError("_xmlAllPachiSlotSoundData is null");
            return;
        }

        foreach (KeyValuePair<string, cs_pachislot_sound_data> pair in _xmlAllPachiSlotSoundData)
        {
            string[] _themeIDs = pair.Value.ID.Split('_');

            if (_themeIDs[0].Equals(_themeName) && !_xmlPachiSlotSoundData.ContainsKey(pair.Key))
            {
                addPachiSlotSoundData(_xmlAllPachiSlotSoundData[pair.Key]);
            }
        }
    }

    private void addPachiSlotSoundData(cs_pachislot_sound_data pachislotData)
    {
        if (_xmlPachiSlotSoundData == null)
        {
            Debug.LogError("_xmlPachiSlotSoundData is null");
            return;
        }

        _xmlPachiSlotSoundData.Add(pachislotData.ID, pachislotData);
    }

    /// <summary>
    /// Has no null check, so initPachiSlotSoundDataDic must have run first. Use this before
    /// getPachiSlotSoundData, which throws on an absent key.
    /// </summary>
    public bool checkPachiSlotSoundData(string _key)
    {
        bool tempBool = false;
        if (_xmlPachiSlotSoundData.ContainsKey(_key))
        {
            tempBool = true;
        }

        return tempBool;
    }

    public string[] getPachiSlotSoundData(string _key)
    {
        if (_xmlPachiSlotSoundData == null)
        {
            Debug.LogError("_xmlPachiSlotSoundData is null");
            return null;
        }

        // An id not in the per-theme view throws KeyNotFoundException from the indexer.
        return _xmlPachiSlotSoundData[_key].getSoundData(_key);
    }

    /// <summary>
    /// Turns an attribute string into a pair that defaults to {"r", "r"}. A single "r", "s" or "p"
    /// sets only the first slot, so "s" gives {"s", "r"}. Any other non-empty text must hold a
    /// comma: "s,p" gives {"s", "p"}, while text with no comma throws IndexOutOfRangeException.
    /// _soundName must not be null.
    /// </summary>
    public string[] getPachiSlotSoundAttributes(string _soundName)
    {
        string[] sAttributeSoundName = new string[2] { "r", "r" };

        if (_soundName.Equals("r") || _soundName.Equals("s") || _soundName.Equals("p"))
        {
            sAttributeSoundName[0] = _soundName;
        }
        else if (!_soundName.Equals(string.Empty))
        {
            string[] _tempName = _soundName.Split(',');
            sAttributeSoundName[0] = _tempName[0];
            sAttributeSoundName[1] = _tempName[1];
        }

        return sAttributeSoundName;

    }

    public void clearPachiSlotSoundData()
    {
        // The guard tests only the per-theme view; initPachiSlotSoundDataDic creates both tables
        // together.
        if (_xmlPachiSlotSoundData == null)
        {
            Debug.LogError("_xmlPachiSlotSoundData is null");
            return;
        }

        _xmlAllPachiSlotSoundData.Clear();
        _xmlPachiSlotSoundData.Clear();
    }

    public void initBingoGroupInfoList()
    {
        // Must run before loadBingoGroupInfo, since addBingoGroupInfoData drops rows while the
        // list is null.
        _xmlBingoGroupInfoList = new List<cs_bingo_group_info_data_xml>();
    }

    /// <summary>
    /// Appends rows in file order without checking ids, so loading again without
    /// clearBingoGroupInfoList duplicates every group.
    /// </summary>
    public void loadBingoGroupInfo(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_bingo_group_info_data_xml data = new cs_bingo_group_info_data_xml(
                        SafeGetXmlAttribute<int>(rowInfo, "id", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "bingo_id", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "open_state", ','),
                        SafeGetXmlAttribute<double>(rowInfo, "bet", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "cool_down_sec", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "least_sec", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "least_player", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "is_item", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "auto_mode", ','),
                        SafeGetXmlAttribute<double>(rowInfo, "slot_money", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "tournament_id", ',')
                );

            addBingoGroupInfoData(data);
        }
    }

    /// <summary>
    /// True when any group has a non-zero openState; an empty list gives false. The loop does not
    /// stop early, but the result is the same.
    /// </summary>
    public bool isBingoOpen()
    {
        bool _isOpend = false;

        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return false;
        }


        for (int i = 0; i < _xmlBingoGroupInfoList.Count; i++)
        {
            if (_xmlBingoGroupInfoList[i].openState != 0)
                _isOpend = true;
        }
        return _isOpend;
    }

    public void addBingoGroupInfoData(cs_bingo_group_info_data_xml bingo_group_info_data)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return;
        }

        _xmlBingoGroupInfoList.Add(bingo_group_info_data);
    }

    /// <summary>
    /// index is a list position, not a group id; a position out of range throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public cs_bingo_group_info_data_xml getBingoGroupInfoData(int index)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return null;
        }

        return _xmlBingoGroupInfoList[index];
    }

    /// <summary>
    /// Matches on bingo_id and returns the first such group, or null when none matches.
    /// </summary>
    public cs_bingo_group_info_data_xml getBingoGroupInfoDataByGroupIndex(int index)
    {
        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return null;
        }

        foreach (cs_bingo_group_info_data_xml info in _xmlBingoGroupInfoList)
        {
            if (info.bingo_id == index)
                return info;
        }

        return null;
    }

    /// <summary>
    /// Returns the id of the first group with this tournament_id. It returns 0 both when none
    /// matches and when the list is missing.
    /// </summary>
    public int getBingoGroupByTournamentID( int tournament_index )
    {
        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return 0;
        }

        foreach (cs_bingo_group_info_data_xml info in _xmlBingoGroupInfoList)
        {
            if (info.tournament_id == tournament_index)
                return info.id;
        }

        return 0;
    }

    public void clearBingoGroupInfoList()
    {
        if (_xmlBingoGroupInfoList == null)
        {
            Debug.LogError("_xmlBingoGroupInfoList is null");
            return;
        }

        _xmlBingoGroupInfoList.Clear();
    }
    
    public void initBingoLinesList()
    {
        _xmlBingoLinesList = new List<cs_bingo_lines_data_xml>();
    }

    /// <summary>
    /// Each row's five bingo_para values become one int array, stored in file order alongside the
    /// row id.
    /// </summary>
    public void loadBingoLines(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            int[] paras = new int[5];
            for (int i = 0; i < paras.Length; i++)
            {
                // Builds the names bingo_para1 through bingo_para5 from i + 1.
                paras[i] = SafeGetXmlAttribute<int>(rowInfo, string.Format("bingo_para{0}", (i + 1).ToString()), ',');
            }

            cs_bingo_lines_data_xml data = new cs_bingo_lines_data_xml(
                        SafeGetXmlAttribute<int>(rowInfo, "id", ','),
                        paras
                );

            addBingoLinesData(data);
        }
    }

    public void addBingoLinesData(cs_bingo_lines_data_xml bingo_lines_data)
    {
        if (_xmlBingoLinesList == null)
        {
            Debug.LogError("_xmlBingoLinesList is null");
            return;
        }

        _xmlBingoLinesList.Add(bingo_lines_data);
    }

    /// <summary>
    /// index is a list position, so it follows file order rather than the row id; out of range
    /// throws.
    /// </summary>
    public int[] getBingoLines(int index)
    {
        if (_xmlBingoLinesList == null)
        {
            Debug.LogError("_xmlBingoLinesList is null");
            return null;
        }

        return _xmlBingoLinesList[index].getContent;
    }
    
    /// <summary>
    /// Same position lookup as getBingoLines, but returns the row id stored there.
    /// </summary>
    public int getBingoLineID(int index)
    {
        if (_xmlBingoLinesList == null)
        {
            Debug.LogError("_xmlBingoLinesList is null");
            return 0;
        }

        return _xmlBingoLinesList[index].getId;
    }
    
    public void clearBingoLinesList()
    {
        if (_xmlBingoLinesList == null)
        {
            Debug.LogError("_xmlBingoLinesList is null");
            return;
        }

        _xmlBingoLinesList.Clear();
    }

    public void initBingoItemPackList()
    {
        // Must run before loadBingoItemPack, since addBingoItemPackData drops rows while the list
        // is null.
        _xmlBingoItemPackList = new List<cs_bingo_item_pack_data_xml>();
    }

    /// <summary>
    /// Appends rows in file order, so loading again without clearing duplicates entries.
    /// </summary>
    public void loadBingoItemPack(string xml)
    {
        initXmlDoc(xml);
        XmlNodeList rowInfoList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement rowInfo in rowInfoList)
        {
            cs_bingo_item_pack_data_xml data = new cs_bingo_item_pack_data_xml(
                        SafeGetXmlAttribute<int>(rowInfo, "id", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "item_number", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "price", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "discount", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "cd_sec", ','),
                        SafeGetXmlAttribute<int>(rowInfo, "recommend", ',')
                );

            addBingoItemPackData(data);
        }
    }

    public void addBingoItemPackData(cs_bingo_item_pack_data_xml bingo_item_pack_data)
    {
        if (_xmlBingoItemPackList == null)
        {
            Debug.LogError("_xmlBingoItemPackList is null");
            return;
        }

        _xmlBingoItemPackList.Add(bingo_item_pack_data);
    }

    /// <summary>
    /// index is the pack id, compared against getId; the first match is returned, or null when none
    /// matches.
    /// </summary>
    public cs_bingo_item_pack_data_xml getBingoItemPackDataByPackID(int index)
    {
        if (_xmlBingoItemPackList == null)
        {
            Debug.LogError("_xmlBingoItemPackList is null");
            return null;
        }

        foreach ( cs_bingo_item_pack_data_xml info in _xmlBingoItemPackList )
        {
            if (info.getId == index)
                return info;
        }

        return null;
    }

    public void clearBingoItemPackList()
    {
        if (_xmlBingoItemPackList == null)
        {
            Debug.LogError("_xmlBingoItemPackList is null");
            return;
        }

        _xmlBingoItemPackList.Clear();
    }
}
