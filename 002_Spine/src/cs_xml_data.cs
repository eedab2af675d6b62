/*
 * Holds game configuration tables parsed from XML strings and serves them through one shared
 * instance. The constructor creates every table, and each load call parses one document into the
 * shared _xmlDoc and fills one table. A loading pass runs initXMLData, then the load calls, then
 * XMLReadFinish. initXMLData empties the tables and rebuilds the alias and define dictionaries,
 * and XMLReadFinish frees the document and those dictionaries and sets the finished flag. Lookups
 * return null, -1 or an empty string for an unknown key, except GetDailyQuestData, which throws.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public partial class cs_xml_data //xml資料轉換
{
    /// <summary>
    /// Name table read from a file's ALIAS nodes. Loaders look up the element name of their rows
    /// here, so it must be filled before a row query. It exists only between initXMLData and
    /// XMLReadFinish.
    /// </summary>
    private Dictionary<string, string> _tempXmlAliasDic;
    /// <summary>
    /// Integer DEFINE values of the file being parsed. Like the alias table, it is created in
    /// initXMLData and set to null in XMLReadFinish.
    /// </summary>
    private Dictionary<string, int> _tempXmlDefineDic;
    /// <summary>
    /// Long counterpart of _tempXmlDefineDic, used by loadDailyQuest. It has the same lifetime as
    /// the other temp tables.
    /// </summary>
    private Dictionary<string, long> _tempXmlDefineLongDic;
    /// <summary>
    /// Parsed form of the XML string the current load call is reading. Each loader replaces its
    /// content, so only one file is held at a time.
    /// </summary>
    private XmlDocument _xmlDoc;
    private bool _ignoreAttributeEmptyValue;
    /// <summary>
    /// Becomes true only in XMLReadFinish and false again in initXMLData, so it marks a completed
    /// pass.
    /// </summary>
    private bool _is_xml_read_finish;
    /// <summary>
    /// Maps a file path to the version number read by loadVer.
    /// </summary>
    private Dictionary<string, int> _xmlVerDic;
    private Dictionary<int, cs_lobby_data_xml> _xmlLobbyDataDic;
    private Dictionary<int, cs_othergame_lobby_xml> _xmlOthergameLobbyDic;
    private Dictionary<int, cs_item_data_xml> _xmlItemDataDic;
    private Dictionary<int, cs_achievement_data_xml> _xmlAchDataDic;
    /// <summary>
    /// Largest achievement id stored by addAchData. Closed or filtered achievements never raise it.
    /// </summary>
    private int _maxID;
    private Dictionary<int, cs_dailyquest_xml> _xmlDailyQuestDic;
    private Dictionary<int, cs_slots_data_xml> _xmlSlotDataDic;
    private Dictionary<int, int> _betID_to_slotID;
    private Dictionary<int, int> _order_to_betID;
    private List<int> _xmlMachineList;
    private List<int> _xmlVipMachineList;
    private List<cs_changeshow_data_xml> _xmlVipChangeShowList;
    private Dictionary<int, cs_level_data_xml> _xmlLevelDataDic;
    private Dictionary<int, int> _enterGameLimitDic;
    private Dictionary<int, int> _enterRouletteLimitDic;
    private Dictionary<int, int> _enterBlackJackLimitDic;
    private Dictionary<int, int> _enterRouletteLockLVDic;
    private Dictionary<int, int> _enterBlackJackLockLVDic;
    private Dictionary<int, int> _enterPachiSlotLockLVDic;
    private Dictionary<int, cs_vip_factor_data_xml> _xmlVipDic;
    private Dictionary<int, string> _xmlSlotString;
    private List<cs_tournament_prize_xml> _xmlTournamentPrizeList;
    private List<cs_tournament_data_xml> _xmlTournamentDataList;
    private Dictionary<string, cs_themes_data_xml> _xmlThemesDataList;
    private List<cs_emojiutf8_data_xml> _xmlEmojiUtf8DataList;
    private List<cs_chat_filter_data_xml> _xmlChatFilterDataList;
    private Dictionary<int, cs_lottery_combo_xml> _xmlLotteryComboList;
    private Dictionary<int, cs_lottery_info_xml> _xmlLotteryInfoList;
    private Dictionary<int, cs_coinbank_data_xml> _xmlCoinBankDataDic;
    private List<cs_tournament_over_rall_xml> _xmlTournamentOverRallPrizeList;
    private Dictionary<int, cs_club_setting_data_xml> _xmlClubSettingDic;
    private List<cs_club_rank_reward_data_xml> _xmlClubRankRewardList;
    private Dictionary<int, cs_pachislotmovie_data_xml> _xmlAllPachiSlotMovieSettingDic;
    private Dictionary<int, cs_pachislotmovie_data_xml> _xmlPachiSlotMovieSettingDic;
    private Dictionary<int, cs_pachislot_light_data_xml> _xmlPachislotLightSettingDic;
    private Dictionary<int, cs_pachislot_reward_data_xml> _xmlAllPachiSlotRewardData;
    private Dictionary<int, cs_pachislot_reward_data_xml> _xmlPachiSlotRewardData;
    private Dictionary<int, cs_pachislot_symbol_data_xml> _xmlAllPachiSlotSymbolData;
    private List<cs_pachislot_symbol_data_xml> _xmlPachiSlotSymbolData;
    private Dictionary<string, cs_pachislot_sound_data> _xmlAllPachiSlotSoundData;
    private Dictionary<string, cs_pachislot_sound_data> _xmlPachiSlotSoundData;
    private List<cs_bingo_group_info_data_xml> _xmlBingoGroupInfoList;
    private List<cs_bingo_lines_data_xml> _xmlBingoLinesList;
    private List<cs_bingo_item_pack_data_xml> _xmlBingoItemPackList;
    private List<cs_bingo_item_type_data_xml> _xmlBingoItemTypeDataList;
    private Dictionary<int, cs_investment_reward_xml> _xmlInvestmentRewardData;
    private uint _buyPlayBet;
    private Dictionary<int, cs_luckyboxsetting_data_xml> _xmlLuckyBoxSettingDic;
    private Dictionary<int, cs_luckybox_data_xml> _xmlLuckyBoxDic;
    private Dictionary<int, ActivityDataXml> _xmlActAndADDic;
    private Dictionary<int, cs_boss_setting_data_xml> _xmlBossSettingDic;
    private List<BossStartTime> _bossTimeList;
    private Dictionary<int, cs_boss_anim_setting_data_xml> _xmlBossAnimSettingDic;
    private List<cs_boss_overall_xml> _xmlBossOverallPrizeList;
    private Dictionary<int, cs_mjbingo_data_xml> _xmlMJBingoDic;
    private List<int> _xmlMJBingoIDList;
    private Dictionary<int, cs_xiangqi_mj_data_xml> _xmlXiangqiMJDic;
    private List<int> _xmlXiangqiMJIDList;
    private Dictionary<int, cs_fishhunter_data_xml> _xmlFishHunter_Dic;
    private Dictionary<int, cs_fishhunter_fish_data_xml> _xmlFishHunter_FishDic;
    private Dictionary<int, cs_fishhunter_fort_data_xml> _xmlFishHunter_FortDic;
    private Dictionary<int, cs_fishhunter_skill_data_xml> _xmlFishHunter_SkillDic;
    private Dictionary<int, cs_discount_purchase_xml> _xmlDiscountPurchaseDic;
    private Dictionary<int, cs_common_resource_data_xml> _xmlCommonResourceDatas;
    private Dictionary<int, cs_avater_frame_xml> _xmlAvaterFrameDic;
    private List<FH2XmlDataBulletBet> _xmlFH2BulletBet;
    private Dictionary<int, FH2XmlDataFish> _xmlFH2Fish;
    private Dictionary<int, FH2XmlDataFort> _xmlFH2Fort;
    private Dictionary<int, cs_slot_wheel_data_xml> _xmlWheelDataDic;
    private List<cs_slot_wheel_data_xml> _list_wheel_data;
    private Dictionary<int, cs_machine_icon_odds_xml> _xmlMachineIconOddsDic;
    private List<cs_machine_icon_odds_xml> _list_MachineIconOdds_data;
    private Dictionary<int, cs_item_card_data_xml> _xmlItemCardDatas;
    private string _curFileName = string.Empty;
    /// <summary>
    /// Per achievement main type, how many counted achievements were closed for the current
    /// environment.
    /// </summary>
    private Dictionary<int, int> _closedAchCount = new Dictionary<int, int>();
    /// <summary>
    /// Per achievement main type, how many achievements passed the type and id filters, closed ones
    /// included. UpdateClosedMainType compares it with _closedAchCount.
    /// </summary>
    private Dictionary<int, int> _totalAchCount = new Dictionary<int, int>();
    private cs_achievement_container _achContainer = new cs_achievement_container();
    private bool loadSymbolData = true;

    public cs_xml_data()
    {
        // _instance is set before the init calls so getInstance returns this object even while the
        // constructor is still running.
        _instance = this;
        // Each init call only creates an empty table. The clear methods in initXMLData rely on
        // these tables already existing.
        initLobbyDic();
        initOthergameLobbyDic();
        initVicDic();
        initItmeDic();
        initAchDic();
		initDailyQuestDic();
        initSlotDic();
        initLevelDic();
        initVipDic();
        initStringDic();
        initBetSettingDic();
        initItemCardDic();
        initWheelReward();
        initBossSettingDic();
        initBossAnimDic();
        initBossOverallPrizeList();
        initMJBingoDic();
        initXiangqiMJDic();
        initFishHunterDic();
        initFH2Dic();
        initWheelDataDic();
        initMachineIconOddsDic();
        initTournamentPrizeList();
        initTournamentDataList();
        initTournamentOverRallPrizeList();
        initVipChangeShowList();
        initThemesList();
        initEmojiUtf8Data();
        initChatFilterData();
        initLotteryCombo();
        initLotteryInfo();
        initCoinBankDic();
        initLuckyBox();
        initActivityAD();
        initPachislotSettingDic();
        initPachiSlotRewardDataDic();
        initPachiSlotSymbolDataDic();
        initPachiSlotSoundDataDic();
        initBingoGroupInfoList();
        initBingoLinesList();
        initBingoItemPackList();
        initBingoItemTypeDataList();
        initInvestmentRewardDataDic();
        initScratchDic();
        initDailyRankDataDic();
        initDailyRankIconDataDic();
        initSlotAnimationSettingDataDic();
        initSlotAnimationPlayDataDic();
        initHorseDataList();
        InitDiscountPurchaseDic();
        InitAvaterFrameDic();
        InitCommonResourceDic();
    }

    /// <summary>
    /// Lazy shared accessor. The first read builds the object, and later reads return the same one.
    /// Constructing cs_xml_data directly also replaces the shared instance.
    /// </summary>
    public static cs_xml_data getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_xml_data();

            return _instance;
        }
    }

    public bool isXMLReadFinish
    {
        get { return _is_xml_read_finish; }
    }

    public string setCurFileName
    {
        set{ _curFileName = value; }
    }

    /// <summary>
    /// Starts a loading pass. It must run before any load call, because loadItem, loadAch and
    /// loadDailyQuest need the fresh alias and define tables. Clearing every table here keeps
    /// Dictionary.Add from throwing on ids left over from an earlier pass.
    /// </summary>
    public void initXMLData()
    {
        _xmlDoc = new XmlDocument();
        // Reset to false at the start of every pass.
        _ignoreAttributeEmptyValue = false;
        _tempXmlAliasDic = new Dictionary<string, string>();
        _tempXmlDefineDic = new Dictionary<string, int>();
        _tempXmlDefineLongDic = new Dictionary<string, long>();

        clearQuestData();
        clearVer();
        clearLobbyData();
        clearOthergameLobbyData();
        clearItemData();
        clearAchData();
        clearSlotData();
        clearLevelData();
        clearVipBuffer();
        clearStringBuffer();
        clearBetSettingData();
        clearItemCardData();
        clearWheelReward();
        clearBossSettingDic();
        clearBossAnimSettingDic();
        clearBossOverallPrizeBuffer();
        clearMJBingoData();
        clearXiangqiMJData();
        clearThemesData();
        clearTournamentPrizeBuffer();
        clearTournamentDataBuffer();
        clearLotteryCombo();
        clearLotteryInfo();
        clearVipChangeShow();
        clearEmojiUtf8Data();
        clearChatFilterData();
        clearCoinBankData();
        clearLuckyBox();
        clearActivityAD();
        clearTournamentOverRallPrizeBuffer();
        ClearClubSetting();
        ClearClubRankRewardData();
        clearPachiSlotSetting();
        clearPachiSlotRewardData();
        clearPachiSlotSymbolData();
        clearPachiSlotSoundData();
        clearBingoLinesList();
        clearBingoGroupInfoList();
        clearBingoItemPackList();
        clearBingoItemTypeDataList();
        clearInvestmentRewardData();
        clearScratchData();
        clearDailyRankData();
        clearDailyRankIconData();
        clearSlotAnimationSettingData();
        clearSlotAnimationPlayData();
        clearHorseDataList();
        clearFishHunterData();
        ClearDiscountPurchaseData();
        ClearAvaterFrameData();
        ClearCommonResourceData();
        clearFH2Data();
        clearWheelData();
        clearMachineIconOddsData();

        _curFileName = string.Empty;
        _is_xml_read_finish = false;
    }

    /// <summary>
    /// Ends a loading pass. After this call the alias and define tables are null, so initXMLData
    /// must run again before another loader that reads them.
    /// </summary>
    public void XMLReadFinish()
    {
        _curFileName = string.Empty;
        _is_xml_read_finish = true;

        if (_xmlDoc != null)
        {
            // RemoveAll empties the document before the reference is dropped, so the parsed tree
            // is not kept.
            _xmlDoc.RemoveAll();
            _xmlDoc = null;
        }

        if (_tempXmlAliasDic != null)
        {
            _tempXmlAliasDic.Clear();
            _tempXmlAliasDic = null;
        }

        if (_tempXmlDefineDic != null)
        {
            _tempXmlDefineDic.Clear();
            _tempXmlDefineDic = null;
        }

        if (_tempXmlDefineLongDic != null)
        {
            _tempXmlDefineLongDic.Clear();
            _tempXmlDefineLongDic = null;
        }
    }

    void initVicDic()
    {
        _xmlVerDic = new Dictionary<string, int>();
    }

    /// <summary>
    /// Reads version data from a document whose root is "data". Each child of the root carries a
    /// ver attribute, and every grandchild takes that version for its path attribute. For example,
    /// a child with ver="3" holding two grandchildren with paths a.xml and b.xml maps both paths to
    /// 3.
    /// </summary>
    public void loadVer(string xml)
    {
        initXmlDoc(xml,false);
        XmlNodeList items = _xmlDoc.SelectSingleNode("data").ChildNodes;
        foreach (XmlElement item in items)
        {
            XmlNodeList datas = item.ChildNodes;
            foreach (XmlElement data in datas)
            {
                // int.Parse throws FormatException when ver is missing or not a number, and addVer
                // throws on a path that appears twice.
                addVer(data.GetAttribute("path"), int.Parse(item.GetAttribute("ver")));
            }
        }
    }

    void addVer(string path, int ver)
    {
        if (_xmlVerDic == null)
        {
            Debug.LogError("_xmlVerDic is null");
            return;
        }

        // Dictionary.Add throws ArgumentException for a duplicate path, so a path listed under two
        // versions stops the load.
        _xmlVerDic.Add(path, ver);
    }

    /// <summary>
    /// Returns -1 both when the table is missing and when the path is unknown, so a caller cannot
    /// tell those cases apart from the return value.
    /// </summary>
    public int getVer(string path)
    {
        if (_xmlVerDic == null)
        {
            Debug.LogError("_xmlVerDic is null");
            return -1;
        }

        if (!_xmlVerDic.ContainsKey(path))
        {
            Debug.LogWarning(string.Format("_xmlVerDic unknow key {0}", path));
            return -1;
        }

        return _xmlVerDic[path];
    }

    public void clearVer()
    {
        if (_xmlVerDic == null)
        {
            Debug.LogError("_xmlVerDic is null");
            return;
        }

        _xmlVerDic.Clear();
    }

    public Dictionary<int, cs_lobby_data_xml> XmlLobbyDataDic
    {
        get
        {
            return _xmlLobbyDataDic;
        }
    }

    void initLobbyDic()
    {
        _xmlLobbyDataDic = new Dictionary<int, cs_lobby_data_xml>();
    }

    /// <summary>
    /// Reads every "row" element under the "data" root into lobby entries keyed by their id
    /// attribute.
    /// </summary>
    public void loadLobby(string xml)
    {
        initXmlDoc(xml, true);
        XmlNodeList eles = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));
        foreach (XmlElement ele in eles)
        {
            // Every attribute is read through SafeGetXmlAttribute with ',' as the separator
            // argument. The id attribute becomes the key used on the next line.
            cs_lobby_data_xml lobby_data = new cs_lobby_data_xml(this.SafeGetXmlAttribute<int>(ele, "id", ','),
                             this.SafeGetXmlAttribute<string>(ele, "type", ','),
                             this.SafeGetXmlAttribute<string>(ele, "theme", ','),
                             this.SafeGetXmlAttribute<int>(ele, "order", ','),
                             this.SafeGetXmlAttribute<int>(ele, "game_id", ','),
                             this.SafeGetXmlAttribute<int>(ele, "top_label", ','),
                             this.SafeGetXmlAttribute<int>(ele, "exc_param", ','),
                             this.SafeGetXmlAttribute<int>(ele, "big", ','));

            // A repeated id throws ArgumentException from Dictionary.Add and leaves the rows after
            // it unread.
            _xmlLobbyDataDic.Add(lobby_data.getID, lobby_data);
        }
    }

    public void clearLobbyData()
    {
        _xmlLobbyDataDic.Clear();
    }

    public Dictionary<int, cs_othergame_lobby_xml> XmlOthergameLobbyDic
    {
        get
        {
            return _xmlOthergameLobbyDic;
        }
    }

    void initOthergameLobbyDic()
    {
        _xmlOthergameLobbyDic = new Dictionary<int, cs_othergame_lobby_xml>();
    }

    /// <summary>
    /// Works like loadLobby over "/data/row", but keeps only id, theme, order, top_label and big.
    /// It stores the entries through addOthergameLobbyData.
    /// </summary>
    public void loadOthergameLobby(string xml)
    {
        initXmlDoc(xml, true);
        XmlNodeList eles = _xmlDoc.SelectNodes(string.Format("/data/{0}", "row"));
        foreach (XmlElement ele in eles)
        {
            cs_othergame_lobby_xml lobby_data = new cs_othergame_lobby_xml(this.SafeGetXmlAttribute<int>(ele, "id", ','),
                             this.SafeGetXmlAttribute<string>(ele, "theme", ','),
                             this.SafeGetXmlAttribute<int>(ele, "order", ','),
                             this.SafeGetXmlAttribute<int>(ele, "top_label", ','),
                             this.SafeGetXmlAttribute<int>(ele, "big", ','));

            addOthergameLobbyData(lobby_data.Id, lobby_data);
        }
    }

    void addOthergameLobbyData(int id, cs_othergame_lobby_xml lobby_data)
    {
        // No duplicate check, so a repeated id throws ArgumentException.
        _xmlOthergameLobbyDic.Add(id, lobby_data);
    }

    void clearOthergameLobbyData()
    {
        _xmlOthergameLobbyDic.Clear();
    }

   // Item
    void initItmeDic()
    {
        _xmlItemDataDic = new Dictionary<int, cs_item_data_xml>();
    }

    /// <summary>
    /// Reads an item file whose root is "root". The row element name comes from the alias table
    /// under the key "item". If that key is absent, the Dictionary indexer throws
    /// KeyNotFoundException before any row is read.
    /// </summary>
    public void loadItem(string xml)
    {
        initXmlDoc(xml,true);

        // read alias
        XmlNodeList aliaseles = _xmlDoc.SelectNodes("/root/ALIAS");
        initAliasDic(aliaseles);

        // read define
        XmlNodeList defineles = _xmlDoc.SelectNodes("/root/DEFINE");
        // The false argument here differs from loadDailyQuest, which passes true.
        initDefineDic(defineles,false);

        XmlNodeList eles = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["item"]));
        foreach (XmlElement ele in eles)
        {
            int type = SafeGetXmlAttribute<int>(ele, "type", ',');
            // Only the two coin types, 300 and 301, are kept. Rows of any other type are skipped
            // without a message.
            if (type == 300 || // 銀幣
                type == 301)  // 金幣
            {
                // Amount, valid_time, sub_type and param3 are fixed at 0 because these rows carry
                // no such attributes in this reader.
                cs_item_data_xml item_data = new cs_item_data_xml(SafeGetXmlAttribute<int>(ele,"id",','),
                                                                   SafeGetXmlAttribute<int>(ele,"icon",','), // icon
                                                                   0, // amount
                                                                   0, // valid_time
                                                                   SafeGetXmlAttribute<string>(ele,"name",','), // name
                                                                   type, // type
                                                                   0, // Sub_type
                                                                   SafeGetXmlAttribute<int>(ele,"param1",','), // param1
                                                                   SafeGetXmlAttribute<int>(ele,"param2",','), // param2
                                                                   0, // param3
                                                                   SafeGetXmlAttribute<int>(ele,"unlock_level",','), // unlock_level
                                                                   SafeGetXmlAttribute<int>(ele,"log_level",','), // log_level
                                                                   SafeGetXmlAttribute<string>(ele, "comment", ','));                                                    

                addItemData(item_data.getID,item_data);
            }
        }
    }

    /// <summary>
    /// Repeats the 300/301 type check, so no other item type can enter the table even from another
    /// caller. Duplicate ids still throw from Add.
    /// </summary>
    void addItemData(int item_id, cs_item_data_xml item_data)
    {
        if (_xmlItemDataDic == null)
        {
            Debug.LogError("_xmlItemDataDic is null");
            return;
        }

        if (item_data.getType == 300 ||
            item_data.getType == 301)
        {
            _xmlItemDataDic.Add(item_id, item_data);
        }
    }

    /// <summary>
    /// 傳入XML對應的道具ItemID，讀取道具資訊
    /// </summary>
    public cs_item_data_xml getItemData(int proto_id)
    {
        if (_xmlItemDataDic == null)
        {
            Debug.LogError("_xmlItemDataDic is null");
            return null;
        }

        if (!_xmlItemDataDic.ContainsKey(proto_id))
        {
            return null;
        }

        return _xmlItemDataDic[proto_id];
    }

    /// <summary>
    /// Builds a label such as "Gold X 500" for an item named Gold with a count of 500. A positive
    /// id uses the loaded item name. An id of -1 uses string 1264 from getStr. Zero, any other
    /// negative id, an unknown id, or an item whose name is empty all give an empty string.
    /// </summary>
    public string getGiftNameString(int item_proto, double item_count)
    {
        string item_name = string.Empty;

        if (item_proto > 0)
        {
            cs_item_data_xml item_data = getItemData(item_proto);
            if (item_data != null)
                item_name = item_data.getName;
        }
        else if (item_proto == -1)
        {
            item_name = getStr(1264);
        }

        if (item_name != string.Empty)
        {
            // item_count is a double and is joined with its default string form, so 1.5 gives "...
            // X 1.5" and 500.0 gives "... X 500".
            return item_name + " X " + item_count;
        }

        return string.Empty;
    }

    /// <summary>
    /// 取得道具的數量
    /// </summary>
    public int getItemNumber()
    {
        return _xmlItemDataDic.Count;
    }

    /// <summary>
    /// 清空道具的資料內容
    /// </summary>
    public void clearItemData()
    {
        if (_xmlItemDataDic == null)
        {
            Debug.LogError("_xmlItemDataDic is null");
            return;
        }

        _xmlItemDataDic.Clear();
    }

    // ACH
    public int getAchMaxID
    {
        get{ return _maxID;}
    }

    void initAchDic()
    {
        _xmlAchDataDic = new Dictionary<int, cs_achievement_data_xml>();
    }

    /// <summary>
    /// Reads achievement rows named by the alias key "achievement". It then prunes the UI display
    /// order and builds the container. Because of that order, UpdateClosedMainType sees the counts
    /// of the whole file.
    /// </summary>
    public void loadAch(string xml)
    {
        initXmlDoc(xml,true);

        // read alias
        XmlNodeList aliaseles = _xmlDoc.SelectNodes("/root/ALIAS");
        initAliasDic(aliaseles);

        // read define
        XmlNodeList defineles = _xmlDoc.SelectNodes("/root/DEFINE");
        initDefineDic(defineles,false);

        XmlNodeList eles = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["achievement"]));
        foreach(XmlElement ele in eles)
        {
            cs_achievement_data_xml ach_data = new cs_achievement_data_xml(SafeGetXmlAttribute<int>(ele, "id", ','), // id
                              SafeGetXmlAttribute<int>(ele, "icon", ','), // icon
                              SafeGetXmlAttribute<int>(ele, "main_type", ','), // main_type
                              SafeGetXmlAttribute<string>(ele, "sub_type", ','), // sub_type
                              SafeGetXmlAttribute<int>(ele, "ach_level", ','), // ach_level
                              SafeGetXmlAttribute<int>(ele, "sort_id", ','), // sort_id
                              SafeGetXmlAttribute<int>(ele, "sort_id_tutorial", ','), // sort_id_tutorial
                              SafeGetXmlAttribute<string>(ele, "full_name", ','), // full_name
                              SafeGetXmlAttribute<string>(ele, "name", ','), // name
                              SafeGetXmlAttribute<int>(ele, "rule_type", ','), // rule_type
                              SafeGetXmlAttribute<string>(ele, "reward_crown", ','), // reward_crown
                              SafeGetXmlAttribute<int>(ele, "reward_money", ','), // reward_money
                              SafeGetXmlAttribute<int>(ele, "reward_exp", ','), // reward_exp
                              SafeGetXmlAttribute<int>(ele, "reward_itemid", ','), // reward_itemid
                              SafeGetXmlAttribute<int>(ele, "reward_itemcount", ','), // reward_itemcount
                              SafeGetXmlAttribute<int>(ele, "ach_points", ','), // ach_points
                              SafeGetXmlAttribute<int>(ele, "is_special", ','), // is_special
							  SafeGetXmlAttribute<int>(ele, "is_hide", ','), // is_hide
                              SafeGetXmlAttribute<int>(ele, "is_close", ','), // is_close
                              SafeGetXmlAttribute<string>(ele, "description", ','), // description      
                              SafeGetXmlAttribute<int>(ele,"ach_ctrl_type",',')// achievement ctrl_type
                              );
            // Attributes rule_param1 to rule_param10 go into slots 0 to 9 in that order and are
            // passed on positionally.
            int[] rule_params = new int[10];
            for (int i = 0; i < rule_params.Length; ++i)
            {
                string attribute = "rule_param" + (i+1);
                rule_params[i] = SafeGetXmlAttribute<int>(ele,attribute,',');
            }

            ach_data.initRuleParam(rule_params[0],
                                  rule_params[1],
                                  rule_params[2],
                                  rule_params[3],
                                  rule_params[4],
                                  rule_params[5],
                                  rule_params[6],
                                  rule_params[7],
                                  rule_params[8],
                                  rule_params[9]);

            addAchData(ach_data.getID,ach_data);
        }

        // Must run after all rows are added, because it compares the finished total and closed
        // counts.
        UpdateClosedMainType();
        initAchContainer();
    }

    void UpdateClosedMainType()
    {
        int index = 0;
        List<int> closedUIDisplayMainTypes = new List<int>();
        foreach (int mainType in cs_achievement_def.ACHI_UI_DISPLAY_ORDER)
        {
            if (!_totalAchCount.ContainsKey(mainType))
            {
                closedUIDisplayMainTypes.Add(mainType);
                continue;
            }

            // A type that has a total but no closed entry has no closed achievements, so it always
            // stays.
            if (!_closedAchCount.ContainsKey(mainType))
                continue;

            if (_totalAchCount[mainType] == _closedAchCount[mainType])
            {
                closedUIDisplayMainTypes.Add(mainType);
                continue;
            }
        }

        // Removal is done in a second loop because removing from a List inside its own foreach
        // throws InvalidOperationException.
        foreach (int mainType in closedUIDisplayMainTypes)
        {
            // This edits the shared display-order list itself, and List.Remove takes out only the
            // first matching entry.
            cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Remove(mainType);
        }
    }

	/// <summary>
	/// Builds the achievement container after the achievement table is filled, which is why loadAch
	/// calls it last.
	/// </summary>
	void initAchContainer()
	{
		_achContainer.init();
	}

	/// <summary>
	/// Returns null when there is no container. Otherwise the result depends on the container's own
	/// lookup for mainType.
	/// </summary>
	public cs_achi_main_type_container getAchiMainTypeContainer(int mainType)
	{
		if (_achContainer != null)
			return _achContainer.getMainTypeContainer(mainType);

		return null;	
	}

    /// <summary>
    /// Unlike getAchiMainTypeContainer, there is no null check on _achContainer here.
    /// </summary>
    public List<int> getAchMainTypeIDList()
	{
		return _achContainer.getMainTypeIDList();
	}

    /// <summary>
    /// Filters and stores one achievement. Rejected main types and the listed id ranges are dropped
    /// before counting, so they affect neither _totalAchCount nor _closedAchCount. Closed ones are
    /// counted but not stored.
    /// </summary>
    void addAchData(int ach_id, cs_achievement_data_xml ach_data)
    {
        if (_xmlAchDataDic == null)
        {
            Debug.LogError("_xmlAchDataDic is null");
            return;
        }

        // Allow-list of main types. Two checks divide by 1000, so every main type whose integer
        // quotient by 1000 equals THE_ACHI_SLOT_MACHINE or THE_FB_SHARE_ACHI_SLOT is also kept.
        // For example, if such a constant were 7, the main types 7000 to 7999 would all pass.
        if (ach_data.getMainType != ach_main_type_def.FISHING_GOD_SELECTION &&
            ach_data.getMainType != ach_main_type_def.EVENT_TIME_LIMIT &&
            ach_data.getMainType != ach_main_type_def.PERFORMANCE_COMPETITION &&
            ach_data.getMainType != ach_main_type_def.THE_ACHI_SLOT_MACHINE &&
            ach_data.getMainType / 1000 != ach_main_type_def.THE_ACHI_SLOT_MACHINE && //20150915 make Christmas ach open
            ach_data.getMainType / 1000 != ach_main_type_def.THE_FB_SHARE_ACHI_SLOT && // Fb分享機台
            ach_data.getMainType != ach_main_type_def.THE_ACHI_SLOT_RANDOM_MACHINE &&     // 20180516 add random add machine
            ach_data.getMainType != ach_main_type_def.THE_FEATURE_EVENT_MALL &&
            ach_data.getMainType != ach_main_type_def.DAILY_RANK &&
            ach_data.getMainType != ach_main_type_def.FISH_HUNTER_COMPETITION &&
            ach_data.getMainType != ach_main_type_def.FISH_HUNTER_SETTLEMENT &&
            ach_data.getMainType != ach_main_type_def.BOSS_RACE &&
            ach_data.getMainType != ach_main_type_def.CHATROOM_VIP_LEVEL &&
            ach_data.getMainType != ach_main_type_def.UNLOCK_FISH_CANON &&
            ach_data.getMainType != ach_main_type_def.FACEBOOK_COMMENT &&
            ach_data.getMainType != ach_main_type_def.X2_TO_NEWBIE &&
            ach_data.getMainType != ach_main_type_def.X2_FRIENDS_ARRIVAL_50)
            return;

        // 除了新手任務(純任務沒有勳章)
        if (ach_data.getMainType == ach_main_type_def.FISHING_GOD_SELECTION)
        {
            // Drops ids 33 to 36, 45, 47 to 433, 435 and 437. The last range, greater than 436 and
            // less than 438, holds only 437.
            if ( (ach_data.getID > 32 && ach_data.getID < 37) ||
                  ach_data.getID == 45||
                 (ach_data.getID > 46  && ach_data.getID < 434 ) ||
                  ach_data.getID == 435 ||
                 (ach_data.getID > 436 && ach_data.getID < 438 )  )
                return;
        }

        // 限時事件(純任務沒有勳章)
        if (ach_data.getMainType == ach_main_type_def.EVENT_TIME_LIMIT)
        {
            // Drops ids 125 to 137 and 69 to 71.
            if ( (ach_data.getID >= 125 && ach_data.getID <138) ||
                  ach_data.getID == 69  || 
                  ach_data.getID == 70  ||
                  ach_data.getID == 71  )
                return;
        }

        // 排行榜(純任務沒有勳章)
        if (ach_data.getMainType == ach_main_type_def.PERFORMANCE_COMPETITION)
        {
            // Drops ids 242 to 244 and 311 to 323. Both ranges have an exclusive upper bound.
            if ((ach_data.getID >= 242 && ach_data.getID < 245 )||
                (ach_data.getID >= 311 && ach_data.getID < 324) )
                return;
        }

        // 遊戲版本狀況 ex: 內測ACH勳章關閉
        bool is_close = false;
        // Environments not listed here leave is_close false, so every achievement that passed the
        // filters is stored.
        switch (GameConfig.ENVIRONMENT)
        {
            case (int)PUBLISH_ENVIRONMENT.TEST:
            case (int)PUBLISH_ENVIRONMENT.TEST_NEW:
            case (int)PUBLISH_ENVIRONMENT.TEST_NEW_02:
            case (int)PUBLISH_ENVIRONMENT.TEST_NEW_03:
            case (int)PUBLISH_ENVIRONMENT.TEST_MALL:
                if (ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_IN ||
                    ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_ALL)
                    is_close = true;
                break;
              
            // Beyond the test rules, beta-test-closed achievements are closed here unless
            // GameConfig.BETA_TESTACH_OPEN is set.
            case (int)PUBLISH_ENVIRONMENT.CHT_INNER_TEST:
                if (ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_IN ||
                    ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_ALL)
                    is_close = true;
                if (!GameConfig.BETA_TESTACH_OPEN && ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_BETA_TEST)
                    is_close = true;
                break;
              
            // The publish build closes all three close kinds.
            case (int)PUBLISH_ENVIRONMENT.CDN_PUBLISH:
                if (ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_IN ||
                    ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_BETA_TEST ||
                    ach_data.getIsClose == ACHI_IS_CLOSE.CLOSE_ALL)
                    is_close = true;
                break;
        }

        // Counting happens before the close check, so the total includes closed achievements. This
        // lets UpdateClosedMainType find types where every achievement is closed.
        CountAchMainType(ach_data.getMainType);

        if (is_close)
        {
            AddCloseAch(ach_data.getMainType, ach_id);           
            return;
        }        
        

        // Only stored achievements can raise _maxID. Closed or filtered ids never change
        // getAchMaxID.
        if (ach_id > _maxID)
            _maxID = ach_id;

        // A duplicate stored id throws ArgumentException from Add.
        _xmlAchDataDic.Add(ach_id, ach_data);
    }

    /// <summary>
    /// 傳入XML ACH的ID，讀取ACH資訊
    /// </summary>
    public cs_achievement_data_xml getAchData(int ach_id)
    {
        if (_xmlAchDataDic == null)
        {
            Debug.LogError("_xmlAchDataDic is null");
            return null;
        }

        if (!_xmlAchDataDic.ContainsKey(ach_id))
        {
            return null;
        }

        return _xmlAchDataDic[ach_id];
    }

    /// <summary>
    /// 取得ACH的數量
    /// </summary>
    public int getAchNumber()
    {
        // Counts stored achievements only, so closed and filtered ones are left out.
        return _xmlAchDataDic.Count;
    }

    void CountAchMainType(int mainType)
    {
        if (!_totalAchCount.ContainsKey(mainType))
            _totalAchCount.Add(mainType, 0);

        _totalAchCount[mainType]++;
    }

    /// <summary>
    /// achID is not recorded. Only the count per main type grows.
    /// </summary>
    void AddCloseAch(int mainType, int achID)
    {
        if (!_closedAchCount.ContainsKey(mainType))
            _closedAchCount.Add(mainType, 0);

        _closedAchCount[mainType]++;
    }

    /// <summary>
    /// 清除ACH的資料內容
    /// </summary>
    public void clearAchData()
    {
        if (_xmlAchDataDic == null)
        {
            Debug.LogError("_xmlAchDataDic is null");
            return;
        }

        _xmlAchDataDic.Clear();
        _totalAchCount.Clear();
        _closedAchCount.Clear();
    }	
	
	// DailyQuest
	void initDailyQuestDic()
	{
		_xmlDailyQuestDic = new Dictionary<int, cs_dailyquest_xml>();
	}
	
	/// <summary>
	/// Reads quest rows named by the alias key "dayquiz_setting". Defines are read both as int and
	/// as long, with true as the flag.
	/// </summary>
	public void loadDailyQuest(string xml)
	{
		initXmlDoc(xml,true);

        // read alias
        XmlNodeList aliaseles = _xmlDoc.SelectNodes("/root/ALIAS");
        initAliasDic(aliaseles);

        // read define
        XmlNodeList defineles = _xmlDoc.SelectNodes("/root/DEFINE");
        initDefineDic(defineles,true);
        initDefineLongDic(defineles, true);

		
        XmlNodeList eles = _xmlDoc.SelectNodes(string.Format("/root/{0}", _tempXmlAliasDic["dayquiz_setting"]));
        foreach (XmlElement ele in eles)
        {
            cs_dailyquest_xml dailyquest_data = new cs_dailyquest_xml(SafeGetXmlAttribute<int>(ele, "id", ','), // id
                                                              SafeGetXmlAttribute<int>(ele, "block", ','), // block
                                                              SafeGetXmlAttribute<string>(ele, "game_id", ','), // game_id
                                                              SafeGetXmlAttribute<int>(ele, "list_title_id", ','), // list_title_id
                                                              SafeGetXmlAttribute<int>(ele, "list_content_id", ','), // list_content_id
                                                              SafeGetXmlAttribute<int>(ele, "icon_id", ','), // icon_id
															  SafeGetXmlAttribute<int>(ele, "reward_type", ','), // reward_type
                                                              SafeGetXmlAttribute<int>(ele, "value", ','),// value
															  SafeGetXmlAttribute<int>(ele, "fix_theme_id", ','));// fix_theme_id
                              
            // arg1 to arg6 are read as long into slots 0 to 5. initParam receives slots 0, 1, 2
            // and 5, which are arg1, arg2, arg3 and arg6.
            long[] arg_values = new long[6];
            for (int i = 0; i < arg_values.Length; ++i)
            {
                string attribute = "arg" + (i + 1);                
                arg_values[i] = SafeGetXmlAttribute<long>(ele, attribute, ',');
            }

            dailyquest_data.initParam(arg_values[0],
                                      arg_values[1],
                                      arg_values[2],
									  arg_values[5]);

            addDailyQuestData(dailyquest_data.getID, dailyquest_data);
        }
	}

    void addDailyQuestData(int id, cs_dailyquest_xml data)
    {
		// A repeated quest id throws ArgumentException.
		_xmlDailyQuestDic.Add(id,data);
    }

    /// <summary>
    /// Unlike the item and achievement lookups, an unknown id throws KeyNotFoundException from the
    /// indexer instead of returning null.
    /// </summary>
    public cs_dailyquest_xml GetDailyQuestData(int id)
    {
        return _xmlDailyQuestDic[id];
    }

    public  void clearQuestData()
    {
		// There is no null check, so this relies on the constructor having created the table.
		_xmlDailyQuestDic.Clear();        
    }

    #region Slots
    /// <summary>
    /// Exposes the live slot table itself, so callers share the same dictionary that the clear and
    /// load methods change.
    /// </summary>
    public Dictionary<int, cs_slots_data_xml> XmlSlotDataDic
    {
        get
        {
            return _xmlSlotDataDic;
        }
    }

    #endregion
}
