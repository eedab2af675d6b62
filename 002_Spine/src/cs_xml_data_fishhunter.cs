/*
 * Loads four tables for the fish hunter game from XML into separate dictionaries keyed by row id:
 * machine settings, fish types, forts and skills. initFishHunterDic creates all four and must run
 * before any load. Each load reads every /data/row, builds one record per row and hands it to a
 * private add method. The get methods look up one table by id and return null, with a warning,
 * when the id is missing. The fort table also yields lists of all fort ids and bets, and
 * clearFishHunterData empties all four tables together.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    //初始化
    private void initFishHunterDic()
    {
        _xmlFishHunter_Dic = new Dictionary<int, cs_fishhunter_data_xml>();
        _xmlFishHunter_FishDic = new Dictionary<int, cs_fishhunter_fish_data_xml>();
        _xmlFishHunter_FortDic = new Dictionary<int, cs_fishhunter_fort_data_xml>();
        _xmlFishHunter_SkillDic = new Dictionary<int, cs_fishhunter_skill_data_xml>();
    }

    //載入魚機設定值
    public void loadFishHunter(string xml)
    {
        // Each load parses its own XML string before selecting rows, so the four tables can be
        // loaded in any order once the dictionaries exist.
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_fishhunter_data_xml setting_data = new cs_fishhunter_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<string>(element, "name", ','),
                SafeGetXmlAttribute<int>(element, "icon_id", ','),
                SafeGetXmlAttribute<int>(element, "lv", ','),
                SafeGetXmlAttribute<int>(element, "viplv", ','),
               
                SafeGetXmlAttribute<int>(element, "tournament_switch", ','),
                SafeGetXmlAttribute<int>(element, "tournament_id", ','),
                SafeGetXmlAttribute<int>(element, "rulepage", ','),
                SafeGetXmlAttribute<int>(element, "bigwin", ',')
                );
            // One record is added per row, in file order.
            addFishHunterData(setting_data);
        } 
    }

    //內部使用列表加入資料
    private void addFishHunterData(cs_fishhunter_data_xml data)
    {
        if (_xmlFishHunter_FishDic == null)
        {
            Debug.LogError("_xmlFishHunter_Dic is null");
            return;
        }
        // Dictionary.Add throws on a repeated machine id, so the load stops at that row and later
        // rows are not added.
        _xmlFishHunter_Dic.Add(data.getId, data);
    }

    //取得FishHunter的列表
    //利用FishHunterID取得設定檔
    public cs_fishhunter_data_xml getFishHunterData(int ID)
    {
        if (_xmlFishHunter_Dic == null)
        {
            Debug.LogError("_xmlFishHunter_Dic is null");
            return null;
        }
        //找尋ID是否存在
        if (_xmlFishHunter_Dic.ContainsKey(ID))
        {
            return _xmlFishHunter_Dic[ID];
        }
        // A missing id logs a warning and returns null rather than throwing, so callers must check
        // for null.
        Debug.LogWarning("_xmlFishHunter_Dic not include the data, id = " + ID);
        return null;
    }

    //載入魚類型設定值
    public void loadFishHunterFish(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_fishhunter_fish_data_xml setting_data = new cs_fishhunter_fish_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "naem_id", ','),
                SafeGetXmlAttribute<int>(element, "speed", ','),
                SafeGetXmlAttribute<int>(element, "order", ','),
                SafeGetXmlAttribute<string>(element, "born_direction", ','),
                SafeGetXmlAttribute<int>(element, "rotate", ','),
                SafeGetXmlAttribute<int>(element, "fishsize", ','),
                SafeGetXmlAttribute<int>(element, "boss_min_life", ','),
                SafeGetXmlAttribute<int>(element, "bet", ','),
                SafeGetXmlAttribute<int>(element, "min_win", ','),
                SafeGetXmlAttribute<int>(element, "max_win", ',')                
                );
            // Fish records go into the fish dictionary, keyed by their own id.
            addFishData(setting_data);
        }
    }

    //內部使用列表加入資料
    private void addFishData(cs_fishhunter_fish_data_xml data)
    {
        if (_xmlFishHunter_FishDic == null)
        {
            Debug.LogError("_xmlMJBingoIDList is null");
            return;
        }
        // Repeated fish ids make Dictionary.Add throw, stopping the fish load at that row.
        _xmlFishHunter_FishDic.Add(data.getId, data);
    }

    //取得Fish的列表
    //利用FishID取得設定檔
    public cs_fishhunter_fish_data_xml getFishData(int FishID)
    {
        if (_xmlFishHunter_FishDic == null)
        {
            Debug.LogError("_xmlMJBingoIDList is null");
            return null;
        }
        //找尋FishID是否存在
        if (_xmlFishHunter_FishDic.ContainsKey(FishID))
        {
            return _xmlFishHunter_FishDic[FishID];
        }
        Debug.LogWarning("_xmlMJBingoIDList not include the data, id = " + FishID);
        return null;
    }

    //實際上他回傳的一個魚類系統中含的總數量。初始時使用。
    public int getFishNumber()
    {
        // Returns the largest fish id, not a count. For example, ids 1, 2 and 5 give 5, and an
        // empty table gives 0. Because the search starts at 0, negative ids never raise the
        // result.
        int FishNumber = 0;
        foreach(KeyValuePair<int, cs_fishhunter_fish_data_xml> FishData in _xmlFishHunter_FishDic)
        {
            if(FishData.Value.getId > FishNumber)
            {
                FishNumber = FishData.Value.getId;
            }
        }
        return FishNumber;
    }

    //載入玩家砲台＆技能值
    public void loadFishHunterFort(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            // The bet attribute is read as an int and cast to uint for the fort record.
            // getAllFishHunterBet later returns these uint values.
            cs_fishhunter_fort_data_xml setting_data = new cs_fishhunter_fort_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                (uint)SafeGetXmlAttribute<int>(element, "bet", ','),
                SafeGetXmlAttribute<int>(element, "interval", ','),
                SafeGetXmlAttribute<int>(element, "bet_icon", ','),
                SafeGetXmlAttribute<int>(element, "lv", ','),
                SafeGetXmlAttribute<int>(element, "viplv", ','),
                SafeGetXmlAttribute<int>(element, "condition", ',')
                );
            // Fort records go into the fort dictionary, which the two list methods below read.
            addFortData(setting_data);
        }
    }

    //內部使用列表加入資料
    private void addFortData(cs_fishhunter_fort_data_xml data)
    {
        if (_xmlFishHunter_FortDic == null)
        {
            Debug.LogError("_xmlFishHunter_FortDic is null");
            return;
        }
        // Keyed by fort id; these keys are what getAllFishHunterBetID returns.
        _xmlFishHunter_FortDic.Add(data.getId, data);
    }

    //取得Fort的列表
    //利用FortID取得設定檔
    public cs_fishhunter_fort_data_xml getFortData(int FortID)
    {
        if (_xmlFishHunter_FortDic == null)
        {
            Debug.LogError("_xmlFishHunter_FortDic is null");
            return null;
        }
        //找尋FortID是否存在
        if (_xmlFishHunter_FortDic.ContainsKey(FortID))
        {
            return _xmlFishHunter_FortDic[FortID];
        }
        // An unknown fort id logs a warning and returns null.
        Debug.LogWarning("_xmlFishHunter_FortDic not include the data, id = " + FortID);
        return null;
    }

    //跟換砲台時必須要取得所有砲台ＩＤ列表＆呼叫函數
    public List<int> getAllFishHunterBetID()
    {
        // Builds a new list of every fort id on each call, in dictionary enumeration order with no
        // sort. An empty table gives an empty list.
        List<int> Temp = new List<int>();
        foreach (KeyValuePair<int, cs_fishhunter_fort_data_xml> FortData in _xmlFishHunter_FortDic)
        {
            Temp.Add(FortData.Key);
        }
        return Temp;
    }

    public List<uint> getAllFishHunterBet()
    {
        // Builds a new list of every fort's bet, enumerating the same dictionary as the id list
        // above. An empty table gives an empty list.
        List<uint> Temp = new List<uint>();
        foreach (KeyValuePair<int, cs_fishhunter_fort_data_xml> FortData in _xmlFishHunter_FortDic)
        {
            Temp.Add(FortData.Value.getBet);
        }
        return Temp;
    }

    //載入玩家技能設定值
    public void loadFishHunterSkill(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_fishhunter_skill_data_xml setting_data = new cs_fishhunter_skill_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "lv", ','),
                SafeGetXmlAttribute<int>(element, "viplv", ','),
                SafeGetXmlAttribute<int>(element, "cdtime", ','),
                SafeGetXmlAttribute<int>(element, "skilltime", ',')
                );
            // Skill records go into the skill dictionary, keyed by their own id.
            addFishHunterSkillData(setting_data);
        }
    }

    //內部使用列表加入資料
    private void addFishHunterSkillData(cs_fishhunter_skill_data_xml data)
    {
        if (_xmlFishHunter_SkillDic == null)
        {
            Debug.LogError("_xmlFishHunter_SkillDic is null");
            return;
        }
        // Repeated skill ids make Dictionary.Add throw, stopping the skill load at that row.
        _xmlFishHunter_SkillDic.Add(data.getId, data);
    }

    //取得Skill的列表
    //利用SkillID取得設定檔
    public cs_fishhunter_skill_data_xml getFishHunterSkillData(int SkillID)
    {
        if (_xmlFishHunter_SkillDic == null)
        {
            Debug.LogError("_xmlFishHunter_SkillDic is null");
            return null;
        }
        //找尋SkillID是否存在
        if (_xmlFishHunter_SkillDic.ContainsKey(SkillID))
        {
            return _xmlFishHunter_SkillDic[SkillID];
        }
        // An unknown skill id logs a warning and returns null.
        Debug.LogWarning("_xmlMJBingoIDList not include the data, id = " + SkillID);
        return null;
    }

    //清除FisHunter的列表
    public void clearFishHunterData()
    {
        // All four dictionaries are checked before any is cleared. If one is null the method
        // returns early, so none of the tables is left half cleared.
        if (_xmlFishHunter_Dic == null)
        {
            Debug.LogError("_xmlFishHunter_Dic is null");
            return;
        }

        if (_xmlFishHunter_FishDic == null)
        {
            Debug.LogError("_xmlFishHunter_FishDic is null");
            return;
        }

        if (_xmlFishHunter_FortDic == null)
        {
            Debug.LogError("_xmlFishHunter_FortDic is null");
            return;
        }

        if (_xmlFishHunter_SkillDic == null)
        {
            Debug.LogError("_xmlFishHunter_SkillDic is null");
            return;
        }

        _xmlFishHunter_Dic.Clear();
        _xmlFishHunter_FishDic.Clear();
        _xmlFishHunter_FortDic.Clear();
        _xmlFishHunter_SkillDic.Clear();
    }
}
