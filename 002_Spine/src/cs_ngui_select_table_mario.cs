/*
 * Builds the lobby table panel for one group of machines. The constructor sizes the paging and
 * subscribes to lobby notifications. V_Create lays out a button for each machine of slot type 3 in
 * sorted order, and separately fills _all_bet_id with the bet IDs the click handler checks. Clicks
 * on a main button do one of three things: queue a locked-game message, try to join a downloaded
 * game, or start a download. Lobby notifications update download progress, lock state and panel
 * visibility. _btn_game, keyed by bet ID, is filled in V_Create and read by both event hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_select_table_mario : cs_ngui_select_table_base
{
    /// <summary>
    /// Bet IDs of the type-3 machines, in ascending order value; one icon is created per entry.
    /// </summary>
    protected List<int> _mario_bet_id = new List<int>();


    public cs_ngui_select_table_mario()
    {
        _prefabName =  "lobby/panel_select_table_mario";
        _pixelPerfect = false;
        _numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
        _xmlCount = cs_xml_data.getInstance.XmlMachineList.Count + 1;
        // Capacity always rounds up to whole pages, with a spare page when the count divides
        // evenly. With 25 entries and 8 per page, 25/8+1 floors to 4, giving 32. With 24 entries
        // it is still 4 pages, or 32.
        _maxCount = Mathf.FloorToInt(_xmlCount/_numInPage+1)* _numInPage;
        _maxPage = 1;
        _curTable = 0;

        // Registers with LobbyTableObs; its notifications reach V_OnNguiBridge with subject kind
        // LOBBY_TABLE.
        attachObesrvCb(LobbyTableObs.Instance);
	}
    
	public List<int> mario_bet_id
    {
        get { return _mario_bet_id; }
    }


    protected override void V_Create()
    {
        initOnePage();
        initTableMario();

        int bet;
        // The click handler walks _all_bet_id, not _mario_bet_id. So slot 21 and each
        // DefSlotID.MARIO2 entry are added here, skipping any whose bet ID lookup returns -1.
        bet = cs_xml_data.getInstance.getBetID(21);
        if (bet != -1)
        {
            _all_bet_id.Add(bet);
        }
        for (int i = 0; i < DefSlotID.MARIO2.Length; i++)
        {
            bet = cs_xml_data.getInstance.getBetID(DefSlotID.MARIO2[i]);
            if (bet != -1)
            {
                _all_bet_id.Add(bet);
            }
        }

        // The panel starts hidden; a SHOW_AREA notification makes it visible.
        _panelGameObj.SetActive(false);
        setOrder(DefNguiOrder.BASE);
    }
    private void initTableMario()
    {
        // Collects the order value of every type-3 machine, sorts it, and maps it back with
        // getBetIDByOrder. This puts _mario_bet_id in display order rather than XML list order.
        List<int> order = new List<int>();
        List<int> xml = cs_xml_data.getInstance.XmlMachineList;
        for (int i = 0; i < xml.Count; i++)
        {
            int _betID = xml[i];
            int _order = cs_xml_data.getInstance.getOrder(_betID);
            int _type = cs_xml_data.getInstance.getSlotMachineType(_betID);
            if (_type == 3)
            {
                order.Add(_order);
            }
        }
        order.Sort();
        for (int i = 0; i < order.Count; i++)
        {
            int id = cs_xml_data.getInstance.getBetIDByOrder(order[i]);
            _mario_bet_id.Add(id);
        }

        for (int i = 0; i < _mario_bet_id.Count; i++)
        {
            int bet_id = _mario_bet_id[i];
            int page = -1;
            cs_table_info _info;
            // Icons sit in one row on page 0, spaced 400 apart: index 0 at x = -200, index 1 at x
            // = 200, index 2 at x = 600.
            _info = setGameIcon(0, bet_id, -200 + i * 400, 0,string.Empty);
            _btn_game.Add(bet_id, _info);
            page = bet_id;

            _info.setTopLabel(2);
            int player_level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
            _info.checkDownloadAndUnlockedOther(player_level);
            _info.root.SetActive(true);
            // Here page holds the bet ID itself. A bundle already in the cache marks the icon as
            // 100% downloaded right away.
            if (checkCacheData(page, false))
                _info.setProgress(100, true);
        }
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            for (int i = 0; i < _all_bet_id.Count; i++)
            {
                // Finds which entry's main button was clicked. _btn_game is indexed directly, so
                // each ID in _all_bet_id is expected to have a button.
                if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn))
                {
                    if (_btn_game[_all_bet_id[i]].isLock)
                    {
                        // Locked game: queues message type 1 with the arguments 0, 2021 and false,
                        // and does nothing else.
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
                            // last_house is set to 2 just before joining; the slot panel sets 1 on
                            // the same path.
                            cs_ngui_top_bar.last_house = 2;
                            GMethod.tryJoinGameArea(_all_bet_id[i]);
                        }
                    }
                    else
                    {
                        // Not yet downloaded: a download starts only while the download button's
                        // BoxCollider has a non-zero size. downloadBundle receives the list index
                        // i, not the bet ID.
                        if (_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                        {
                            downloadBundle(i);
                        }
                    }
                    return true;
                }
            }
            // Second pass: matches clicks on the download buttons themselves, skipping
            // VIPROOM_SPACE entries.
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
            // Any click returns true, matched or not; only non-click events return false.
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
                        // For loading progress, args[0] goes through getBetID before the lookup;
                        // args[1] is the progress value and args[2] the completion flag. Machines
                        // without a button here are ignored.
                        int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(bet_id)) return;

                        _btn_game[bet_id].setProgress((int)args[1], (bool)args[2]);
                        break;
                    }
                case (int)SELECT_TABLE_OBS_TYPE.ON_FORCE_UPDATE_FINISH:
                    {
                        int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(bet_id)) return;

                        _btn_game[bet_id].setDownloadState(false);
                        break;
                    }
                // 解鎖遊戲
                case (int)SELECT_TABLE_OBS_TYPE.UNLOCK_GAME_SLOT_BY_LEVEL:
                    {
                        // Unlike the loading notifications, args[0] here is already a bet ID and
                        // is used as is.
                        int bet_id = (int)args[0];
                        if (!_btn_game.ContainsKey(bet_id)) return;

                        bool isLock = (bool)args[1];
                        _btn_game[bet_id].setUnlockLevel(isLock);
                        // After a lock change, a cached bundle is shown again as fully downloaded.
                        if (checkCacheData(bet_id, false))
                            _btn_game[bet_id].setProgress(100, true);
                    }
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_SHOW_TABLE:
                    // Show and hide both hand args[0] to setGameBtnVisible, which decides the
                    // visibility.
                    setGameBtnVisible((int)args[0]);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.ON_HIDE_TABLE:
                    setGameBtnVisible((int)args[0]);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.SHOW_AREA:
                    _panelGameObj.SetActive(true);
                    break;
                case (int)SELECT_TABLE_OBS_TYPE.HIDE_AREA:
                    _panelGameObj.SetActive(false);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        
    }
}
