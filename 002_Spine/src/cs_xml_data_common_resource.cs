/*
 * Loads the common resource table. Each XML row becomes an id plus one resource, read through
 * SafeGetXmlResource with the item attribute and the name pattern shown. Records are stored in a
 * dictionary that InitCommonResourceDic must create first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void InitCommonResourceDic()
    {
        _xmlCommonResourceDatas = new Dictionary<int, cs_common_resource_data_xml>();
    }

    public void LoadCommonResource(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(String.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_common_resource_data_xml data = new cs_common_resource_data_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlResource(element, "item", "{0}_var{1}")
                );
            AddCommonResourceData(data.Id, data);
        }
    }

    public void AddCommonResourceData(int id, cs_common_resource_data_xml data)
    {
        if (_xmlCommonResourceDatas == null)
        {
            Debug.LogError("_xmlCommonResourceDatas is null");
            return;
        }
        // Dictionary.Add throws on a repeated id. Ids must therefore be unique across the table
        // and across any direct callers of this public method.
        _xmlCommonResourceDatas.Add(id, data);
    }
}
