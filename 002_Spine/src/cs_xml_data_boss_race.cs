/*
 * Holds three boss tables loaded from XML: session settings keyed by session id, animation
 * settings keyed by boss id, and a list of overall ranking prizes in file order. Each init method
 * creates its container and must run before that table's load, get and clear methods. The prize
 * methods log an error instead of failing when their list is null. getBossAllList turns the
 * session settings into the sessions starting within the next twelve hours, sorted soonest first.
 * It uses a shared list that clearBossAnimSettingDic also empties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class cs_xml_data
{
    //Boss 設定區塊 boss_setting
    private void initBossSettingDic() {
        _xmlBossSettingDic = new Dictionary<int, cs_boss_setting_data_xml> ();
        _bossTimeList = new List<BossStartTime> ();
    }

    public void loadBossSetting(string xml) {
        initXmlDoc(xml,false);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_boss_setting_data_xml setting = new cs_boss_setting_data_xml (
                SafeGetXmlAttribute<int>(element, "id",','),
                SafeGetXmlAttribute<int>(element, "boss_id",','),
                SafeGetXmlAttribute<int>(element, "boss_name_id",','),
                SafeGetXmlAttribute<int>(element, "slots_id",','),
                SafeGetXmlAttribute<long>(element, "prize",','),
                SafeGetXmlAttribute<int>(element, "total_prize",','),
                SafeGetXmlAttribute<int>(element, "total_heart",','),
                SafeGetXmlAttribute<int>(element, "start_week_day",','),
                SafeGetXmlAttribute<int>(element, "start_time_hour",','),
                SafeGetXmlAttribute<int>(element, "start_time_min",','),
                SafeGetXmlAttribute<int>(element, "time_alive_min",',')
            );
            // Keyed by session id. Dictionary.Add throws on a repeated session id, so the load
            // stops at that row.
            _xmlBossSettingDic.Add(setting.getSessionId,setting);
        }
    }

    public void clearBossSettingDic(){
        _xmlBossSettingDic.Clear();
    }

    public cs_boss_setting_data_xml getBossSetting(int sessionId){
        if (_xmlBossSettingDic.ContainsKey (sessionId)) {
            return _xmlBossSettingDic [sessionId];
        }
        return null;
    }
        
    /// <summary>
    /// Works in seconds since the start of the week. For example, weekDay 6 at 20:00:00 gives
    /// 6*86400 + 72000 = 590400.
    /// </summary>
    public List<BossStartTime> getBossAllList(int weekDay,int weekHour,int weekMin,int weekSecond){
        // The same list instance is cleared and refilled on every call, so a list returned by an
        // earlier call changes as well.
        _bossTimeList.Clear ();
        cs_boss_setting_data_xml thisData;
        foreach (KeyValuePair<int, cs_boss_setting_data_xml> setting in _xmlBossSettingDic) {
            thisData = _xmlBossSettingDic [setting.Key];
            int currectSec = weekDay * 86400 + weekHour * 3600 + weekMin * 60 + weekSecond;

            //可設定開始日為0 與 7 ,提高易讀性
            int setStartWeekDay = thisData.getStartWeekDay % 7;
            // A start day of 7 and a start day of 0 both reduce to 0. When today is day 6, day 0
            // is moved to 7 so that next week's session counts as ahead. Example: start day 0 at
            // 02:00 becomes 7*86400 + 7200 = 612000. Measured from 590400 that leaves 21600
            // seconds (six hours), which passes the window check below. Without the move it would
            // be 7200 and fall in the past.
            if (weekDay == 6 && setStartWeekDay == 0)
            {
                setStartWeekDay = 7;
            }
            int second = setStartWeekDay * 86400 + thisData.getStartTimeHour * 3600 + thisData.getStartTimeMin * 60;
            int timeLeft = second - currectSec;
            // Keeps only sessions still ahead and at most 12*60*60 = 43200 seconds away. A session
            // starting exactly now (timeLeft 0) or already started is left out.
            if (timeLeft > 0 && timeLeft <= 12*60*60) {
                _bossTimeList.Add(new BossStartTime(thisData.getSessionId, timeLeft));
            }
        }
        //時間排序
        _bossTimeList.Sort (delegate(BossStartTime x, BossStartTime y) {
            // Ascending by seconds left, so the nearest session comes first.
            return x.Time.CompareTo(y.Time);
        });
        return _bossTimeList;
    }

    //Boss 動畫設定區塊 boss_anim
    private void initBossAnimDic() {
        _xmlBossAnimSettingDic = new Dictionary<int, cs_boss_anim_setting_data_xml> ();
    }

    public void loadBossAnimnSetting(string xml) {
        initXmlDoc(xml,false);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes("/data/row");

        foreach (XmlElement element in data_nodes)
        {
            int id = SafeGetXmlAttribute<int>(element, "id",',');
            int boss_id = SafeGetXmlAttribute<int>(element, "boss_id",',');
            string obj_name = SafeGetXmlAttribute<string>(element, "obj_name",',');
            Vector3 position = SafeGetXmlAttribute<Vector3>(element, "position",',');
            Vector3 rotation = SafeGetXmlAttribute<Vector3>(element, "rotation",',');
            cs_boss_anim_setting_data_xml setting = 
                new cs_boss_anim_setting_data_xml (
                    id,
                    boss_id,
                    obj_name,
                    position,
                    SafeGetXmlAttribute<Vector3>(element, "scale",','),
                    rotation,
                    SafeGetXmlAttribute<string>(element, "idle_action",',')
                );
            // Keyed by boss id rather than row id, so two rows for the same boss make
            // Dictionary.Add throw.
            _xmlBossAnimSettingDic.Add(setting.getBossId,setting);
        }
    }

    public void clearBossAnimSettingDic(){
        _xmlBossAnimSettingDic.Clear ();
        // Also empties the start-time list that getBossAllList fills, even though that list
        // belongs to the session settings.
        _bossTimeList.Clear ();
    }

    public cs_boss_anim_setting_data_xml getBossAnimSetting(int boss_id){
        if (_xmlBossAnimSettingDic.ContainsKey (boss_id)) {
            return _xmlBossAnimSettingDic [boss_id];
        }
        return null;
    }

    public void initBossOverallPrizeList()
    {
        _xmlBossOverallPrizeList = new List<cs_boss_overall_xml>();
    }

    public void loadBossOverallPrize(string xml)
    {
        initXmlDoc(xml, false);

        XmlNodeList data_nodes = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));

        foreach (XmlElement element in data_nodes)
        {
            cs_boss_overall_xml setting_data = new cs_boss_overall_xml
                (SafeGetXmlAttribute<int>(element, "id", ','),
                SafeGetXmlAttribute<int>(element, "rank", ','),
                SafeGetXmlAttribute<long>(element, "prize", ','));
                // Rows are appended in file order with no check on rank, so several rows may share
                // a rank.
                addBossOverallPrizeData(setting_data);
        }
     }


    //內部使用列表加入資料
    private void addBossOverallPrizeData(cs_boss_overall_xml overall_prize_data)
    {
        if (_xmlBossOverallPrizeList == null)
        {
            Debug.LogError("_xmlBossOverallPrizeList is null");
            return;
        }
        _xmlBossOverallPrizeList.Add(overall_prize_data);
    }

    //取得排名
    public List<cs_boss_overall_xml> getBossOverallPrizeData()
    {
        if (_xmlBossOverallPrizeList == null)
        {
            Debug.LogError("_xmlBossOverallPrizeList is null");
            return null;
        }
        return _xmlBossOverallPrizeList;
    }




    //取得獎勵
    public long getBossOverallPrizeRank(int rank)
    {
        if (_xmlBossOverallPrizeList == null)
        {
            Debug.LogError("_xmlBossOverallPrizeList is null");
            return 0;
        }

        long price = 0;
        // Scans every row. When several rows share the rank the last one wins, and a rank with no
        // row gives 0.
        for (int i = 0; i < _xmlBossOverallPrizeList.Count; i++)
        {
            if (_xmlBossOverallPrizeList[i].getRank == rank)
                price = _xmlBossOverallPrizeList[i].getPrize;
        }

        return price;
    }
    //取得排名人數
    public int getBossOverallMember()
    {
        if (_xmlBossOverallPrizeList == null)
        {
            Debug.LogError("_xmlBossOverallPrizeList is null");
            return 0;
        }
        // This is the number of prize rows, not the number of distinct ranks.
        return _xmlBossOverallPrizeList.Count;
    }
    //清除排名
    public void clearBossOverallPrizeBuffer()
    {
        if (_xmlBossOverallPrizeList == null)
        {
            Debug.LogError("_xmlBossOverallPrizeList is null");
            return;
        }
        _xmlBossOverallPrizeList.Clear();
    }
}
