using System.Collections.Generic;
using UnityEngine;

public partial class cs_xml_data
{
    /// <summary>
    /// Ids of the lobby table rows (loadLobby), in the order the file lists them.
    /// </summary>
    public List<int> XmlLobbyMachineList
    {
        get { return new List<int>(_xmlLobbyDataDic.Keys); }
    }

    public cs_lobby_data_xml getLobbyData(int id)
    {
        if (_xmlLobbyDataDic == null)
        {
            Debug.LogError("_xmlLobbyDataDic is null");
            return null;
        }
        else if (!_xmlLobbyDataDic.ContainsKey(id))
        {
            if (GameConfig.DEBUG) Debug.LogError(string.Format("_xmlLobbyDataDic unknow key {0}", id));
            return null;
        }
        return _xmlLobbyDataDic[id];
    }

    /// <summary>
    /// Id of the lobby row whose order (sort id) is sort_id; -1 when no row has it.
    /// </summary>
    public int SortIDgetID(int sort_id)
    {
        foreach (KeyValuePair<int, cs_lobby_data_xml> item in _xmlLobbyDataDic)
        {
            if (item.Value.getSort_id == sort_id)
                return item.Key;
        }
        return -1;
    }
}
