/*
 * Loads two lucky box tables from XML: box settings keyed by id, each with a title id, and box
 * levels keyed by level, each carrying six reward slots. initLuckyBox creates both dictionaries
 * and must run before either load. getLuckyBox and getLuckyBoxSetting return null for unknown keys
 * without logging, and clearLuckyBox empties both tables.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    private void initLuckyBox() {
        _xmlLuckyBoxSettingDic = new Dictionary<int, cs_luckyboxsetting_data_xml>();
        _xmlLuckyBoxDic = new Dictionary<int, cs_luckybox_data_xml>();
    }

    public void loadLuckyBoxSetting(string xml) {
        initXmlDoc (xml,false);

        {
            XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

            foreach (XmlElement element in data_nodes)
            {
                cs_luckyboxsetting_data_xml create_setting = new cs_luckyboxsetting_data_xml (
                    SafeGetXmlAttribute<int>(element, "id",','),
                    SafeGetXmlAttribute<int>(element, "title_id",',')
                );
                // Repeated setting ids make Dictionary.Add throw, stopping the load at that row.
                _xmlLuckyBoxSettingDic.Add(create_setting.ID, create_setting);
            }
        }
    }

    public void loadLuckyBox(string xml)
    {
        initXmlDoc(xml,false);
        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));
        foreach (XmlElement element in data_nodes)
        {
            // The level row holds its thresholds: need_point and total_bet_limit are read as long,
            // big_win_count as int.
            cs_luckybox_data_xml data = new cs_luckybox_data_xml
            (
                SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "name_id", ','),
                SafeGetXmlAttribute<int>(element, "level", ','),
                SafeGetXmlAttribute<long>(element, "need_point", ','),
                SafeGetXmlAttribute<int>(element, "big_win_count", ','),
                SafeGetXmlAttribute<long>(element, "total_bet_limit", ',')  
            );
            // Keyed by box level, not row id, so two rows with the same level make Dictionary.Add
            // throw. getLuckyBox is queried by this level.
            _xmlLuckyBoxDic.Add(data.getBoxLv, data);

            {
                // There are six reward slots. Slot j reads the item, count and icon attributes
                // with suffix j+1, so j = 0 reads item1, count1 and icon1, and j = 5 reads item6,
                // count6 and icon6.
                int bonus_item_count = 6;
                int[] bonus_prize_items_type = new int[bonus_item_count];
                long[] bonus_prize_items_amount = new long[bonus_item_count];
                string[] bonus_prize_items_path = new string[bonus_item_count];
                for(int j=0;j<bonus_item_count;j++)
                {
                    string bonus_prize_item_type_attr = "item" + (j+1).ToString();
                    string bonus_prize_item_amount_attr = "count" + (j+1).ToString();
                    string bonus_prize_item_path_attr = "icon" + (j+1).ToString();

                    bonus_prize_items_type[j] = SafeGetXmlAttribute<int>(element, bonus_prize_item_type_attr, ',');
                    // Amounts are read as long while item types stay int.
                    bonus_prize_items_amount[j] = SafeGetXmlAttribute<long>(element, bonus_prize_item_amount_attr, ',');
                    bonus_prize_items_path[j] = SafeGetXmlAttribute<string>(element, bonus_prize_item_path_attr, ',');
                }
                // Passes the six slots to initParm as type, amount and icon triples in slot order
                // 1 to 6.
                data.initParm(bonus_prize_items_type[0],bonus_prize_items_amount[0],bonus_prize_items_path[0],
                    bonus_prize_items_type[1],bonus_prize_items_amount[1],bonus_prize_items_path[1],
                    bonus_prize_items_type[2],bonus_prize_items_amount[2],bonus_prize_items_path[2],
                    bonus_prize_items_type[3],bonus_prize_items_amount[3],bonus_prize_items_path[3],
                    bonus_prize_items_type[4],bonus_prize_items_amount[4],bonus_prize_items_path[4],
                    bonus_prize_items_type[5],bonus_prize_items_amount[5],bonus_prize_items_path[5]);
            }
        }
    }

    public void clearLuckyBox(){
        _xmlLuckyBoxSettingDic.Clear ();
        _xmlLuckyBoxDic.Clear();
    }

    public cs_luckybox_data_xml getLuckyBox(int boxLv)
    {
        if (_xmlLuckyBoxDic.ContainsKey (boxLv)) {
            return _xmlLuckyBoxDic [boxLv];
        } else {
            return null;
        }
    }

    public cs_luckyboxsetting_data_xml getLuckyBoxSetting(int boxId){

        if (_xmlLuckyBoxSettingDic.ContainsKey (boxId)) {
            return _xmlLuckyBoxSettingDic [boxId];
        } else {
            return null;
        }

    }

}
