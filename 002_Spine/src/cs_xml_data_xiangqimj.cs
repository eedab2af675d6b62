/*
 * Loads the XiangqiMJ table from XML into a dictionary keyed by id, plus a list of the same ids in
 * file order. initXiangqiMJDic creates both and must run before loading. getXiangqiMJData returns
 * null with a warning for unknown ids, and clearXiangqiMJData empties both containers together.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void initXiangqiMJDic()
    {
        _xmlXiangqiMJDic = new Dictionary<int, cs_xiangqi_mj_data_xml>();
        _xmlXiangqiMJIDList = new List<int>();
    }

    public void loadXiangqiMJ(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_xiangqi_mj_data_xml setting_data = new cs_xiangqi_mj_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "name_id", ','),
                SafeGetXmlAttribute<int>(element, "order", ','),
                SafeGetXmlAttribute<int>(element, "lv", ','),
                SafeGetXmlAttribute<int>(element, "viplv", ','),
                SafeGetXmlAttribute<int>(element, "bigwin_mul_copper", ','),
                SafeGetXmlAttribute<int>(element, "bigwin_mul_silver", ','),
                SafeGetXmlAttribute<int>(element, "tournament_switch", ','),
                SafeGetXmlAttribute<int>(element, "tournament_id", ',')
                );
            // Every row goes through addXiangqiMJData so the dictionary and the id list are filled
            // together.
            addXiangqiMJData(setting_data);
        }
    }

    //內部使用列表加入資料
    private void addXiangqiMJData(cs_xiangqi_mj_data_xml data)
    {
        if (_xmlXiangqiMJDic == null)
        {
            Debug.LogError("_xmlXiangqiMJDic is null");
            return;
        }
        // Dictionary.Add throws on a repeated id before the list is updated, so the list never
        // holds an id that the dictionary lacks.
        _xmlXiangqiMJDic.Add(data.getId, data);
        // The list records ids in file order, which the dictionary does not promise.
        _xmlXiangqiMJIDList.Add(data.getId);
    }

    //取得XiangqiMJ的列表
    //利用XiangqiMJID取得設定檔
    public cs_xiangqi_mj_data_xml getXiangqiMJData(int XiangqiMJID)
    {
        if (_xmlXiangqiMJDic == null)
        {
            Debug.LogError("_xmlXiangqiMJIDList is null");
            return null;
        }
        //找尋XiangqiMJID是否存在
        if (_xmlXiangqiMJDic.ContainsKey(XiangqiMJID))
        {
            return _xmlXiangqiMJDic[XiangqiMJID];
        }
        // An unknown id logs a warning and returns null, so callers must check the result.
        Debug.LogWarning("_xmlXiangqiMJIDList not include the data, id = " + XiangqiMJID);
        return null;
    }
    //清除XiangqiMJ的列表
    public void clearXiangqiMJData()
    {
        // Both containers are checked before either is cleared, so if one is null, neither is
        // emptied.
        if (_xmlXiangqiMJDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return;
        }

        if (_xmlXiangqiMJIDList == null)
        {
            Debug.LogError("_order_to_scratchID is null");
            return;
        }

        _xmlXiangqiMJDic.Clear();
        _xmlXiangqiMJIDList.Clear();
    }
}
