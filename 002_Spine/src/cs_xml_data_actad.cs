/*
 * Loads the activity and ad table from XML rows into a dictionary keyed by id. It also feeds the
 * static ActivityData store with side-bar entries and with ads that have no id. loadActivityAD
 * calls ActivityData's side-bar and only-ad init methods first, then reads every /data/row.
 * Afterwards getActDataFormID looks up a row by id and GetAdShowList filters rows by ad state.
 * initActivityAD creates the dictionary, so it must run before any load. clearActivityAD empties
 * only that dictionary.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void initActivityAD() {
        _xmlActAndADDic = new Dictionary<int, ActivityDataXml>();
    }

    public void loadActivityAD(string xml) {
        initXmlDoc (xml, false);
        ActivityData.initXmlSideBarData ();
        ActivityData.initOnlyADData ();
        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));
        // Counts rows whose id is 0, so each one gets a synthetic id of 10000 plus its position
        // among those rows; the counter starts again at 10000 on every call.
        int onlyADCount = 0;
        foreach (XmlElement element in data_nodes)
        {
            ActivityDataXml setting = new ActivityDataXml (
                SafeGetXmlAttribute<int>(element, "id",','),
                SafeGetXmlAttribute<int>(element, "side_category",','),
                SafeGetXmlAttribute<int>(element, "side_category_type",','),
                SafeGetXmlAttribute<int>(element, "side_sort",','),
                SafeGetXmlAttribute<int>(element, "side_category_select_state",','),
                SafeGetXmlAttribute<int>(element, "side_icon",','),
                SafeGetXmlAttribute<string>(element, "page_name1",','),
                SafeGetXmlAttribute<string>(element, "page_name2",','),
                SafeGetXmlAttribute<string>(element, "page_name3",','),
                SafeGetXmlAttribute<int>(element, "param_1",','),
                SafeGetXmlAttribute<int>(element, "param_2",','),
                SafeGetXmlAttribute<int>(element, "param_3",','),
                SafeGetXmlAttribute<int>(element, "param_4",','),
                SafeGetXmlAttribute<int>(element, "param_5",','),
                SafeGetXmlAttribute<int>(element, "preload_state",','),
                SafeGetXmlAttribute<int>(element, "display_area",','),
                SafeGetXmlAttribute<int>(element, "ad_state",','),
                SafeGetXmlAttribute<int>(element, "ad_type",','),
                SafeGetXmlAttribute<int>(element, "ad_sort",','),
                SafeGetXmlAttribute<string>(element, "ad_name",','),
                SafeGetXmlAttribute<string>(element, "ad_icons_name",','),
                SafeGetXmlAttribute<int>(element, "min_lv",','),
                SafeGetXmlAttribute<int>(element, "max_lv",','),
                SafeGetXmlAttribute<string>(element, "ad_show_area",','),
                SafeGetXmlAttribute<int>(element, "application",','),
                SafeGetXmlAttribute<int>(element, "login_type",','));

            // A row with id 0 is an ad only. With two such rows, the first becomes 10000 and the
            // second 10001, and both go to ActivityData. They never enter the dictionary, so
            // getActDataFormID and GetAdShowList cannot see them.
            if (setting.getID == 0) {
                setting.OnOnlyADChangeID (10000 + onlyADCount);
                onlyADCount++;
                ActivityData.AddOnlyADData (setting);
                continue;
            }

            // For a repeated id the first row is kept in the dictionary. Later rows with that id
            // are not stored there, but they still reach the side-bar step below.
            if (!_xmlActAndADDic.ContainsKey (setting.getID)) {
                _xmlActAndADDic.Add(setting.getID, setting);
            }
            // A side category of 0 means the row adds no side-bar entry.
            if (setting.getSideCategory != 0) {
                ActivityData.AddSideBarData (
                    new SideBarObject (setting.getID, 
                                       setting.getSideCategory, 
                                       setting.getSideCategoryType,
                                       setting.getSideSort,
                                       setting.getSideCategorySelectState,
                                       setting.getSideIcon));
            }
        }//foreach
    }

    public ActivityDataXml getActDataFormID(int id){

        if (_xmlActAndADDic.ContainsKey (id)) {
            return _xmlActAndADDic [id];
        } else {
            return null;
        }

    }

    public void clearActivityAD(){
        _xmlActAndADDic.Clear ();
    }

    public List<ActivityDataXml> GetAdShowList()
    {
        List<ActivityDataXml> buffer = new List<ActivityDataXml>();
        // Keeps only rows whose ad state is exactly 1. It builds a new list on each call, in
        // dictionary enumeration order with no sort.
        foreach (KeyValuePair<int, ActivityDataXml> ad in _xmlActAndADDic)
        {
            if (ad.Value.getADState == 1)
            {
                buffer.Add(ad.Value);
            }
        }
        return buffer;
    }
}
