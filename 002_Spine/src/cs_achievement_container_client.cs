/*
 * Groups achievement IDs for the client. cs_achievement_container.init scans IDs 1 to getAchMaxID
 * and files each one that has data under its main type in a cs_achi_main_type_container. It then
 * calls rebuild on each container, which sorts the IDs and splits them into sub-type lists by
 * sub-type title. Main types keep the order in which they first appear in the scan, and sub-types
 * the order in which they first appear after sorting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

// 成就子類型列表
public class cs_achi_main_type_container {

    public cs_achi_main_type_container() {
    }

    public void addAchievement(int achiID) {
        _achiID.Add(achiID);
    }

    public string getSubTypeTitle(int subTypeIndex) {
        // Before the first rebuild _subTypeTitle is null, so this check throws; an index out of
        // range logs an error and returns null.
        if (subTypeIndex < 0 || subTypeIndex >= _subTypeTitle.Count) {
            Debug.LogError("undefined subtype index.");
            return null;
        }
        return _subTypeTitle[subTypeIndex];
    }

    /// <summary>
    /// Entry i holds the IDs whose sub-type title is getSubTypeTitle(i); the list is null before
    /// rebuild.
    /// </summary>
    public List<List<int>> getSubTypeAchievements() {
        return _subTypeContainer;
    }

    public List<int> getSubTypeAchievementByTitle(string subTypeTitle) {
        // An unknown title gives index -1, so the method returns null.
        int indexOfSubType = _subTypeTitle.IndexOf(subTypeTitle);
        if (indexOfSubType < 0 || indexOfSubType >= _subTypeContainer.Count) {
            return null;
        }
        return _subTypeContainer[indexOfSubType];
    }

    public void addChildMainType(int mainType) {
        _childMainType.Add(mainType);
    }

    public List<int> getChildMainTypes() {
        return _childMainType;
    }

    /// <summary>
    /// rebuild replaces the sub-type lists but keeps _achiID, so it can run again after more IDs
    /// are added. It relies on every ID having data, which init ensures by skipping IDs without
    /// data.
    /// </summary>
    public void rebuild() {
        _subTypeContainer = new List<List<int>>();
        _subTypeTitle = new List<string>();

        // List.Sort is not stable, so IDs with equal order keys keep no guaranteed order.
        _achiID.Sort(this.compareAchiOrder);

        List<int> subTypeContainer = null;
        cs_achievement_data_xml achiData = null;
        for (int i = 0, max = _achiID.Count; i < max; ++i) {
            // 取得成就資料
            achiData = getAchiDataByID(_achiID[i]);

            // 加入進子類型容器
            if (hasSubType(achiData.getSubType) == false) {
                subTypeContainer = createSubTypeVector(achiData.getSubType);
            }
            else {
                subTypeContainer = this.getSubTypeAchievementByTitle(achiData.getSubType);
            }

            subTypeContainer.Add(achiData.getID);
        }
    }


    //取得成就資料
    public cs_achievement_data_xml getAchiDataByID(int ID) {
        return cs_xml_data.getInstance.getAchData(ID);
    }

    private int compareAchiOrder(int ID_1, int ID_2) {
        cs_achievement_data_xml xml_1 = this.getAchiDataByID(ID_1);
        cs_achievement_data_xml xml_2 = this.getAchiDataByID(ID_2);

        //新排序方式
        return this.getAchiOrder(xml_1) - this.getAchiOrder(xml_2);
    }

    private int getAchiOrder(cs_achievement_data_xml achiData)
    {
        // Null data sorts with key 0.
        if (achiData == null)
            return 0;

        // 取得成就類型
        int mainTypeAchi = cs_achievement_def.getParentMainType(achiData.getMainType);

        // 取得顯示順序
        int order =  cs_achievement_def.ACHI_UI_DISPLAY_ORDER.IndexOf(mainTypeAchi);

        //回傳該數值
        if(order<0)
            return achiData.getSortID;
        else
            return order*100000 + achiData.getSortID;
    }

    private bool hasSubType(string subTypeTitle)
    {
        if (_subTypeTitle.IndexOf(subTypeTitle) < 0)
            return false;
        return true;
    }

    private List<int> createSubTypeVector(string subTypeTitle)
    {
        List<int> subTypeContainer = new List<int>();

        _subTypeContainer.Add(subTypeContainer);        
        _subTypeTitle.Add(subTypeTitle);

        return subTypeContainer;
    }

    /// <summary>
    /// This list is only stored and returned; rebuild and the achievement lists do not use it.
    /// </summary>
    private List<int> _childMainType = new List<int>();
    /// <summary>
    /// _subTypeContainer and _subTypeTitle are parallel: index i of each describes the same
    /// sub-type.
    /// </summary>
    private List<List<int>> _subTypeContainer;
    private List<string> _subTypeTitle;
    private List<int> _achiID = new List<int>();
}

// 成就列表(客戶端)
public class cs_achievement_container {

    //依主類別分類
    private List<int> _mainTypeID = new List<int>();
    private Dictionary<int, cs_achi_main_type_container> _mapMainTypeContainer = new Dictionary<int, cs_achi_main_type_container>();

    public cs_achievement_container() {
    }

    //初始化
    public void init() {
        _mainTypeID.Clear();
        _mapMainTypeContainer.Clear();

        int max_id = cs_xml_data.getInstance.getAchMaxID;

        // The bound is max_id + 1 so that getAchMaxID itself is included; e.g. a maximum of 3
        // checks IDs 1, 2 and 3.
        for (int i = 1, max = max_id + 1; i < max; ++i) {

            cs_achievement_data_xml xml = cs_xml_data.getInstance.getAchData(i);
            if(xml == null)
                continue;       //如果讀不到數值（該成就已取消）則直接跳過

            // For example, IDs 1, 2 and 3 with main types 3, 1 and 3 give _mainTypeID [3, 1], with
            // IDs 1 and 3 in the first container.
            this.addAchievement(xml.getMainType, xml.getID);
        }

        // 重新整理
        cs_achi_main_type_container mainTypeContainer = null;
        for (int i = 0, max = _mainTypeID.Count; i < max; ++i) {
            // 取得主類型容器
            mainTypeContainer = getMainTypeContainer(_mainTypeID[i]);
            if (mainTypeContainer == null) {
                if (GameConfig.DEBUG) {
                    UnityEngine.Debug.Log("main type container does not exist.");
                }
                continue;
            }

            mainTypeContainer.rebuild();
        }
    }

    public List<int> getMainTypeIDList() {
        return _mainTypeID;
    }

    private void addAchievement(int nMainType, int nID) {
        cs_achi_main_type_container main_type_container = getMainTypeContainer(nMainType);
        if (main_type_container == null) {
            // A container is created only when absent, since Dictionary.Add throws on an existing
            // key.
            main_type_container = createMainTypeContainer(nMainType);
        }

        //將成就room放入管理中
        main_type_container.addAchievement(nID);
    }

    public cs_achi_main_type_container getMainTypeContainer(int nMainType) {
        if (_mapMainTypeContainer.ContainsKey(nMainType) == false) {
            return null;
        }

        cs_achi_main_type_container main_type_container = _mapMainTypeContainer[nMainType];
        if (main_type_container == null) {
            return null;
        }

        return main_type_container;
    }

    private cs_achi_main_type_container createMainTypeContainer(int nMainType) {
        cs_achi_main_type_container main_type_container = new cs_achi_main_type_container();

        _mapMainTypeContainer.Add(nMainType, main_type_container);
        _mainTypeID.Add(nMainType);

        return main_type_container;
    }

    private int compareAchiScore(cs_achievement_score_data x, cs_achievement_score_data y) {
        return (int)(x.getScore - y.getScore);
    }
}
