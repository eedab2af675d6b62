/*
 * Loads the MJBingo table from XML into a dictionary keyed by id, plus a list of the same ids in
 * file order. initMJBingoDic creates both and must run before loading. getMJBingoData returns null
 * with a warning for unknown ids, and clearMJBingoData empties both containers together.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void initMJBingoDic()
    {
        _xmlMJBingoDic = new Dictionary<int, cs_mjbingo_data_xml>();
        _xmlMJBingoIDList = new List<int>();
    }

    public void loadMJBingo(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_mjbingo_data_xml setting_data = new cs_mjbingo_data_xml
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
            // Every row goes through addMJBingoData so the dictionary and the id list are filled
            // together.
            addMJBingoData(setting_data);
        }
    }

    //內部使用列表加入資料
    private void addMJBingoData(cs_mjbingo_data_xml data)
    {
        if (_xmlMJBingoDic == null)
        {
            Debug.LogError("_xmlMJBingoIDList is null");
            return;
        }
        // Dictionary.Add throws on a repeated id before the list is touched, so the id list and
        // the dictionary keep the same ids.
        _xmlMJBingoDic.Add(data.getId, data);
        // The list keeps file order, which the dictionary does not promise.
        _xmlMJBingoIDList.Add(data.getId);
    }

    //取得MJBingo的列表
    //利用mjbingo id取得設定檔
    public cs_mjbingo_data_xml getMJBingoData(int mjbingo_id)
    {
        if (_xmlMJBingoDic == null)
        {
            Debug.LogError("_xmlMJBingoIDList is null");
            return null;
        }
        //找尋mjbingo_id是否存在
        if (_xmlMJBingoDic.ContainsKey(mjbingo_id))
        {
            return _xmlMJBingoDic[mjbingo_id];
        }
        // An unknown id logs a warning and returns null.
        Debug.LogWarning("_xmlMJBingoIDList not include the data, id = " + mjbingo_id);
        return null;
    }
    //清除MJBingo的列表
    public void clearMJBingoData()
    {
        // Both containers are checked before either is cleared, so if one is null, neither is
        // emptied.
        if (_xmlMJBingoDic == null)
        {
            Debug.LogError("_xmlScratchList is null");
            return;
        }

        if (_xmlMJBingoIDList == null)
        {
            Debug.LogError("_order_to_scratchID is null");
            return;
        }

        _xmlMJBingoDic.Clear();
        _xmlMJBingoIDList.Clear();
    }
}
