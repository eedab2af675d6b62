/*
 * Parses game configuration XML tables into lists and dictionaries on cs_xml_data and answers
 * lookups against them. The tables cover bingo item values, investment rewards, scratch cards,
 * daily ranking entries and icons, slot animation settings and plays, horse stats, bet settings
 * and wheel rewards. Each table follows the same cycle: an init method creates the empty
 * container, a load method runs initXmlDoc on the XML text and walks the selected row elements of
 * _xmlDoc, an add method stores each parsed object, getters read it back, and a clear method
 * empties it for a reload. Most add methods only log an error and drop the row when init has not
 * run, so init must come before load. The bet lookups share one target list that every query
 * rebuilds, and two generators derive per-level entry limits for two games from level data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Xml;

public partial class cs_xml_data
{
    public void initBingoItemTypeDataList()
    {
        // A new list replaces whatever was loaded before, because loadBingoItemTypeData only
        // appends and never resets.
        _xmlBingoItemTypeDataList = new List<cs_bingo_item_type_data_xml>();
    }

    public void loadBingoItemTypeData(string xml)
    {
        initXmlDoc(xml, false);
        // Each row element under /data becomes one entry, appended in document order; that order
        // is what GetBingoItemTypeValue indexes by.
        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data

        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_bingo_item_type_data_xml item = new cs_bingo_item_type_data_xml(
                SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                SafeGetXmlAttribute<double>(nodeTmp, "item_type_value", ','));

            addBingoItemTypeData(item);
        }
    }

    public void addBingoItemTypeData(cs_bingo_item_type_data_xml bingo_item_type_data)
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            Debug.LogError("_xmlBingoItemTypeDataList is null");
            return;
        }

        _xmlBingoItemTypeDataList.Add(bingo_item_type_data);
    }

    /// <summary>
    /// 回傳對應小瓶子的數值
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public double GetBingoItemTypeValue(int index)
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            Debug.LogError("_xmlBingoItemTypeDataList is null");
            return 0;
        }

        // Looks up by list position, not by the row's id attribute, so index 0 is the first row of
        // the XML. An index outside 0..Count-1 throws ArgumentOutOfRangeException rather than
        // taking the logged 0 path, which covers only a missing list.
        return _xmlBingoItemTypeDataList[index].item_type_value;
    }
    public void clearBingoItemTypeDataList()
    {
        if (_xmlBingoItemTypeDataList == null)
        {
            Debug.LogError("_xmlBingoItemTypeDataList is null");
            return;
        }

        _xmlBingoItemTypeDataList.Clear();
    }
    //------------------------------------------------------------------------

    private void initInvestmentRewardDataDic()
    {
        _xmlInvestmentRewardData = new Dictionary<int, cs_investment_reward_xml>();
    }

    public void loadInvestmentReward(string xml)
    {
        initXmlDoc(xml, false);

        // ALIAS and DEFINE nodes under /root are handed to initAliasDic and initDefineDic first.
        // The row element name is then read from _tempXmlAliasDic under the key data rather than
        // being fixed, so this table's layout differs from the /data/row tables.
        XmlNodeList alias_nodeList = _xmlDoc.SelectNodes(string.Format("/root/{0}", "ALIAS"));
        initAliasDic(alias_nodeList);
        XmlNodeList define_nodeList = _xmlDoc.SelectNodes(string.Format("/root/{0}", "DEFINE"));
        initDefineDic(define_nodeList, false);//DEFINE

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["data"]));//data
        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_investment_reward_xml item = new cs_investment_reward_xml(
                    SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "group", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "type", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "goal", ','),
                    SafeGetXmlAttribute<string>(nodeTmp, "rewardnumber", ',')
                );
            // Keyed by the id attribute; a repeated id makes Dictionary.Add throw
            // ArgumentException and ends the load partway through.
            addInvestmentRewardData(item.ID, item);
        }
    }

    private void addInvestmentRewardData(int _id, cs_investment_reward_xml _data)
    {
        if (_xmlInvestmentRewardData == null)
        {
            Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }

        _xmlInvestmentRewardData.Add(_id, _data);
    }

    /// <summary>
    /// Does a linear scan over every reward and returns a new list each call, empty when no reward
    /// has the group. The list is in the dictionary's enumeration order, not sorted by id. There is
    /// no null check, so initInvestmentRewardDataDic must have run.
    /// </summary>
    public List<cs_investment_reward_xml> getInvestmentGroupRewardData(int _group)
    {
        List<cs_investment_reward_xml> reward_data_list = new List<cs_investment_reward_xml>() ;
        foreach (KeyValuePair<int, cs_investment_reward_xml> kvp in _xmlInvestmentRewardData)
        {
            if(_group == kvp.Value.GROUP)
            {
                reward_data_list.Add(kvp.Value);
            }
        }
        return reward_data_list;
    }

    public void clearInvestmentRewardData()
    {
        if (_xmlInvestmentRewardData == null)
        {
            Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }

        _xmlInvestmentRewardData.Clear();
    }
    //------------------------------------------------------------------------

    /// <summary>
    /// 刮刮卡XML資料 id對應到cs_level_data_xml
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, cs_scratch_data_xml> _xmlScratchDic;
    /// <summary>
    /// Exposes the live dictionary, so callers see later loads and clears.
    /// </summary>
    public Dictionary<int, cs_scratch_data_xml> XmlScratchDic { get { return _xmlScratchDic; } }
    /// <summary>
    /// 刮刮卡XML資料 id列表
    /// </summary>
    /// <returns></returns>
    private List<int> _xmlScratchIDList;
    public List<int> XmlScratchIDList { get { return _xmlScratchIDList; } }

    //刮刮卡id排序。減少找id的次數。
    private Dictionary<int, int> _order_to_scratchID;

    /// <summary>
    /// All three containers are created together because each loaded row is written to all of them
    /// in step.
    /// </summary>
    private void initScratchDic()
    {
        _xmlScratchDic      = new Dictionary<int, cs_scratch_data_xml>();
        _xmlScratchIDList   = new List<int>();
        _order_to_scratchID = new Dictionary<int, int>();
    }

    public void loadScratch(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data
        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_scratch_data_xml data = new cs_scratch_data_xml(
                    SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "action", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "sp_state", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "order", ','),
                    SafeGetXmlAttribute<string>(nodeTmp, "theme", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "name_id", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "play_type", ','),
                    SafeGetXmlAttribute<string>(nodeTmp, "play_para", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "area_num", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "area_obj_type", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "lv", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "viplv", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "cumulation_num", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "present_num", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "layout_type", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "tournament_scratch", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "unionsbattle_scratch", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "tournament_id", ','));
            // Each row is stored under its id in _xmlScratchDic, appended to _xmlScratchIDList in
            // file order, and mapped order→id so getScratchIDByOrder needs no scan. A duplicate id
            // throws from Dictionary.Add before the list append, so the list and dictionary stay
            // matched. A duplicate order throws after both, which leaves that row in the
            // dictionary and list but absent from the order map; either throw stops the load.
            addScratchData(data);
            addScratchMapList(data.getOrder, data.getId);
        }
    }

    private void addScratchData(cs_scratch_data_xml data)
    {
        if (_xmlScratchDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return;
        }

        _xmlScratchDic.Add(data.getId, data);
        _xmlScratchIDList.Add(data.getId);
    }

    private void addScratchMapList(int order, int scratch_id)
    {
        if (_order_to_scratchID == null)
        {
            Debug.LogError("_order_to_scratchID is null");
            return;
        }

        _order_to_scratchID.Add(order, scratch_id);
    }


    /// <summary>
    /// 刮刮卡總關卡數
    /// </summary>
    /// <returns></returns>
    public int scratchOpenCount()
    {
        int count = 0;
        if (_xmlScratchDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return count;
        }

        // Counts only rows whose action is 1. For example, five rows with actions 1, 1, 0, 1, 2
        // give 3.
        foreach (KeyValuePair<int, cs_scratch_data_xml> kvp in _xmlScratchDic)
        {
            cs_scratch_data_xml data = kvp.Value as cs_scratch_data_xml;

            if (data.getAction == 1) count++;
        }

        return count;
    }
    //取得刮刮卡最大開放等級
    public int getScratchTiteState()
    {
        int count = 0;
        if (_xmlScratchDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return count;
        }

        foreach (KeyValuePair<int, cs_scratch_data_xml> kvp in _xmlScratchDic)
        {
            cs_scratch_data_xml data = kvp.Value as cs_scratch_data_xml;

            // Keeps the largest sp_state among rows with action 1, starting from 0. It returns 0
            // when no such row exists or all their sp_state values are 0 or below. Example:
            // (action 1, sp 2), (action 0, sp 5), (action 1, sp 3) give 3.
            if (data.getSpState > count && data.getAction == 1) count = data.getSpState;
        }

        return count;
    }



    public cs_scratch_data_xml getScratchData(int scratch_id)
    {
        if (_xmlScratchDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return null;
        }

        // An unknown id yields null plus a warning, and every caller in this file tests for null
        // before using the result.
        if (_xmlScratchDic.ContainsKey(scratch_id))
            return _xmlScratchDic[scratch_id];
        else
        {
            Debug.LogWarning("_xmlScratchList not include the data, id = " + scratch_id);
            return null;
        }
    }

    public int getScratchIDByOrder(int order)
    {
        if (_order_to_scratchID == null)
        {
            Debug.LogError("_order_to_scratchID is null");
            return -1;
        }

        // -1 is the not-found value both when the map is missing and when no row had this order.
        if (_order_to_scratchID.ContainsKey(order))
            return _order_to_scratchID[order];
        else
        {
            return -1;
        }
    }

    //取得幸運符號出現次數
    public int getLuckySymbolNum(int scratch_id)
    {
        if (getScratchData(scratch_id) == null)
            return -1;
        cs_scratch_data_xml xmlData = getScratchData(scratch_id);
        // Only play_type 2 carries the count. play_para is split on ';' and its first field is
        // parsed, so "4;7" gives 4. A non-numeric first field makes Int32.Parse throw
        // FormatException. Other play types and unknown ids return -1.
        if (xmlData.getPlayType == 2)
        {
            string[] str = xmlData.getPlayPara.Split(';');
            return Int32.Parse(str[0]);
        }
        else
        {
            return -1;
        }
    }


    /// <summary>
    /// 刮刮卡競賽項目 tournament_scratch欄位值 取得scratch id List
    /// </summary>
    /// <param name="tournament_type"></param>
    /// <returns>回傳競賽項目 的 刮刮ID列表</returns>
    public List<int> getTournamentScratchIdByType(int tournament_type)
    {
        List<int> result = new List<int>();

        // Walks _xmlScratchIDList so each loaded id is visited once. A row qualifies only when its
        // tournament type equals the argument and its tournament flag is exactly 1.
        for (int i = 0; i < _xmlScratchIDList.Count; i++)
        {
            cs_scratch_data_xml scratchData = getScratchData(_xmlScratchIDList[i]);

            if (scratchData != null)
            {
                if (scratchData.getTournamentType == tournament_type && scratchData.getIsTournament == 1)
                {
                    result.Add(scratchData.getId);
                    if (GameConfig.DEBUG)
                        Debug.Log("刮刮樂競賽聽_" + tournament_type + " 刮刮ID 列表:" + scratchData.getId);
                }
            }
        }

        // Sorted ascending by scratch id, so the result does not depend on XML row order.
        result.Sort();
        return result;
    }

    /// <summary>
    /// 刮刮卡競賽項目 tournament_scratch欄位值
    /// </summary>
    /// <param name="scratch_id"></param>
    /// <returns>回傳競賽項目 -2:非競賽項目 5:日常競賽排行榜 6:迴轉運長跑</returns>
    public int getTournamentIdByScratchID(int scratch_id)
    {
        // An unknown scratch id gives -1 here.
        if (getScratchData(scratch_id) == null)
            return -1;
        cs_scratch_data_xml xmlData = getScratchData(scratch_id);
        return xmlData.getTournamentType;
    }

    public void clearScratchData()
    {
        if (_xmlScratchDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return;
        }

        // The order map is checked as well, since all three containers are cleared together; if
        // either one is null, nothing is cleared.
        if (_order_to_scratchID == null)
        {
            Debug.LogError("_order_to_scratchID is null");
            return;
        }

        _xmlScratchDic.Clear();
        _xmlScratchIDList.Clear();
        _order_to_scratchID.Clear();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 單日競賽排行榜 id對應到cs_dailyrank_xml
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, cs_dailyrank_xml> _xmldailyRankData;
    private void initDailyRankDataDic()
    {
        _xmldailyRankData = new Dictionary<int, cs_dailyrank_xml>();
    }

    public void loadDailyRank(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data
        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_dailyrank_xml item = new cs_dailyrank_xml(
                SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                SafeGetXmlAttribute<int>(nodeTmp, "play_now_type", ','),
                SafeGetXmlAttribute<int>(nodeTmp, "title_id", ','),
                SafeGetXmlAttribute<string>(nodeTmp, "icon_id", ','),
                SafeGetXmlAttribute<int>(nodeTmp, "group_id", ','),
                SafeGetXmlAttribute<string>(nodeTmp, "arg_1", ','),
                SafeGetXmlAttribute<string>(nodeTmp, "arg_2", ','),
                SafeGetXmlAttribute<string>(nodeTmp, "arg_3", ',')
            );
            // Keyed by the id attribute; duplicate ids throw ArgumentException from
            // Dictionary.Add.
            addDailyRankData(item.ID, item);
        }
    }

    private void addDailyRankData(int _id, cs_dailyrank_xml _data)
    {
        if (_xmldailyRankData == null)
        {
            Debug.LogError("_xmldailyRankData is null");
            return;
        }

        _xmldailyRankData.Add(_id, _data);
    }

    /// <summary>
    /// 回傳對應xml的單日競賽排行榜物件
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public cs_dailyrank_xml getDailyRankData(int _id)
    {
        if (_xmldailyRankData == null)
        {
            Debug.LogError("_xmldailyRankData is null");
            return null;
        }

        // Uses the indexer, so an id that was not loaded throws KeyNotFoundException instead of
        // returning null. Callers can test the id with checkDailyRankID first, keeping in mind
        // that 0 passes that check without needing an entry.
        return _xmldailyRankData[_id];

    }

    public bool checkDailyRankID(int _id)
    {
        // There is no null guard, so initDailyRankDataDic must have run. 0 is accepted whether or
        // not a row with id 0 exists, so true for 0 does not promise getDailyRankData will
        // succeed. Any other missing id logs an error and returns false.
        if (_xmldailyRankData.ContainsKey(_id))
        {
            return true;
        }
        else if (_id == 0)
        {
            return true;
        }
        else
        {
            Debug.LogError("_xmldailyRankData key is not exist: "+ _id);
        }
        return false;
    }


    public void clearDailyRankData()
    {
        if (_xmldailyRankData == null)
        {
            Debug.LogError("_xmlInvestmentRewardData is null");
            return;
        }

        _xmldailyRankData.Clear();
    }
    //------------------------------------------------------------------------
    private Dictionary<int, cs_dailyrankicon_xml> _xmldailyRankIconData;

    private void initDailyRankIconDataDic()
    {
        _xmldailyRankIconData = new Dictionary<int, cs_dailyrankicon_xml>();

    }
    public void loadDailyRankIcon(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data
        foreach (XmlElement nodeTmp in nodeList)
        {
            // This loader reads attributes with GetAttribute and int.Parse directly instead of
            // SafeGetXmlAttribute. A non-numeric id, game_id or theme_id therefore throws
            // FormatException and aborts the rest of the load; icon_id_mob is kept as the raw
            // string.
            cs_dailyrankicon_xml item = new cs_dailyrankicon_xml(
                int.Parse(nodeTmp.GetAttribute("id")),
                nodeTmp.GetAttribute("icon_id_mob"),
                int.Parse(nodeTmp.GetAttribute("game_id")),
                int.Parse(nodeTmp.GetAttribute("theme_id"))
            );
            addDailyRankIconData(item.ID, item);
        }

    }

    private void addDailyRankIconData(int _id, cs_dailyrankicon_xml _data)
    {
        if (_xmldailyRankIconData == null)
        {
            Debug.LogError("_xmldailyRankIconData is null");
            return;
        }

        _xmldailyRankIconData.Add(_id, _data);
    }

    /// <summary>
    /// 回傳對應xml的單日競賽排行榜獎勵小圖物件
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public cs_dailyrankicon_xml getDailyRankIconData(int _id)
    {
        if (_xmldailyRankIconData == null)
        {
            Debug.LogError("_xmldailyRankData is null");
            return null;
        }

        // The indexer throws KeyNotFoundException for an id that was not loaded; only a missing
        // container returns null.
        return _xmldailyRankIconData[_id];
    }
    /// <summary>
    /// for 編輯器
    /// </summary>

    public void clearDailyRankIconData()
    {
        if (_xmldailyRankIconData == null)
        {
            Debug.LogError("_xmldailyRankIconData is null");
            return;
        }

        _xmldailyRankIconData.Clear();
    }

    //------------------------------------------------------------------------
    private Dictionary<int, cs_slot_animation_setting_data_xml> _xmlSlotAnimationSettingData = null;
    private void initSlotAnimationSettingDataDic()
    {
        _xmlSlotAnimationSettingData = new Dictionary<int, cs_slot_animation_setting_data_xml>();
    }

    public void loadSlotAnimationSetting(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data
        foreach (XmlElement nodeTmp in nodeList)
        {
            int gameid = SafeGetXmlAttribute<int>(nodeTmp, "id", ',');
            int theme_id = SafeGetXmlAttribute<int>(nodeTmp, "slot_id", ',');
            string mob_name = SafeGetXmlAttribute<string>(nodeTmp, "mob_name", ',');
            // The comparison with "3D" is exact and case-sensitive; any other text, such as 2D or
            // 3d, maps to is2D.
            int mob_type = SafeGetXmlAttribute<string>(nodeTmp, "mob_type", ',') == "3D" ? (int)eAnimationType.is3D : (int)eAnimationType.is2D;
            Vector3 mob_position = SafeGetXmlAttribute<Vector3>(nodeTmp, "mob_position", ',');
            Vector3 mob_scale = SafeGetXmlAttribute<Vector3>(nodeTmp, "mob_scale", ',');
            Vector3 mob_rotate = SafeGetXmlAttribute<Vector3>(nodeTmp, "mob_rotation", ',');
            string mob_idle = SafeGetXmlAttribute<string>(nodeTmp, "mob_idle", ',');

            cs_slot_animation_setting_data_xml item = new cs_slot_animation_setting_data_xml(
                gameid,
                theme_id,
                mob_name,
                mob_type,
                mob_position,
                mob_scale,
                mob_rotate,
                mob_idle
            );
            // Keyed by slot_id, not by the id attribute, which is passed as gameid. Two rows for
            // the same slot_id throw ArgumentException from Dictionary.Add.
            addSlotAnimationSettingData(item.getSlotID, item);
        }
    }

    private void addSlotAnimationSettingData(int slot_id, cs_slot_animation_setting_data_xml data)
    {
        if (_xmlSlotAnimationSettingData == null)
        {
            Debug.LogError("_xmlSlotAnimationSettingData is null");
            return;
        }

        _xmlSlotAnimationSettingData.Add(slot_id, data);
    }

    public cs_slot_animation_setting_data_xml getSlotAnimationSettingData(int slot_id)
    {
        cs_slot_animation_setting_data_xml result = null;

        if (_xmlSlotAnimationSettingData == null)
        {
            Debug.LogError("_xmlSlotAnimationSettingData is null");
            return result;
        }

        // TryGetValue leaves result null for an unknown slot, so a missing slot returns null
        // without any log. A missing container logs an error first.
        _xmlSlotAnimationSettingData.TryGetValue(slot_id, out result);

        return result;
    }
    /// <summary>
    /// for 編輯器
    /// </summary>

    public void clearSlotAnimationSettingData()
    {
        if (_xmlSlotAnimationSettingData == null)
        {
            Debug.LogError("_xmlSlotAnimationSettingData is null");
            return;
        }

        _xmlSlotAnimationSettingData.Clear();
    }
    //------------------------------------------------------------------------
    private Dictionary<int, Dictionary<int, cs_slot_animation_play_data>> _xmlSlotAnimationPlayData;
    private void initSlotAnimationPlayDataDic()
    {
        _xmlSlotAnimationPlayData = new Dictionary<int, Dictionary<int, cs_slot_animation_play_data>>();
    }

    public void loadSlotAnimationPlay(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data
        foreach (XmlElement nodeTmp in nodeList)
        {
            // Numeric columns go straight through int.Parse and float.Parse, so any non-numeric
            // value throws and stops the load. mob_anim_sound_name is parsed as an int.
            cs_slot_animation_play_data_xml item = new cs_slot_animation_play_data_xml
            (
                int.Parse(nodeTmp.GetAttribute("id")),
                int.Parse(nodeTmp.GetAttribute("slot_id")),
                int.Parse(nodeTmp.GetAttribute("reward_no")),
                int.Parse(nodeTmp.GetAttribute("priority")),
                nodeTmp.GetAttribute("mob_anim_name"),
                int.Parse(nodeTmp.GetAttribute("mob_anim_sound_name")),
                float.Parse(nodeTmp.GetAttribute("mob_anim_sound_delay")),
                int.Parse(nodeTmp.GetAttribute("mob_anim_loop_count")),
                float.Parse(nodeTmp.GetAttribute("mob_anim_loop_gap"))

            );
            addSlotAnimationPlayData(item.getSlotID, item);
        }
    }
    private void addSlotAnimationPlayData(int slot_id, cs_slot_animation_play_data_xml data)
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            Debug.LogError("_xmlSlotAnimationPlayData is null");
            return;
        }
        // A slot's inner dictionary is created on its first row, so slots without rows never get
        // an entry.
        if (!_xmlSlotAnimationPlayData.ContainsKey(slot_id))
        {
            _xmlSlotAnimationPlayData.Add(slot_id, new Dictionary<int, cs_slot_animation_play_data>());
        }
        // Only reward type, animation name, priority, sound and loop settings are copied into the
        // cached record; the row's id is not kept.
        cs_slot_animation_play_data tempdata = new cs_slot_animation_play_data();
        tempdata.reward_type = data.getRewardType;
        tempdata.animation_name = data.getAnimaionName;
        tempdata.animation_priority = data.getPriority;
        tempdata.animation_sound_name = data.getAnimaionSoundName;
        tempdata.animation_sound_delay = data.getAnimaionSoundDelay;
        tempdata.animation_loop_count = data.getAnimaionLoopCount;
        tempdata.animation_loop_gap = data.getAnimaionLoopGap;
        // Assignment through the indexer rather than Add means a later row with the same slot_id
        // and reward type replaces the earlier one instead of throwing. For example, two rows for
        // slot 7, reward 3 leave only the second.
        _xmlSlotAnimationPlayData[slot_id][data.getRewardType] = tempdata;
    }
    public Dictionary<int, cs_slot_animation_play_data> getSlotAnimationPlayData(int slot_id)
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            Debug.LogError("_xmlSlotAnimationPlayData is null");
            return null;
        }

        if (!_xmlSlotAnimationPlayData.ContainsKey(slot_id))
        {
            Debug.LogError("_xmlSlotAnimationPlayData not such theme_id !!!");
            return null;
        }

        // Returns the stored inner dictionary itself, keyed by reward type, so changes a caller
        // makes to it change the cached table.
        return _xmlSlotAnimationPlayData[slot_id];
    }
    /// <summary>
    /// for 編輯器
    /// </summary>

    public void clearSlotAnimationPlayData()
    {
        if (_xmlSlotAnimationPlayData == null)
        {
            Debug.LogError("_xmlSlotAnimationPlayData is null");
            return;
        }

        _xmlSlotAnimationPlayData.Clear();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 賽馬數值XML資料
    /// </summary>
    /// <returns></returns>
    private List<cs_horserace_horse_data_xml> _xmlHorseDataList;
    public bool IsHorseDataReady { get; private set; }
    /// <summary>
    /// 賽馬初始化
    /// </summary>
    /// <returns></returns>
   public void initHorseDataList()
    {
        _xmlHorseDataList = new List<cs_horserace_horse_data_xml>();
    }
    /// <summary>
    /// 賽馬基本資料
    /// </summary>
    /// <returns></returns>
    public void loadHorseData(string xml)
    {
        // Returns silently when the list was never created, leaving IsHorseDataReady false, so
        // initHorseDataList must run first.
        if (_xmlHorseDataList == null)
            return;
        //1.cs_Start_game讀取並建立list 
        initXmlDoc(xml, false);
        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row")); //data

        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_horserace_horse_data_xml item = new cs_horserace_horse_data_xml(
                 SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "group", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "speed", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "start_run", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "sprint", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "curve", ','),
                 SafeGetXmlAttribute<int>(nodeTmp, "breakout", ','),
                 SafeGetXmlAttribute<string>(nodeTmp, "name_ch", ','),
                 SafeGetXmlAttribute<string>(nodeTmp, "name_en", ',')
            );

            // Rows are appended in file order and read back by position, so horseID n means the
            // n-th row regardless of its id attribute. Loading again without clearing appends
            // after the existing rows.
            _xmlHorseDataList.Add(item);
        }

        // Set after the loop even when no rows were found, so true only means the load finished,
        // not that any horse exists.
        IsHorseDataReady = true;
    }
    /// <summary>
    /// 顯示賽馬資料，台北除錯用
    /// </summary>
    /// <returns></returns>
    public void ShowHorseDataMsg(int horseID )
    {
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml hdx = _xmlHorseDataList[horseID - 1];
    }

    public int GetHorseDataValue(int horseID, int dataName )
    {
        // A horseID outside 1..Count falls back to horse 1 instead of failing, so 0 and Count+1
        // both read the first row. With an empty list, the index 0 access still throws.
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml hdx = _xmlHorseDataList[horseID - 1];

        // dataName is matched against EHorseData values cast to int; a value matching none of the
        // five stats returns 0.
        switch( dataName )
        {
            case (int)EHorseData.speed:
                {
                    return hdx.speed;
                }
            case (int)EHorseData.start_run:
                {
                    return hdx.start_run;
                }
            case(int)EHorseData.sprint:
                {
                    return hdx.sprint ;
                }
            case(int)EHorseData.curve:
                {
                    return hdx.curve;
                }
            case(int)EHorseData.breakout:
                {
                    return hdx.breakout;
                }
        }

        return 0;
    }

    /// <summary>
    /// 取得賽馬名稱
    /// </summary>
    /// <returns></returns>
    public string GetHorseDataName(int horseID)
    {
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml hdx = _xmlHorseDataList[horseID - 1];

        string language = Localization.language;

        // Only the exact language names "Chinese" and "Simplified" select name_ch; every other
        // language gets name_en.
        if (language == "Chinese" || language == "Simplified")
			return hdx.name_ch;
		else
			return hdx.name_en;
    }

    /// <summary>
    /// 傳入馬ID，回傳此馬五個評等加總的星等數
    /// </summary>
    /// <param name="horseID"></param>
    /// <returns></returns>
    public int GetHorseStarLevel(int horseID)
    {
        if (horseID < 1 || horseID > _xmlHorseDataList.Count)
            horseID = 1;

        cs_horserace_horse_data_xml hdx = _xmlHorseDataList[horseID - 1];

        // A plain sum of the five ratings with no scaling or cap. For example, speed 3, start_run
        // 2, sprint 4, curve 1 and breakout 5 give 15.
        int totalLevel = (hdx.speed + hdx.start_run + hdx.sprint + hdx.curve + hdx.breakout);

        return totalLevel;
    }

    //------------------------------------------------------------------------
    /// <summary>
    /// for 編輯器
    /// </summary>
    private void clearHorseDataList()
    {
        // The flag is cleared even when the list was never created, so IsHorseDataReady stays
        // false until the next successful loadHorseData.
        IsHorseDataReady = false;

        if (_xmlHorseDataList != null)
            _xmlHorseDataList.Clear();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 下注值設定表(自動設定用)
    /// </summary>
    /// <returns></returns>
    private List<cs_bet_setting_data_xml> _xmlBetSettingDatas;
    private List<cs_bet_setting_data_xml> _xmlTargetBetSettingDatas;

    private Dictionary<uint, cs_bet_setting_data_xml> _xmlTargetBetSettingDatasKeyIsBet; //來源為_xmlTargetBetSettingDatas
    private Dictionary<int, cs_bet_setting_data_xml> _xmlTargetBetSettingDatasKeyIsBetID; //來源為_xmlTargetBetSettingDatas

    private void initBetSettingDic()
    {
        _xmlBetSettingDatas = new List<cs_bet_setting_data_xml>();
        _xmlTargetBetSettingDatas = new List<cs_bet_setting_data_xml>();
        _xmlTargetBetSettingDatasKeyIsBet = new Dictionary<uint, cs_bet_setting_data_xml>();
        _xmlTargetBetSettingDatasKeyIsBetID = new Dictionary<int, cs_bet_setting_data_xml>();
    }

    public void loadBetSetting(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));//data
        foreach (XmlElement nodeTmp in nodeList)
        {
            // theme_list is read as an int array split on ','; bet is read as an unsigned value.
            cs_bet_setting_data_xml item = new cs_bet_setting_data_xml(
                    SafeGetXmlAttribute<int>(nodeTmp, "id", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "gameid", ','),
                    SafeGetXmlAttribute<int[]>(nodeTmp, "theme_list", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "bet_id", ','),
                    SafeGetXmlAttribute<uint>(nodeTmp, "bet", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "lv", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "viplv", ','),
                    SafeGetXmlAttribute<int>(nodeTmp, "condition", ',')
            );

            addBetSettingData(item);
        }
    }

    public void addBetSettingData(cs_bet_setting_data_xml data)
    {
        if (_xmlBetSettingDatas == null)
        {
            Debug.LogError("_xmlBetSettingDatas is null");
            return;
        }

        _xmlBetSettingDatas.Add(data);
    }

    public void clearBetSettingData()
    {
        _xmlBetSettingDatas.Clear();
        _xmlTargetBetSettingDatas.Clear();
        _xmlTargetBetSettingDatasKeyIsBet.Clear();
    }

    /// <summary>
    /// 點選開始遊戲的時候 會把最大的押注值存起來
    /// 一鍵購買會取用這個值當作購買的押注值
    /// </summary>
    /// <param name="bet"></param>
    public void setBuyPlayBet(uint bet)
    {
        // The stored bet stays on the instance until the next call; nothing here checks it against
        // the bet table.
        _buyPlayBet = bet;
    }

    public uint getBuyPlayBet()
    {
        return _buyPlayBet;
    }

    /// <summary>
    /// 用GM給的遊戲，取得該遊戲所有押注值
    /// </summary>
    /// <param name="GM_id"></param>
    public List<uint> getBetDataByGM(int targetGameID)
    {
        // Collects the bet of every row for the game across all themes, in table order. The same
        // bet appears more than once when several rows carry it, and the list is empty for an
        // unknown game.
        List<uint> result = new List<uint>();

        for (int i = 0; i < _xmlBetSettingDatas.Count; i++)
        {
            cs_bet_setting_data_xml betData = _xmlBetSettingDatas[i];

            if (betData.game_id == targetGameID)
            {
                result.Add(betData.bet);
            }
        }

        return result;
    }

    //for Tournament (Please Don't Use This Function!) Getter
    public List<cs_bet_setting_data_xml> GetBetSettingData(int gameID, int themeID)
    {
        updateTargetBetSettingDatas(gameID, themeID);

        // Returns a copy because _xmlTargetBetSettingDatas is rebuilt by every bet query; the copy
        // stays unchanged after later calls.
        return new List<cs_bet_setting_data_xml>(_xmlTargetBetSettingDatas);
    }

    public Dictionary<uint, cs_bet_setting_data_xml> getTargetBetSettingDatasKeyIsBet(int targetGameID, int themeID)
    {
        updateTargetBetSettingDatas(targetGameID, themeID);

        // The same dictionary instance is cleared and refilled on every call, so a reference
        // returned earlier shows only the latest game and theme queried. Two target rows with the
        // same bet make Add throw ArgumentException.
        _xmlTargetBetSettingDatasKeyIsBet.Clear();

        for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
            _xmlTargetBetSettingDatasKeyIsBet.Add(_xmlTargetBetSettingDatas[i].bet, _xmlTargetBetSettingDatas[i]);

        if (_xmlTargetBetSettingDatasKeyIsBet.Count == 0)
            Debug.LogError(string.Format("Get Target Bet Setting Data Error, GameID : {0}, ThemeID(SlotID) : {1}", targetGameID, themeID));

        return _xmlTargetBetSettingDatasKeyIsBet;
    }

    public Dictionary<int, cs_bet_setting_data_xml> getTargetBetSettingDatasKeyIsBetID(int targetGameID, int themeID)
    {
        updateTargetBetSettingDatas(targetGameID, themeID);

        // Rebuilt like the bet-keyed dictionary, but keyed by bet_id; two target rows with the
        // same bet_id throw ArgumentException.
        _xmlTargetBetSettingDatasKeyIsBetID.Clear();

        for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
            _xmlTargetBetSettingDatasKeyIsBetID.Add(_xmlTargetBetSettingDatas[i].bet_id, _xmlTargetBetSettingDatas[i]);

        if (_xmlTargetBetSettingDatasKeyIsBetID.Count == 0)
            Debug.LogError(string.Format("Get Target Bet Setting Data Error (Key Is BetID), GameID : {0}, ThemeID(SlotID) : {1}", targetGameID, themeID));

        return _xmlTargetBetSettingDatasKeyIsBetID;
    }

    //Update _xmlTargetBetSettingDatas
    private void updateTargetBetSettingDatas(int targetGameID, int themeID)
    {
        // The shared target list is emptied first, so each query starts fresh and leaves its
        // result there for the calling method to read.
        if (_xmlTargetBetSettingDatas.Count > 0)
            _xmlTargetBetSettingDatas.Clear();

        // A row is taken when its game matches and its theme_list contains themeID; it is added
        // once per matching entry. If no row names the theme, rows for the game whose theme_list
        // starts with 0 are used instead, and those need a non-empty theme_list. Example: with
        // game 5 rows {101,102} and {0}, query (5,102) yields the first row and (5,300) the
        // second.
        for (int i = 0; i < _xmlBetSettingDatas.Count; i++)
            if (_xmlBetSettingDatas[i].game_id == targetGameID)
                for (int j = 0; j < _xmlBetSettingDatas[i].theme_list.Length; j++)
                    if (_xmlBetSettingDatas[i].theme_list[j] == themeID)
                        _xmlTargetBetSettingDatas.Add(_xmlBetSettingDatas[i]);

        //If Can't Find Target Bet List, Use Default Bet List.
        if (_xmlTargetBetSettingDatas.Count == 0)
            for (int i = 0; i < _xmlBetSettingDatas.Count; i++)
                if (_xmlBetSettingDatas[i].game_id == targetGameID && _xmlBetSettingDatas[i].theme_list[0] == 0)
                    _xmlTargetBetSettingDatas.Add(_xmlBetSettingDatas[i]);
    }

    //安全押注值檢查，如果持有金額小於押注值乘以最大押注線的二十倍，友情提醒
    private bool checkSafeBettingStandard(uint betValue, int maxBetLine)
    {
        // Worked case: bet 100 and 25 lines give checkValue 2500. Money 50000 gives bettingLevel
        // 20 and returns true. Money 49999 gives 19, queues the message and returns false.
        int checkValue = maxBetLine * (int)betValue;
        int bettingLevel = (int)(cs_player_self_data.getInstance.full_show_info.money / checkValue);

        if (bettingLevel < 20)
        {
            ArrayList msglist = new ArrayList();
            msglist.Add((int)0);
            msglist.Add((int)2031);
            msglist.Add((bool)true);
            object[] extParam = new object[] { 20, betValue };    /////// 使用extParam帶入兩個參數
            msglist.Add(extParam);
            // The message is queued through the main instance's message manager under
            // MsgUniqueType.TOURNAMENT, and the method returns false right away.
            cs_main.getInstance.getCsMM.addMessage((int)1, msglist, MsgUniqueType.TOURNAMENT, null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 取得該等級押注值上限
    /// </summary>
    /// <param name="playerLevel"></param>
    /// <returns></returns>
    /// condition =
    ///    0: 與LV無關，可讓玩家取得該台押注值
    ///    1: LV升級時才給這台的押注值
    ///    2: 類似pokemon，只有一台給這個押注值，並不會因為升級而更換text
    /// lv = 要判斷的等級
    /// bet = 在條件達成後，可以玩的最大押注值
    public int getMaxLimitBet(int playerLevel, int gameID, int themeID)
    {
        // Rebuilds the target list for this game and theme, including the theme-0 fallback, before
        // scanning it.
        updateTargetBetSettingDatas(gameID, themeID);

        int bet = 0;
        for (int i = 0; i < _xmlTargetBetSettingDatas.Count; i++)
        {
            // Every row with lv at or below the player level overwrites bet, so the result is the
            // bet of the last qualifying row in table order; it is the highest unlocked bet only
            // when rows run by rising lv. Example: (lv 1, 100), (lv 5, 500), (lv 10, 1000) at
            // level 7 give 500. A level below every lv gives 0, and condition is not read.
            if (_xmlTargetBetSettingDatas[i].lv <= playerLevel)
                bet = (int)_xmlTargetBetSettingDatas[i].bet;
        }

        return bet;
    }

    /// <summary>
    /// 以等級為路線，到11級幾台，12級幾台..盯著表看量頭昏
    /// 還是以等級依序開放好了..
    /// </summary>
    private void generateEnterRouletteLimitForLevel()
    {
        // Level ids are taken to run from 1 to _xmlLevelDataDic.Count, since getLevelData is
        // called for each one. Every level row's game and limit arrays are read at indexes 0 to 3.
        int max_level = _xmlLevelDataDic.Count;
        // Level 1 is seeded with a limit of 1000 and the lock map with key 0 → level 0. Both use
        // Add, so running this again without emptying the two dictionaries throws
        // ArgumentException.
        _enterRouletteLimitDic.Add(1, 1000);
        _enterRouletteLockLVDic.Add(0, 0);
        int tmp_limit = _enterRouletteLimitDic[1];
        for (int lvIndex = 2; lvIndex <= max_level; lvIndex++)
        {
            cs_level_data_xml level_data = getLevelData(lvIndex);
            for (int index = 0; index < 4; index++)
            {
                // tmp_limit only rises and carries forward, so the per-level limit never
                // decreases. Each ROULETTE slot also records its level under the next sequential
                // key. Example: if only level 3 has ROULETTE with limit 5000, levels 2, 3, 4 get
                // 1000, 5000, 5000 and the lock map becomes {0:0, 1:3}. A level listing ROULETTE
                // in two slots is recorded twice.
                if (level_data.game[index] == (int)DYNAMIC_3D_MOOD_GAME_ID.ROULETTE)
                {
                    if (level_data.limit[index] > tmp_limit)
                        tmp_limit = level_data.limit[index];
                    _enterRouletteLockLVDic.Add(_enterRouletteLockLVDic.Count, lvIndex);
                }
            }
            _enterRouletteLimitDic.Add(lvIndex, tmp_limit);
        }

    }

    private void generateEnterBlackJackLimitForLevel()
    {
        int max_level = _xmlLevelDataDic.Count;

        // Uses the same derivation as the roulette method, but for slots equal to HI_BILLIARD,
        // starting from 10000 at level 1 and filling _enterBlackJackLimitDic and
        // _enterBlackJackLockLVDic.
        _enterBlackJackLimitDic.Add(1, 10000);
        _enterBlackJackLockLVDic.Add(0, 0);

        int tmp_limit = _enterBlackJackLimitDic[1];
        for (int lvIndex = 2; lvIndex <= max_level; lvIndex++)
        {
            cs_level_data_xml level_data = getLevelData(lvIndex);
            for (int index = 0; index < 4; index++)
            {
                if (level_data.game[index] == (int)DYNAMIC_3D_MOOD_GAME_ID.HI_BILLIARD)
                {
                    if (level_data.limit[index] > tmp_limit)
                        tmp_limit = level_data.limit[index];
                    _enterBlackJackLockLVDic.Add(_enterBlackJackLockLVDic.Count, lvIndex);
                }
            }
            _enterBlackJackLimitDic.Add(lvIndex, tmp_limit);
        }
    }


    //------------------------------------------------------------------------
    //幸運轉輪
    /// <summary>
    /// 幸運轉輪獎勵列表
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, cs_wheelreward_xml> _xmlWheelRewardDic;

    private void initWheelReward()
    {
        _xmlWheelRewardDic = new Dictionary<int, cs_wheelreward_xml>();
    }

    public void loadWheelReward(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList nodeList = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));//data
        foreach (XmlElement nodeTmp in nodeList)
        {
            cs_wheelreward_xml wheelreward = new cs_wheelreward_xml(
                SafeGetXmlAttribute<int>(nodeTmp, "Id", ','),
                SafeGetXmlAttribute<int>(nodeTmp, "Type", ','),
                SafeGetXmlAttribute<int>(nodeTmp, "Name", ','),
                SafeGetXmlAttribute<string>(nodeTmp, "Image_name", ',')
                );
            // Keyed by the Type attribute, not Id, so two rows with the same Type throw
            // ArgumentException. Attribute names in this table start with capitals, unlike the
            // other tables.
            _xmlWheelRewardDic.Add(wheelreward.type, wheelreward);
        }
    }

    public void clearWheelReward()
    {
        // There is no null check, so initWheelReward must have run before clearing.
        _xmlWheelRewardDic.Clear();
    }

    /// <summary>
    /// 取得Type Class
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public cs_wheelreward_xml getWheelReward(int type)
    {
        // Returns null for a type that was not loaded; initWheelReward must have run, since the
        // dictionary is used without a null check.
        if (_xmlWheelRewardDic.ContainsKey(type))
            return _xmlWheelRewardDic[type];
        return null;
    }
}
