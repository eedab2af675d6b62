/*
 * Loads the discount purchase table from XML into a dictionary keyed by row id, and offers lookup
 * by id and clearing. InitDiscountPurchaseDic must run first. While the dictionary is null, every
 * other method logs an error and either does nothing or returns null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void InitDiscountPurchaseDic()
    {
        _xmlDiscountPurchaseDic = new Dictionary<int, cs_discount_purchase_xml>();
    }

    public void LoadDiscountPurchase(string xml)
    {
        initXmlDoc(xml, true);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(String.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            // The item list is read through SafeGetXmlResources with an attribute-name pattern and
            // a value pattern. Common resources, by contrast, use one fixed attribute name.
            cs_discount_purchase_xml data = new cs_discount_purchase_xml
                (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "type", ','),
                SafeGetXmlAttribute<int>(element, "type_var", ','),
                SafeGetXmlAttribute<string>(element, "ad_name", ','),
                SafeGetXmlAttribute<int>(element, "name_id", ','),
                SafeGetXmlAttribute<int>(element, "payitem", ','),
                SafeGetXmlAttribute<int>(element, "order", ','),
                SafeGetXmlResources(element, "item{0}", "{0}_var{1}")
                );
            AddDiscountPurchaseData(data);
        }
    }

    private void AddDiscountPurchaseData(cs_discount_purchase_xml data)
    {
        if (_xmlDiscountPurchaseDic == null)
        {
            Debug.LogError("_xmlDiscountPurchaseDic is null");
            return;
        }
        // A repeated id makes Dictionary.Add throw, stopping the load at that row.
        _xmlDiscountPurchaseDic.Add(data.Id, data);
    }

    public cs_discount_purchase_xml GetDiscountPurchaseData(int id)
    {
        if (_xmlDiscountPurchaseDic == null)
        {
            Debug.LogError("_xmlDiscountPurchaseDic is null");
            return null;
        }
        if (_xmlDiscountPurchaseDic.ContainsKey(id))
        {
            return _xmlDiscountPurchaseDic[id];
        }
        // An unknown id logs a warning and returns null, so callers must check the result.
        Debug.LogWarning("_xmlDiscountPurchaseDic not include the data, id = " + id);
        return null;
    }

    public void ClearDiscountPurchaseData()
    {
        if (_xmlDiscountPurchaseDic == null)
        {
            Debug.LogError("_xmlDiscountPurchaseDic is null");
            return;
        }
        _xmlDiscountPurchaseDic.Clear();
    }
}
