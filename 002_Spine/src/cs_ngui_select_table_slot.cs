/*
 * Builds the scrollable slot machine selection panel. V_Create binds the scroll view, lays out one
 * button per machine in a two-row grid sorted by order value, then adds jackpot displays to the
 * machines in DefSlotID.MACHINE_JP. _all_bet_id holds the display order and _btn_game maps each
 * bet ID to its cs_table_info. The click handler reads both, and UpdateFavoriteGame rewrites the
 * order, moving favourites to the front and repositioning the existing buttons. LobbyTableObs
 * notifications update download progress, lock state, favourite markers, jackpot values and panel
 * visibility. Jackpot containers are looked up by name, so CreateMachineJP has to run before
 * AppendMachineJP or any jackpot notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slot 機的選機介面
/// </summary>
public class cs_ngui_select_table_slot : cs_ngui_select_table_base
{
    private UIPanel _scrollViewPanel;
    private GameObject _pnDragArea;
    
    /// <summary>
    /// Content width rebuilt by UpdateFavoriteGame: 260 per grid column plus a final 130.
    /// </summary>
    private int _width;
    private int _nPointNow;
    private const int PANEL_MASK_WIDTH = 780;

    public cs_ngui_select_table_slot()
    {
        _prefabName = "lobby/panel_select_table_slot";
        _pixelPerfect = false;
        _numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
        _xmlCount = cs_xml_data.getInstance.XmlMachineList.Count + 1;
        // Rounds capacity up to whole pages, e.g. 25 entries at 8 per page gives (25/8+1)*8 = 32
        // cells.
        _maxCount = Mathf.FloorToInt(_xmlCount / _numInPage + 1) * _numInPage;
        _curTable = 0;

        attachObesrvCb(LobbyTableObs.Instance); ;
    }
    
    protected override void V_Create()
    {
        _scrollViewPanel = bindGameObject("obj_scroll_view").GetComponent<UIPanel>();
        _pnDragArea = bindGameObject("panel_drag");

        initOnePage();
        initTable(cs_xml_data.getInstance.XmlMachineList); // 初始化多個頁面Button
        setOrder(DefNguiOrder.BASE);
    }

    /// <summary>
    /// Fills every cell up to _maxCount, so pages always come out full. Cells past the real
    /// machines get placeholder IDs 9900+i and still get a button.
    /// </summary>
    protected override void initTable(List<int> xmlOpenList)
    {
        cs_slots_event_data_lv_limit[] ar_LimitLvEvent = cs_main.getInstance.SlotEventDataBuf;

        // SortedBetId appends to _all_bet_id; the event-limit step then works on that sorted list.
        SortedBetId(xmlOpenList);
        InsertEventLimit(ar_LimitLvEvent, isScratch: false);

        for (int i = 0; i < _maxCount; i++)
        {
            int slot_id = 9900 + i;
            if (i < _all_bet_id.Count)
            {
                slot_id = _all_bet_id[i];
            }

            // The grid fills column by column, two rows each: column i/2 sits at x = 130 +
            // 260*(i/2), with even i on the upper row (y = 100) and odd i on the lower (y = -120).
            // For example, i = 5 lands at x = 650, y = -120.
            cs_table_info _info = setSlotIcon(0, slot_id, 130 + i / 2 * 260, (i % 2 < 1) ? 100 : -120, string.Empty);
            // A null icon means page 0 was missing; that cell gets no button.
            if (_info == null)
                continue;
            _btn_game.Add(slot_id, _info);

            // 更新地圖是否可以玩
            int player_level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
            int lowest_level = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
            _info.setTopLabel(2);
            _info.checkDownloadAndUnlocked(player_level, lowest_level);
            // Only real machines (IDs below 9900) are checked against the download cache.
            if(slot_id < 9900 && checkCacheData(slot_id, false))
                _info.setProgress(100, true);            
        }
        
        // Creates the JP containers first, because AppendMachineJP finds them by name to show or
        // hide them.
        CreateMachineJP();
        AppendMachineJP();
        checkReadyWebDownload(); //檢測需要從網路下載的個數
    }

    protected cs_table_info setSlotIcon(int page, int bet_id, int x, int y,string iconName = "", bool isFavoriteIcon = false)
    {
        // A page index at or beyond _page_data.Count is logged and returns null, and callers skip
        // such a cell.
        if (page >= _page_data.Count)
        {
            Debug.LogError("不存在page: " + page + ",  betID = " + bet_id + ",  slotID = " + cs_xml_data.getInstance.getBetID(bet_id));
            return null;
        }

        GameObject _game_icon = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_", typeof(GameObject)) as GameObject;
        GameObject _game_icon_obj = MonoBehaviour.Instantiate(_game_icon) as GameObject;

        _game_icon_obj.transform.parent = _page_data[page].transform;
        _game_icon_obj.transform.localPosition = new Vector3(x, y, 0f);
        _game_icon_obj.transform.localScale = Vector3.one;
        _game_icon_obj.name = "game_" + bet_id;
        // A non-empty iconName replaces the bet ID in the object name; this named variant is
        // initialised with slot_level 1.
        if (iconName != string.Empty)
        {
            _game_icon_obj.name = "game_" + iconName;
        }


        int player_level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
        int lowest_level = cs_player_self_data.getInstance.GetMonthCardUnlockLv();

        // The child lookups substitute only the object name ({1}) into obj_scroll_view/grid/...,
        // so they rely on the name just set to find this icon; the page argument is not part of
        // the path.
        GameObject _btn_go = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table", page, _game_icon_obj.name));
        GameObject _btn_download = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download", page, _game_icon_obj.name));
        UILabel _label = bindLabel(string.Format("obj_scroll_view/grid/{1}/button_download/Label", page, _game_icon_obj.name));
        GameObject _btn_lock = bindGameObject(string.Format("obj_scroll_view/grid/{1}/Sprite_lock", page, _game_icon_obj.name));
        GameObject _btn_lock_obj = bindGameObject(string.Format("obj_scroll_view/grid/{1}/unlock_obj", page, _game_icon_obj.name));
        GameObject _favorite_btn = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_favorite", page, _game_icon_obj.name));

        cs_table_info back = new cs_table_info();
        back.setBackgroundAtlas (bet_id);
        
        if (iconName != string.Empty)
        {
            back.init(iconName, _game_icon_obj, _btn_go, _btn_download, _label, _btn_lock, _btn_lock_obj, isFavoriteIcon, _favorite_btn);
            back.slot_level = 1;
        }
        else
        {
            back.init(bet_id, _game_icon_obj, _btn_go, _btn_download, _label, _btn_lock, _btn_lock_obj, isFavoriteIcon, _favorite_btn);
        }

        return back;
    }

    /// <summary>
    /// Clicks behave as on the other lobby panels, except VIP placeholders are skipped, last_house
    /// is 1, and each entry's favourite button is checked too.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)  
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            for (int i = 0; i < _all_bet_id.Count; i++)
            {
                if (_all_bet_id[i] == VIPROOM_SPACE)
                    continue;

                // Main button: locked shows a message, downloaded tries to join, otherwise a
                // download starts if the download button's collider has size. downloadBundle takes
                // the list index i.
                if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn))
                {
                    if (_btn_game[_all_bet_id[i]].isLock)
                    {
                        ArrayList lock_list = new ArrayList();
                        lock_list.Add(0);
                        lock_list.Add(2021);
                        lock_list.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(1, lock_list, MsgUniqueType.NORMAL);
                        Debug.LogError("鎖了應該就不能點選 " + _all_bet_id[i]);
                    }
                    else if (_btn_game[_all_bet_id[i]].isDownload)
                    {
                        if (GMethod.checkMoneyEnoughJoinGame())
                        {
                            cs_ngui_top_bar.last_house = 1;
                            GMethod.tryJoinGameArea(_all_bet_id[i]);
                        }
                    }
                    else
                    {
                        if (_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                        {
                            downloadBundle(i);
                        }
                    }
                    return true;
                }

                // 按下愛心按鈕
                if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnfavorite))
                {
                    _btn_game[_all_bet_id[i]].SwitchFavorite();
                    return true;
                }
            }

            for (int i = 0; i < _all_bet_id.Count; i++)
            {
                if (_all_bet_id[i] == VIPROOM_SPACE)
                    continue;

                if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload))
                {
                    downloadBundle(i);
                    return true;
                }
            }
            // Every click is reported as handled, even one that matches no button.
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case (int)SELECT_TABLE_OBS_TYPE.ON_LOADING:
                    {
                        // args[0] is converted by getBetID; args[1] is the progress and args[2]
                        // the completion flag. Completion also reveals the favourite button.
                        int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(bet_id)) return;

                        _btn_game[bet_id].setProgress((int)args[1], (bool)args[2]);
                        if ((bool)args[2])
                        {
                            _btn_game[bet_id].getBtnfavorite.SetActive(true);
                        }
                    }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_FORCE_UPDATE_FINISH:
                    {
                        int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(bet_id)) return;

                        _btn_game[bet_id].setDownloadState(false);
                    }
                    break;
                // 解鎖遊戲
                case (int)SELECT_TABLE_OBS_TYPE.UNLOCK_GAME_SLOT_BY_LEVEL:
                    {
                        // args[0] is already a bet ID here; args[1] is the new lock flag.
                        int bet_id = (int)args[0];

                        if (!_btn_game.ContainsKey(bet_id))
                            return;

                        bool isLock = (bool)args[1];
                        _btn_game[bet_id].setUnlockLevel(isLock);
                        if (checkCacheData(bet_id, false))
                            _btn_game[bet_id].setProgress(100, true);
                        // A level change can also change which JP containers the player qualifies
                        // for, so they are re-evaluated.
                        AppendMachineJP();
                    }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_SHOW_TABLE:
                    {
                        setGameBtnVisible((int)args[0]);
                        // Favourite button visibility is recalculated along with the game button.
                        SetFavoriteState((int)args[0]);
                    }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_HIDE_TABLE:
                    {
                        setGameBtnVisible((int)args[0]);
                        SetFavoriteState((int)args[0]);
                    }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.SHOW_AREA:
                    // SHOW_AREA hides this panel; only SHOW_FAVORITE makes it visible, and it
                    // rebuilds the order as it does so.
                    _panelGameObj.SetActive(false);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.SHOW_FAVORITE:
                    _panelGameObj.SetActive(true);
                    UpdateFavoriteGame();
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.HIDE_AREA:
                    _panelGameObj.SetActive(false);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.HIDE_TOP_AREA_BY_CARDS:
                    _panelGameObj.SetActive(false);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.HIDE_TOP_AREA_BY_POKER_HELP:
                    _panelGameObj.SetActive(false);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.GET_FAVORITE_INFO:
                {
                    // Marks each known favourite with its server sort ID. Themes with no slot
                    // data, or with no button here, are skipped.
                    var favoriteInfoData = cs_main.getInstance.GetFavoriteList;

                    for (int i = 0; i < favoriteInfoData.Length; i++)
                    {
                        var itemData = cs_xml_data.getInstance.getSlotData((int)favoriteInfoData[i].ThemeID);

                        if (itemData == null)
                            continue;

                        int nBetID2 = itemData.getBet;

                        if (btn_game.ContainsKey(nBetID2))
                        {
                            _btn_game[nBetID2].nFavoriteSortID = favoriteInfoData[i].SortID;
                            _btn_game[nBetID2].setFavoriteBtn(true);
                        }
                    }
                }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_JP:
                {
                    // args: theme ID, slot level, type index and jackpot value; only the theme ID
                    // and the value are used here.
                    int nThemeID = (int)args[0];
                    int nSlotLv = (int)args[1];
                    int nSlotTypeIdx = (int)args[2];
                    double dbJPValue = (double)args[3];

                    if (cs_xml_data.getInstance.getSlotData(nThemeID) == null)
                    {
                        return;
                    }

                    // VIP machines show no jackpot on this panel.
                    if (cs_xml_data.getInstance.getSlotData(nThemeID).getIsVip > 0)
                    {
                        return;
                    }
                    
                    // 依序號拿BetID
                    int nBetID = cs_xml_data.getInstance.getBetID(nThemeID);
                    if (!_btn_game.ContainsKey(nBetID))
                    {
                        return;
                    }

                    // The path matches the names CreateMachineJP gives the container, its Content
                    // child and the slot object.
                    Transform SlotContainer = _btn_game[nBetID].getBtn.transform.Find("GameJPContainer/Content/GameJP_Slot");
                    if (SlotContainer != null)
                    {
                        SlotContainer.GetComponentInChildren<cs_scroll_value>().PlayScrollValue(dbJPValue);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新收藏遊戲
    /// </summary>
    private void UpdateFavoriteGame()
    {
        // Rebuilds the display order from scratch: clear, re-sort, move favourites forward,
        // re-apply event limits, then move the existing buttons.
        _width = 0;
        _all_bet_id.Clear();
        SortedBetId(cs_xml_data.getInstance.XmlMachineList);
        cs_slots_event_data_lv_limit[] ar_LimitLvEvent = cs_main.getInstance.SlotEventDataBuf;

        //把收藏的遊戲插進去_all_bet_id前面去
        cs_favorite_game_data[] favoriteInfoData = cs_main.getInstance.GetFavoriteList;
        if (favoriteInfoData != null)
        {
            for (int i = 0; i < favoriteInfoData.Length; i++)
            {
                cs_slots_data_xml itemDataCheck = cs_xml_data.getInstance.getSlotData((int)favoriteInfoData[i].ThemeID);

                if (itemDataCheck == null)
                    continue;

                int nBetID = itemDataCheck.getBet;

                //先排除VIP遊戲
                if (cs_xml_data.getInstance.getSlotData((int)favoriteInfoData[i].ThemeID).getIsVip > 0)
                    continue;

                if (btn_game.ContainsKey(nBetID))
                {
                    _btn_game[nBetID].nFavoriteSortID = favoriteInfoData[i].SortID;
                    _btn_game[nBetID].setFavoriteBtn(true);
                }

                // 先把_all_bet_id裡原本的該BetID移除
                if (!_all_bet_id.Remove(nBetID))
                {
                    Debug.LogError("_all_bet_id找不到該BetID, 搜尋的slot_id是 " + nBetID);
                    // Returns at once: the event limits, repositioning and width for this pass are
                    // all skipped.
                    return;
                }

                //把資料插到所有遊戲的最前面
                _all_bet_id.Insert(0, nBetID);
            }
        }


        InsertEventLimit(ar_LimitLvEvent, isScratch: false);

        // Walks the cells in the same grid layout as initTable. Placeholder or missing IDs without
        // a button are left where they are.
        for (int i = 0; i < _maxCount; i++)
        {
            int slot_id = 9900 + i;
            if (i < _all_bet_id.Count)
            {
                slot_id = _all_bet_id[i];
            }
            if (!btn_game.ContainsKey(slot_id))
                continue;

            cs_table_info itemInfo = btn_game[slot_id];
            itemInfo.root.transform.localPosition = new Vector3(130 + i / 2 * 260, (i % 2 < 1) ? 100 : -120, 0);

            // Adds 260 for each entry in an even column, and each column holds two entries. So 8
            // entries (4 columns) give 520 + 0 + 520 + 0 = 1040, which with the final 130 makes
            // 1170.
            if ((i / 2) % 2 == 0)
                _width += 260;

            // VIP遊戲、晚點再來、沒下載、還沒解鎖的，要取消收藏選項
            if (itemInfo.isComingsoon || itemInfo.isLock || !itemInfo.isDownload)
            {
                // Coming-soon, locked or not-downloaded machines lose the favourite button. The
                // exception is a locked machine that is already a favourite, which keeps it.
                itemInfo.getBtnfavorite.SetActive(false);

                // 這幾款特殊,當未達此等級時,活動會鎖定該款遊戲,此時鎖住無法玩但為了區隔一般鎖定也要再可收藏
                if (itemInfo.isLock && itemInfo.GetFavoriteState)
                {
                    itemInfo.getBtnfavorite.SetActive(true);
                }
            }
        }

        _width += 130;
    }

    /// <summary>
    /// Applies the same favourite button rule as UpdateFavoriteGame to one bet ID; unknown IDs are
    /// ignored.
    /// </summary>
    private void SetFavoriteState(int nBetID)
    {
        if (_btn_game.ContainsKey(nBetID))
        {
            cs_table_info itemInfo = btn_game[nBetID];
            itemInfo.getBtnfavorite.SetActive(true);

            // VIP遊戲、晚點再來、沒下載、還沒解鎖的，要取消收藏選項
            if (itemInfo.isComingsoon || itemInfo.isLock || !itemInfo.isDownload)
            {
                itemInfo.getBtnfavorite.SetActive(false);

                // 這幾款特殊,當未達此等級時,活動會鎖定該款遊戲,此時鎖住無法玩但為了區隔一般鎖定也要再可收藏
                if (itemInfo.isLock && itemInfo.GetFavoriteState)
                {
                    itemInfo.getBtnfavorite.SetActive(true);
                }
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        
    }

 

    /// <summary>
    /// 開頭為order,要轉換成bet_id來使用
    /// </summary>
    /// <param name="xmlOpenList"></param>
    protected override void SortedBetId(List<int> xmlOpenList)
    {
        List<int> od = new List<int>();

        for (int i = 0, num = xmlOpenList.Count; i < num; i++)
        {
            int bet_id = xmlOpenList[i];
            int order = cs_xml_data.getInstance.getOrder(bet_id);
            // A machine without an order value gets a substitute order built from
            // DefSlotID.UNKNOWN_NUMBER_PREFIX plus its ID, so it stays in the sort.
            if (order == -1)
            {
                Debug.LogError("找不到該order,搜尋的slot_id是 " + bet_id);
                order = DefSlotID.UNKNOWN_NUMBER_PREFIX + bet_id;
            }

            od.Add(order);
        }
        od.Sort();

        // Maps sorted orders back to bet IDs and keeps only IDs below 200. Results are appended
        // without clearing, so UpdateFavoriteGame clears _all_bet_id first.
        for (int i = 0, num = od.Count; i < num; i++)
        {
            int bet_id = cs_xml_data.getInstance.getBetIDByOrder(od[i]);
            if (bet_id < 200)
                _all_bet_id.Add(bet_id);
        }
        od = null;
    }

    /// <summary>
    /// 額外出來的JP遊戲
    /// </summary>
    protected void AppendMachineJP()
    {
        // For each jackpot machine that has a button, works out the required main and VIP level,
        // then shows its JP container only if the player meets both.
        cs_player_self_data player_self_data = cs_player_self_data.getInstance;
        for (int i = 0; i < DefSlotID.MACHINE_JP.Length; i++)
        {
            int bet_id = cs_xml_data.getInstance.getBetID(DefSlotID.MACHINE_JP[i]);
            if (_btn_game.ContainsKey(bet_id))
            {
                cs_slots_event_data_lv_limit[] ar_LimitLvEvent = cs_main.getInstance.SlotEventDataBuf;

                int vipLv = cs_xml_data.getInstance.isVipSlot(DefSlotID.MACHINE_JP[i]);
                int lvLimit = 0;

                // With an event list, a matching event's dwLvLimit wins and ends the search. Each
                // non-matching event sets the XML level instead, so no match gives the XML level.
                // An empty list leaves the requirement at 0.
                if (ar_LimitLvEvent != null)
                {
                    // 判斷是否是活動slot,START
                    for (int j = 0, num = ar_LimitLvEvent.Length; j < num; j++)
                    {
                        if (DefSlotID.MACHINE_JP[i] == cs_xml_data.getInstance.getSlotID(ar_LimitLvEvent[j].nBetID))
                        {
                            lvLimit = ar_LimitLvEvent[j].dwLvLimit;
                            break;
                        }
                        lvLimit = cs_xml_data.getInstance.getSlotData(DefSlotID.MACHINE_JP[i]).getLevel;
                    }

                }
                else
                {
                    // Without event data, VIP-list machines use their VIP level as the main-level
                    // requirement and drop the separate VIP check.
                    if (cs_xml_data.getInstance.XmlVipMachineList.Contains(DefSlotID.MACHINE_JP[i]))
                    {
                        lvLimit = cs_xml_data.getInstance.getSlotData(DefSlotID.MACHINE_JP[i]).getVipLevel;
                        vipLv = 0;
                    }
                    else
                    {
                        lvLimit = cs_xml_data.getInstance.getSlotData(DefSlotID.MACHINE_JP[i]).getLevel;
                    }
                }
                cs_slots_data_xml xml2 = null;
                xml2 = cs_xml_data.getInstance.getSlotData(DefSlotID.MACHINE_JP[i]);

                // player state
                int userMainLevel = (int)cs_player_self_data.getInstance.full_show_info.main_level;
                int userVipLevel = cs_player_self_data.getInstance.vip_level;

                cs_monthly_card_info monthlyCardData = null;
                // Monthly cards 1 and 0 can raise the effective level to their SlotLvLimitOff. A
                // player at level 12 with a card value of 30 is checked as level 30.
                if (player_self_data.MCardInfoDic.ContainsKey(1))
                {
                    monthlyCardData = player_self_data.MCardInfoDic[1];
                    if (monthlyCardData.SlotLvLimitOff > 0 &&
                       monthlyCardData.SlotLvLimitOff > userMainLevel)
                        userMainLevel = monthlyCardData.SlotLvLimitOff;
                }

                if (player_self_data.MCardInfoDic.ContainsKey(0))
                {
                    monthlyCardData = player_self_data.MCardInfoDic[0];
                    if (monthlyCardData.SlotLvLimitOff > 0 &&
                       monthlyCardData.SlotLvLimitOff > userMainLevel)
                        userMainLevel = monthlyCardData.SlotLvLimitOff;
                }

                cs_table_info itemCoin0Info = _btn_game[bet_id];
                GameObject o0 = itemCoin0Info.getBtn;
                // The container is hidden first and shown again only when both level checks pass.
                // Transform.Find returning null would fail on .gameObject before the null check.
                GameObject SlotContainer = o0.transform.Find("GameJPContainer").gameObject;
                if (SlotContainer != null)
                {
                    SlotContainer.SetActive(false);
                }

                if (userMainLevel >= lvLimit && userVipLevel >= vipLv)
                {
                    if (SlotContainer != null)
                    {
                        SlotContainer.SetActive(true); 
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a hidden jackpot container, holding a GameJP_Slot under its Content child, to each
    /// MACHINE_JP button. Each call adds another container.
    /// </summary>
    private void CreateMachineJP()
    {
        for (int i = 0; i < DefSlotID.MACHINE_JP.Length; i++)
        {
            int bet_id = cs_xml_data.getInstance.getBetID(DefSlotID.MACHINE_JP[i]);
            if (_btn_game.ContainsKey(bet_id))
            {
                cs_table_info itemInfo = _btn_game[bet_id];
                GameObject btn_go = itemInfo.getBtn;

                //创建JP物件
                GameObject SlotContainer = MonoBehaviour.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJPContainer")) as GameObject;
                SlotContainer.transform.parent = btn_go.transform;
                SlotContainer.transform.localScale = Vector3.one;
                // The container sits 100 units below the button's origin.
                SlotContainer.transform.localPosition = new Vector3(0, -100f, 0);
                SlotContainer.name = "GameJPContainer";
                Transform Content = SlotContainer.transform.Find("Content");
                GameObject SlotJPObj = MonoBehaviour.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJP_Slot")) as GameObject;
                SlotJPObj.transform.parent = Content;
                SlotJPObj.transform.localScale = Vector3.one;
                SlotJPObj.transform.name = "GameJP_Slot";
                // It stays hidden until AppendMachineJP finds that the player meets the level
                // requirements.
                SlotContainer.SetActive(false);
            }
        }
    }
}
